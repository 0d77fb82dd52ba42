/*
 * Empty view model for a location screen; it adds nothing to BaseViewModel.
 */
using Xamarin.Forms;

namespace App.Module.CustomerRate.ViewModels.Location
{
	public class LocationVM : App.Forms.BaseViewModel
    {
        public LocationVM()
        {
        }

    }
}
