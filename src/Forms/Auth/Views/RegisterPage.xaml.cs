/*
 * Registration for the email carried over from step one. The view model checks that the name isn't
 * blank and the password isn't empty, then registers and signs in with the returned account. The
 * password typed here goes to LoginTool, which saves it for the next start.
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
    public partial class RegisterPage : ContentPage
    {
        public RegisterPage(LoginRequest request)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            var vm = new RegisterVM(request);
            vm.Navigation = Navigation;
            BindingContext = vm;
        }
    }

    /// <summary>
    /// Creates an account for an email that the server does not know, then signs in with it.
    /// </summary>
    public class RegisterVM : BaseViewModel
    {
        public ICommand OnRegisterCommand { get; }
        public string Email { get; }
        public string Name { get; set; }
        public string Password { get; set; }

        public RegisterVM(LoginRequest request)
        {
            Email = request.Email;
            OnRegisterCommand = new Command(async () => await OnRegister());
        }

        private async Task OnRegister()
        {
            // The name gets a whitespace check but the password only an empty check, so a password
            // of spaces passes.
            if (string.IsNullOrWhiteSpace(Name))
            {
                await DialogService.Info("Name cannot be empty");
                return;
            }
            if (string.IsNullOrEmpty(Password))
            {
                await DialogService.Info("Password cannot be empty");
                return;
            }

            var request = new RegisterRequest { Email = Email, Name = Name, Password = Password };
            var user = await DialogService.RunWithIndicator("", () => new AuthService().Register(request));
            if (user == null)
            {
                await DialogService.Info("Something went wrong. Please contact technical support.");
                return;
            }
            // Analytics records the registration only after the server returned an account, just
            // before sign-in.
            AppAnalytics.Register(Email);
            LoginTool.SignIn(user, Password);
        }
    }
}
