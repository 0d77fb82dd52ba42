/*
 * Code-behind for a question view; InitializeComponent loads its XAML layout.
 */
using Xamarin.Forms;

namespace App.Forms.Form.FormPage.Question.Views
{
    public partial class TextBoxView : ContentView
    {
        public TextBoxView()
        {
            InitializeComponent();
        }
    }
}
