/*
 * Wraps Acr.UserDialogs for confirmations, alerts, action sheets, toasts and a loading overlay.
 * The RunWithIndicator overloads show the overlay, await the work and hide the overlay in a
 * finally block, so it closes even when the work throws. View models reach this class through
 * BaseViewModel's resolved DialogService.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace App.Services
{
    public class DialogService
    {
        public async Task<string> ActionSheet(string title, string[] buttons)
        {
            // Adds a Cancel button and returns the label of the button tapped.
            return await Acr.UserDialogs.UserDialogs.Instance.ActionSheetAsync(title, "Cancel", null, null, buttons);
        }

        /// <summary>
        /// Asks a fixed "Are you sure?" question and runs retry only on Yes.
        /// </summary>
        public async Task Confirm(Action retry)
        {
            var response = await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("Are you sure?", "Alert", "Yes", "No");
            if (response)
            {
                retry?.Invoke();
            }
        }
        
        public async Task<bool> Confirm(string message = "Are you sure?")
        {
            return await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(message, "Alert", "Yes", "No");
        }

        public async Task<bool> Confirm(string title, string message, string okText, string cancelText)
        {
            return await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(
                title: title,
                message: message,
                okText: okText,
                cancelText: cancelText);
        }

        public async Task NoConnectionAlert(Action retry)
        {
            // Runs retry only when the user taps Retry; Cancel just closes the dialog.
            var retryTapped = await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("Active internet connection is required", "Alert", "Retry", "Cancel");
            if (retryTapped)
            {
                retry?.Invoke();
            }
        }

        public Task ShowAlertAsync(string title, string message, string buttonLabel)
        {
            return Acr.UserDialogs.UserDialogs.Instance.AlertAsync(message, title, buttonLabel);
        }

        public void Toast(string text)
        {
            Acr.UserDialogs.UserDialogs.Instance.Toast(text);
        }
        
        /// <summary>
        /// The task is already running when passed in. The overlay stays visible until it
        /// completes or fails.
        /// </summary>
        public async Task<T> RunWithIndicator<T>(string text, Task<T> action)
        {
            // If an earlier step throws, the exception still reaches the caller once the overlay
            // is hidden.
            var dialog = Acr.UserDialogs.UserDialogs.Instance;
            dialog.ShowLoading(text);
            try
            {
                return await action;
            }
            finally
            {
                dialog.HideLoading();
            }
        }
        
        public async Task<T> RunWithIndicator<T>(string text, Func<T> action)
        {
            // Starts action on the thread pool, so blocking work such as BaseService calls runs
            // off the UI thread while the overlay is shown.
            return await RunWithIndicator(text, Task.Run(action));
        }

        /// <summary>
        /// Same overlay handling for work that returns no value.
        /// </summary>
        public async Task RunWithIndicator(string text, Task action)
        {
            var dialog = Acr.UserDialogs.UserDialogs.Instance;
            dialog.ShowLoading(text);
            try
            {
                await action;
            }
            finally
            {
                dialog.HideLoading();
            }
        }

        public Task Info(string text)
        {
            return Acr.UserDialogs.UserDialogs.Instance.AlertAsync(text);
        }
    }
}
