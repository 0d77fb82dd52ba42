/*
 * Code-behind for the settings page. It logs an analytics view, binds a new SettingsVM that holds
 * this page's Navigation, and sets the location button text.
 */
using App.Module.Base.Services;
using App.Module.CustomerRate.Settings.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Module.CustomerRate.Settings.Views
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            var vm = new SettingsVM();
            vm.Navigation = Navigation;
            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            var location = App.Forms.CustomerRateState.Instance.Location;
            // This runs on every appearance, so a location picked on the pushed list page shows
            // once the user returns here.
            btnSelectLocation.Text = location == null ? "No Location" : "Selected: " + location.Name;

            base.OnAppearing();
        }
    }
}
