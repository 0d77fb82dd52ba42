// Stand-in for Rg.Plugins.Popup (not served here): a popup page and a popup stack that the host
// shows on top of the current page.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> _stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => _stack;

        public Task PushAsync(PopupPage page)
        {
            _stack.Add(page);
            return Task.CompletedTask;
        }

        public Task PopAsync()
        {
            // An empty stack is ignored here, whereas the library's PopAsync throws when no popup
            // is open.
            if (_stack.Count > 0)
            {
                _stack.RemoveAt(_stack.Count - 1);
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page)
        {
            return PopupNavigation.Instance.PushAsync(page);
        }

        public static Task PopPopupAsync(this INavigation navigation)
        {
            return PopupNavigation.Instance.PopAsync();
        }
    }
}
