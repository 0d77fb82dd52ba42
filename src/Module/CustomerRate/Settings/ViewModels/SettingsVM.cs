/*
 * View model for a settings screen. The constructor wires three commands to async handlers and
 * copies the current user's name and email from the shared app state once, so these strings do not
 * follow later changes to that user.
 */
using App.Forms;
using App.Forms.Auth.Tools;
using App.Module.Support;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace App.Module.CustomerRate.Settings.ViewModels
{
    public class SettingsVM : BaseViewModel
    {
        public ICommand OnSupportCommand { get; }
        public ICommand OnSignOutCommand { get; }
        public ICommand OnSelectLocationCommand { get; }

        #region Main
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        #endregion

        public SettingsVM()
        {
            OnSupportCommand = new Command(async () => await OnSupport());
            OnSignOutCommand = new Command(async () => await OnSignOut());
            OnSelectLocationCommand = new Command(async () => await OnSelectLocation());

            // CurrentUser must already be set when this view model is built; if it is null, this
            // line throws.
            UserName = AppState.Instance.CurrentUser.Name;
            UserEmail = AppState.Instance.CurrentUser.Email;
        }

        /// <summary>
        /// Navigation is assigned by the owning page after construction, so this command only works
        /// once that assignment has happened.
        /// </summary>
        async Task OnSelectLocation()
        {
            await Navigation.PushAsync(new CustomerRate.Views.Location.LocationListPage());
        }

        async Task OnSupport()
        {
            SupportModule.Support(Navigation, "Support Form");
        }

        async Task OnSignOut()
        {
            LoginTool.SignOut();
        }
    }
}
