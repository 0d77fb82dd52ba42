/*
 * Second sign-in step: the page binds a view model that holds the request from step one and asks
 * for the password. The view model puts the password into the request and posts it. Any null reply
 * shows the wrong-password message and keeps the user on the page; otherwise LoginTool replaces
 * the main page with the tabs.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using App.Forms.Auth.Tools;
using App.Module.Base.Services;
using TalvoNex.Core.Models.Auth;
using TalvoNex.Core.Services;
using Xamarin.Forms;

namespace App.Forms.Auth.Views
{
    public partial class LoginStep2Page : ContentPage
    {
        public LoginStep2Page(LoginRequest request)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            var vm = new LoginStep2VM(request);
            vm.Navigation = Navigation;
            BindingContext = vm;
        }
    }

    /// <summary>
    /// Second sign-in step: the password for the email from step one.
    /// </summary>
    public class LoginStep2VM : BaseViewModel
    {
        private readonly LoginRequest _request;

        public ICommand OnSignInCommand { get; }
        public string Email => _request.Email;
        public string Password { get; set; }

        public LoginStep2VM(LoginRequest request)
        {
            _request = request;
            OnSignInCommand = new Command(async () => await OnSignIn());
        }

        private async Task OnSignIn()
        {
            if (string.IsNullOrEmpty(Password))
            {
                await DialogService.Info("Password cannot be empty");
                return;
            }

            // This writes into the caller's request object itself, so the step-one instance now
            // carries the password too.
            _request.Password = Password;
            var user = await DialogService.RunWithIndicator("", () => new AuthService().Login(_request));
            if (user == null)
            {
                await DialogService.Info("Wrong password");
                return;
            }
            LoginTool.SignIn(user, Password);
        }
    }
}
