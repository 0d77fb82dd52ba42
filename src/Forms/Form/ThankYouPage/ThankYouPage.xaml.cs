/*
 * Shows a closing thank-you page that moves the form on either when tapped or after nine seconds
 * on screen, whichever comes first. ThankYouVM takes the texts of the first two questions in the
 * first section as two title lines. Both paths go through CloseModalWindow, which stops the timer
 * and runs the view model command that raises Completed.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Windows.Input;
using TalvoNex.Core.Models.Form.Page;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Form.ThankYouPage
{
    public partial class ThankYouPage : ContentPage
    {
        ThankYouVM _vm;

        public ThankYouPage(ThankYouVM vm)
        {
            InitializeComponent();

            Module.Base.Services.AppAnalytics.SelectView(this);

            NavigationPage.SetHasBackButton(this, !vm.LiveMode);

            vm.Navigation = Navigation;
            BindingContext = vm;
            Title = vm.PageModel.Title;
            
            // Kept so that CloseModalWindow can reach the command when the tap and timer handlers
            // fire after construction.
            _vm = vm;

            var gesture = new TapGestureRecognizer();
            gesture.Tapped += (s, e) =>
            {
                CloseModalWindow();
            };
            mainView.GestureRecognizers.Add(gesture);

            // A System.Timers.Timer raises Elapsed on a thread-pool thread, so closing is
            // marshalled onto the main thread before it touches the page or command.
            _timer.Elapsed += (sender, args) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    CloseModalWindow();
                });
            };

            Module.Base.Services.AppAnalytics.TrackKeyMetric();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The countdown runs only while the page is on screen, so leaving and returning starts
            // a fresh nine-second wait.
            _timer.Start();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _timer.Stop();
        }

        /// <summary>
        /// The timer repeats by default, so it is stopped first to keep a later tick from running
        /// the command again.
        /// </summary>
        void CloseModalWindow()
        {
            _timer.Stop();
            _vm.OnNextCommand.Execute(null);
        }

        /// <summary>
        /// The interval is in milliseconds, giving the nine-second auto-close delay.
        /// </summary>
        System.Timers.Timer _timer = new System.Timers.Timer(9000);
    }

    public class ThankYouVM : BaseViewModel, IPageVM
    {
        public bool LiveMode { get; set; }

        public event EventHandler Completed;

        public PageModel PageModel { get; }

        public string Title1 { get; set; }
        public string Title2 { get; set; }

        public ICommand OnNextCommand { get; }

        public ThankYouVM(PageModel pageModel)
        {
            OnNextCommand = new Command(obj => OnNext(obj));


            PageModel = pageModel;
            Init();
        }

        void Init()
        {
            if (PageModel == null)
            {
                return;
            }

            if (PageModel.Sections.Count == 0)
            {
                return;
            }

            // Title1 and Title2 come from the first and second question texts. With fewer
            // questions, the missing titles stay null.
            var section = PageModel.Sections[0];
            if (section.Questions.Count > 0)
            {
                Title1 = section.Questions[0].Text;
            }
            if (section.Questions.Count > 1)
            {
                Title2 = section.Questions[1].Text;
            }
        }

        void OnNext(object obj)
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }
}
