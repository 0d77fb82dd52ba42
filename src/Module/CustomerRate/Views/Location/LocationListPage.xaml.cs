/*
 * Lists locations through LocationListVM. Tapping one stores it in the shared CustomerRateState
 * and pops this page, so the page beneath can read the new choice.
 */
using System;
using App.Module.Base.Services;
using App.Module.CustomerRate.ViewModels.Location;
using TalvoNex.Core.Models.Location;
using TalvoNex.Core.Services.Location;
using Xamarin.Forms;

namespace App.Module.CustomerRate.Views.Location {
    public partial class LocationListPage : ContentPage {
        public LocationListPage() {
            InitializeComponent();

            AppAnalytics.SelectView(this);

            var vm       = new LocationListVM();
            vm.Navigation = Navigation;
            BindingContext = vm;
            vm.OnLoadDataCommand.Execute(null);
        }

         async void ItemSelected(object sender, SelectedItemChangedEventArgs e)
         {
            if (!(e.SelectedItem is LocationModel item)) { return; }

            // Clearing the selection raises the event again with null, which the type check above
            // returns on.
            listView.SelectedItem = null;
            
            App.Forms.CustomerRateState.Instance.SelectLocation(item);
            
            // The pop comes after SelectLocation, so the selection is already stored when the
            // previous page reappears.
            await Navigation.PopAsync();
        }
    }
}
