/*
 * Hosts the first login screen. It binds a LoginStep1VM that shares this page's Navigation and
 * fills in the email from stored credentials. On tap, it wraps the entry's text in a LoginRequest
 * and passes it to the view model's command.
 */
using System;
using App.Forms;
using App.Module.Base.Services;
using App.Module.Base.UI.Services;
using App.Module.CustomerRate.Auth.ViewModels;
using App.Tools;
using TalvoNex.Core.Models.Auth;
using TalvoNex.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Module.CustomerRate.Auth.Views
{
	public partial class LoginStep1Page : ContentPage
	{
		private LoginStep1VM _vm;

		public LoginStep1Page()
		{
			InitializeComponent();
            AppAnalytics.SelectView(this);
            Title = "TamTam - Customer Feedbacks";

			_vm = new LoginStep1VM();
			// OnLogin pushes the next page through this Navigation, so it must be set before any
			// tap.
			_vm.Navigation = Navigation;
			BindingContext = _vm;

            var credentialsService = DependencyService.Get<CredentialsService>();
            // The email field is filled in only when a stored user name is non-empty.
            if(!string.IsNullOrEmpty(credentialsService.UserName))
            {
                EmailEntry.Text = credentialsService.UserName;
            }

            logoImg.Source = ImageSource.FromFile("logo.png");
		}

        void OnLoginClicked(object sender, EventArgs e)
		{
            var request = new LoginRequest();
            request.Email = EmailEntry.Text;
            _vm.OnLoginCommand.Execute(request);
		}
	}
}
