/*
 * Opens the support form as a popup with the given window title. When the device reports no
 * network access it returns silently and shows nothing.
 */
using App.Module.Support.ViewModels;
using App.Module.Support.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;

namespace App.Module.Support
{
    public class SupportModule
    {
        public static void Support(INavigation navigation, string title = "Support Form")
        {
            if (Connectivity.NetworkAccess == NetworkAccess.None)
                return;

            var vm = new SupportVM();
            vm.WindowTitle = title;
            var page = new SupportPopupPage(vm);
            // The popup push is started and not awaited; the discard drops its task.
            _ = navigation.PushPopupAsync(page);
        }
    }
}
