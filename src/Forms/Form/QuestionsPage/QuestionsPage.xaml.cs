/*
 * Single-answer page. Tapping a question marks it "selected" and immediately runs the next
 * command, so one tap completes the page. The back button is hidden in live mode.
 */
using App.Module.Base.Services;
using System.Linq;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Form.QuestionsPage
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class QuestionsPage : ContentPage
    {
        private QuestionsVM _vm;

        public QuestionsPage(QuestionsVM vm)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);
            NavigationPage.SetHasBackButton(this, !vm.LiveMode);
            vm.Navigation = this.Navigation;
            this.BindingContext = vm;
            Title = vm.PageModel.Title;

            _vm = vm;
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var answer = e.SelectedItem as QuestionModel;
            if (answer == null)
                return;

            // The selection is not cleared here. Completing the page makes the navigator replace
            // it right away.
            answer.Answer = "selected";
            _vm.OnNextCommand.Execute(null);
        }
    }
}
