using App.Forms.Views;
using App.Model.Account;
using App.Module.Base.Services;
using App.Module.Base.UI.Services;
using App.Module.CustomerRate.Auth.Views;
using Xamarin.Forms;

namespace App.Forms.Auth.Tools
{
    public static class LoginTool
    {
        /// <summary>
        /// Makes the user current, keeps the credentials for the next start and shows the tabs.
        /// </summary>
        public static void SignIn(User user, string password)
        {
            AppState.Instance.Initialize(user, false);
            CustomerRateState.Instance.SelectCompany(user.FacilityId);
            DependencyService.Get<CredentialsService>().SaveCredentials(user.Email, password);
            AppAnalytics.Login(user.Email);
            Application.Current.MainPage = new NavigationPage(new TabsPage());
        }

        /// <summary>
        /// Keeps the user name, so the sign-in page shows the email again.
        /// </summary>
        public static void SignOut()
        {
            AppState.Instance.Reset();
            DependencyService.Get<CredentialsService>().DeletePassword();
            Application.Current.MainPage = new NavigationPage(new LoginStep1Page());
        }
    }
}
