/*
 * Validates the email entered on the first login screen, checks connectivity, and then asks the
 * auth service whether that email is known. It pushes the second login step for a known email and
 * the registration page for any other. The page builds a LoginRequest and executes OnLoginCommand.
 * OnLogin runs its checks in order and stops at the first failure with an info dialog.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using App.Forms;
using App.Forms.Auth.Views;
using App.Module.Base.Services;
using App.Module.Base.Tools;
using App.Tools;
using TalvoNex.Core.Models.Auth;
using TalvoNex.Core.Services;
using Xamarin.Forms;

namespace App.Module.CustomerRate.Auth.ViewModels
{
    public class LoginStep1VM : App.Forms.BaseViewModel
    {
        public ICommand OnLoginCommand { get; }

        public LoginStep1VM()
        {
            OnLoginCommand = new Command(execute: async (object obj) =>
            {
                await OnLogin(obj);
            });
        }

        private async Task OnLogin(object obj)
        {
            var loginRequest = obj as LoginRequest;
            var emailValue = loginRequest.Email;

            if (string.IsNullOrWhiteSpace(emailValue))
            {
                await DialogService.Info("Email cannot be empty");
                return;
            }

            if (!GeneralHelpers.IsValidEmail(emailValue))
            {
                await DialogService.Info("Please enter a valid email");
                return;
            }

            if(!Connectivity.IsValid())
            {
                // The retry callback reruns the whole of OnLogin with the same request, so both
                // email checks and the connectivity check are repeated before any network call.
                await DialogService.NoConnectionAlert(async () => await OnLogin(loginRequest));
                return;
            }

            var authService = new AuthService();
            // LoginCheck runs on a worker thread through Task.Run, and the UI shows a busy
            // indicator until it finishes.
            var response = await DialogService.RunWithIndicator("", Task.Run(() => authService.LoginCheck(loginRequest)));
            if (response == null)
            {
                await DialogService.Info("Something went wrong. Please contact technical support.");
                return;
            }

            // Both pages receive the same LoginRequest, so the entered email carries forward to
            // either step.
            if (response.Success)
            {
                var page = new LoginStep2Page(loginRequest);
                await Navigation.PushAsync(page);
            }
            else
            {
                var page = new RegisterPage(loginRequest);
                await Navigation.PushAsync(page);
            }
        }
    }
}
