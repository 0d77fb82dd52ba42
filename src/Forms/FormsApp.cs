/*
 * Starts the app. It registers the dialog, credentials and database services, then tries to sign
 * in again with saved credentials. If that fails it shows the first sign-in page. It then creates
 * the audit sync service and calls Init and then Invalidate on the rate service.
 */
using App.Forms.Auth.Tools;
using App.Forms.Services;
using App.Module.Base.UI.Services;
using App.Module.CustomerRate.Auth.Views;
using App.Module.CustomerRate.Feedback.Services;
using App.Services;
using TalvoNex.Core.Models.Auth;
using TalvoNex.Core.Services;
using Xamarin.Forms;

namespace App.Forms
{
    /// <summary>
    /// The application that the phone's host starts.
    /// </summary>
    public class FormsApp : Application
    {
        private readonly AuditSyncService _auditSyncService;
        private readonly AppRateService _appRateService = new AppRateService();

        public FormsApp()
        {
            // Registration comes first because the credential lookup and sign-in below use
            // DependencyService.Get.
            DependencyService.Register<DialogService>();
            DependencyService.Register<CredentialsService>();
            DependencyService.Register<DatabaseService>();

            // Saved credentials sign in again without the sign-in pages.
            var credentials = DependencyService.Get<CredentialsService>();
            var request = new LoginRequest { Email = credentials.UserName, Password = credentials.Password };
            // Login is skipped when either saved value is empty, and a null user from a failed
            // login also leads to the sign-in page.
            var user = string.IsNullOrEmpty(request.Email) || string.IsNullOrEmpty(request.Password) ? null : new AuthService().Login(request);
            if (user != null)
            {
                LoginTool.SignIn(user, request.Password);
            }
            else
            {
                MainPage = new NavigationPage(new LoginStep1Page());
            }

            _auditSyncService = new AuditSyncService();
            _appRateService.Init();
            _appRateService.Invalidate();
        }
    }
}
