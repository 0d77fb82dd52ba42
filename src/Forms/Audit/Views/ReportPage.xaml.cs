/*
 * Code-behind for a page that binds itself to a new ReportVM, runs the view model's load command
 * when built and each time the page appears, and pushes an AuditListPage when a list row is
 * tapped.
 */
using App.Forms.Audit.ViewModels;

using Xamarin.Forms.Xaml;

namespace App.Forms.Audit.Views {
    using App.Module.CustomerRate.Feedback.Views;
    using App.Module.Base.Services;

    using Xamarin.Forms;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportPage : ContentPage
    {
        private ReportVM _vm;

        public ReportPage()
        {
            InitializeComponent();

            // Analytics
            AppAnalytics.SelectView(this);

            _vm = new ReportVM();
            _vm.Navigation = Navigation;
            // Navigation is handed to the view model before the first load, so it is already set
            // when the load command runs.
            BindingContext = _vm;

            _vm.OnLoadCommand.Execute(null);

            listView.ItemSelected += ListView_ItemSelected;
        }

        protected override void OnAppearing()
        {
            // Loading also runs in the constructor, so the first time the page is shown the
            // command executes twice.
            _vm.OnLoadCommand.Execute(null);
            base.OnAppearing();
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            Navigation.PushAsync(
                new AuditListPage());
            // Clearing the selection lets the same row be tapped again; the ItemSelected event
            // this raises carries null and stops at the guard above.
            listView.SelectedItem = null;
        }
    }
}
