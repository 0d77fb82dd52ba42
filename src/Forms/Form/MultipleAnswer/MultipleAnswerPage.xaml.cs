/*
 * Page for questions that allow several answers. Tapping a row toggles that answer, and the page
 * moves on by itself after a minute without a tap. A 60-second timer starts when the page appears,
 * restarts on every tap and stops when the page disappears. When it fires, it runs the view
 * model's next command on the main thread, which raises Completed.
 */
using App.Module.Base.Services;
using System.Timers;
using TalvoNex.Core.Models.Form.Question;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Form.MultipleAnswer
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MultipleAnswerPage : ContentPage
    {
        private MultipleAnswerVM _vm;
        /// <summary>
        /// The interval is 60000 ms. System.Timers.Timer auto-resets by default, and the elapsed
        /// handler stops it before advancing.
        /// </summary>
        private Timer _timer = new Timer(60000);
        public MultipleAnswerPage(MultipleAnswerVM vm)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);
            // The back button is hidden in live mode.
            NavigationPage.SetHasBackButton(this, !vm.LiveMode);
            vm.Navigation = this.Navigation;
            this.BindingContext = vm;
            Title = vm.PageModel.Title;

            this._vm = vm;
            _timer.Elapsed += (sender, args) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Stopped first so it does not fire again every minute while the page is being
                    // replaced.
                    _timer.Stop();
                    _vm.OnNextCommand.Execute(null);
                });
            };
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var answer = e.SelectedItem as QuestionModel;
            if (answer == null)
                return;

            // Clearing the selection lets the same row be tapped again to toggle it off. Clearing
            // it raises this handler again with a null item, which the check above returns from.
            ItemsListView.SelectedItem = null;

            // Empty or null becomes "selected", which QuestionConverter shows as a check icon.
            // "selected" becomes empty.
            answer.Answer = string.IsNullOrEmpty(answer.Answer) ? "selected" : string.Empty;
            answer.NewPropertyValue("Answer");
            _timer.Stop();
            _timer.Start();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _timer.Start();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _timer.Stop();
        }
    }
}
