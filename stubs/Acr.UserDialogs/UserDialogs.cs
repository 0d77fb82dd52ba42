// Stand-in for Acr.UserDialogs (not served here): the dialogs the app calls. The host prints each
// dialog and the next input line answers it; loading and toasts print a line.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Stubs;

namespace Acr.UserDialogs
{
    public enum InputType
    {
        Name
    }

    public class PromptResult
    {
        public bool Ok { get; set; }
        public string Text { get; set; }
    }

    public class PromptConfig
    {
        public InputType InputType { get; set; }
        public string Title { get; set; }
        public string Placeholder { get; set; }
        public string OkText { get; set; } = "OK";
        public string CancelText { get; set; } = "Cancel";
        public Action<PromptResult> OnAction { get; set; }
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public Task AlertAsync(string message, string title = null, string okText = "OK")
        {
            return Host.Current.Ask(Join(title, message), okText);
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = "OK", string cancelText = "Cancel")
        {
            var answer = await Host.Current.Ask(Join(title, message), okText, cancelText);
            return string.Equals(answer, okText, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The answer is the text of the chosen button; an answer that names none counts as cancel.
        /// </summary>
        public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var all = buttons.Concat(new[] { destructive, cancel }).Where(b => b != null).ToArray();
            var answer = await Host.Current.Ask(title, all);
            return all.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase)) ?? cancel;
        }

        /// <summary>
        /// The answer is the text typed; the cancel button's text cancels.
        /// </summary>
        public IDisposable Prompt(PromptConfig config)
        {
            Host.Current.Ask(Join(config.Title, config.Placeholder == null ? null : "(" + config.Placeholder + ")"), config.OkText, config.CancelText)
                .ContinueWith(t => config.OnAction?.Invoke(new PromptResult
                {
                    Ok = !string.Equals(t.Result, config.CancelText, StringComparison.OrdinalIgnoreCase),
                    Text = t.Result
                }), TaskScheduler.FromCurrentSynchronizationContext());
            return null;
        }

        /// <summary>
        /// Whether the loading overlay is shown: from ShowLoading until HideLoading.
        /// </summary>
        public bool IsLoading { get; private set; }

        public void ShowLoading(string title = null)
        {
            IsLoading = true;
            Host.Current.Print("[loading] " + title);
        }

        public void HideLoading()
        {
            IsLoading = false;
        }

        public IDisposable Toast(string message)
        {
            Host.Current.Print("[toast] " + message);
            return null;
        }

        static string Join(string title, string message)
        {
            return string.IsNullOrEmpty(title) ? message : message == null ? title : title + ": " + message;
        }
    }
}
