/*
 * Code-behind of a question view whose layout comes from its XAML.
 */
using Xamarin.Forms;

namespace App.Forms.Form.FormPage.Question.Views
{
    public partial class EditorView : ContentView
    {
        public EditorView()
        {
            InitializeComponent();
        }
    }
}
