using System.Threading.Tasks;
using System.Windows.Input;
using App.Forms;
using App.Module.Base.Models;
using App.Module.Support.Models;
using App.Module.Support.Services;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace App.Module.Support.ViewModels
{
    public class SupportVM: BaseViewModel
    {
        public string WindowTitle { get; set; } = "Support Form";
        public SupportModel Model { get; set; }
        public ICommand OnSendCommand { get; }

        // ctor
        public SupportVM()
        {
            Model = new SupportModel
            {
                Name = "",
                Email = "",
                Message = "",
                AppName = AppState.Instance.AppKey
            };

            #if __IOS__
                Model.Platform = "ios";
            #else
                Model.Platform = "droid";
            #endif

            OnSendCommand = new Command(async () => await OnSend());
        }

        // send support request
        async Task OnSend()
        {
            var service = new SupportService();

            var request = new SupportRequest
            {
                Identity = RequestIdentity.Get(),
                Model = Model
            };

            if (await DialogService.RunWithIndicator("", () => service.Send(request)))
            {
                await Navigation.PopPopupAsync();
                await DialogService.Info("Message has been sent successfully.");
            }
            else
            {
                await DialogService.Info("Something went wrong. Please contact technical support.");
            }
        }
    }
}
