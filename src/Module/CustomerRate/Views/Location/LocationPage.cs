/*
 * Code-behind for a location page. It logs an analytics view and binds a fresh LocationListVM,
 * passing this page's Navigation for the view model's use.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App.Module.CustomerRate.ViewModels.Location;
using App.Module.Base.Services;

namespace App.Module.CustomerRate.Views.Location
{
    public partial class LocationPage : ContentPage
    {
        private void OnFormsClicked(object sender, System.EventArgs e)
        {
        }

        public LocationPage()
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            var vm = new LocationListVM();
            vm.Navigation = Navigation;
            BindingContext = vm;
        }
    }
}
