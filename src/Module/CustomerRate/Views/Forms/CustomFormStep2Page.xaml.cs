/*
 * Code-behind for the second feedback step. A 10-second inactivity timer advances the form by
 * running the view model's next command with null. Typing in any of the four entries restarts the
 * countdown, and the timer runs only while the page is visible.
 */
using App.Module.Base.Services;
using App.Module.CustomerRate.ViewModels.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Timer = System.Timers.Timer;

namespace App.Module.CustomerRate.Views.Forms
{
    public partial class CustomFormStep2Page : ContentPage
    {
        CustomFormStep2VM _vm;
        /// <summary>
        /// The interval is in milliseconds. System.Timers.Timer auto-resets by default, which is
        /// why the handler stops it before acting.
        /// </summary>
        Timer _timer = new Timer(10000);

        public CustomFormStep2Page(CustomFormStep2VM vm)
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
                // Elapsed is raised on a pool thread, so stopping the timer and running the
                // command are marshalled to the UI thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _timer.Stop();
                    _vm.OnNextCommand.Execute(null);
                });
            };
        }

        void EntryChanged(object sender, TextChangedEventArgs e)
        {
            // Stopping and then starting resets the countdown: a keystroke at 8 s moves the firing
            // to 18 s.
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
            // Stopping here keeps the form from advancing while another page covers this one.
            _timer.Stop();
        }
    }
}
