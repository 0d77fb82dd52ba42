/*
 * Code-behind for a report row view whose layout and bindings all come from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Report.Views.Rows.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportRowView : ContentView
    {
        public ReportRowView()
        {
            InitializeComponent();
        }
    }
}
