/*
 * Question view whose markup, loaded by InitializeComponent, defines what it shows.
 */
using Xamarin.Forms;

namespace App.Forms.Form.FormPage.Question.Views
{
    public partial class FakeView : ContentView
    {
        public FakeView()
        {
            InitializeComponent();
        }
    }
}
