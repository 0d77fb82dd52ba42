/*
 * Code-behind for the second NPS step. Ten seconds without input advances the form by executing
 * the view model's next command with null. Edits to the name, email, phone or notes entries
 * restart that countdown, and the timer only runs while the page is shown.
 */
using App.Module.Base.Services;
using App.Module.CustomerRate.ViewModels.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Timer = System.Timers.Timer;

namespace App.Module.CustomerRate.Views.Forms
{
    public partial class NPSFormStep2Page : ContentPage
    {
        NPSFormStep2VM _vm;
        /// <summary>
        /// The interval is 10000 ms, and the timer repeats unless it is stopped, which the Elapsed
        /// handler does first.
        /// </summary>
        Timer _timer = new Timer(10000);

        public NPSFormStep2Page(NPSFormStep2VM vm)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            _vm = vm;
            _vm.Navigation = Navigation;
            BindingContext = _vm;
            Title = "Feedback";

            nameEntry.TextChanged += EntryChanged;
            emailEntry.TextChanged += EntryChanged;
            phoneEntry.TextChanged += EntryChanged;
            notesEntry.TextChanged += EntryChanged;

            _timer.Elapsed += (sender, args) =>
            {
                // The timer fires off the UI thread, so the command and the stop are dispatched to
                // the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _timer.Stop();
                    _vm.OnNextCommand.Execute(null);
                });
            };
        }

        void EntryChanged(object sender, TextChangedEventArgs e)
        {
            // The restart pushes the deadline out a full 10 seconds from the latest keystroke.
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
            // Stopping on disappearance prevents a pending auto-advance while the user is
            // elsewhere.
            _timer.Stop();
        }
    }
}
