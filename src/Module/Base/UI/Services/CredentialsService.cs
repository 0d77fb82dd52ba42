/*
 * Keeps one username and password in the platform's secure storage. Property reads and saves block
 * on the async API.
 */
using Xamarin.Essentials;

namespace App.Module.Base.UI.Services
{
    public class CredentialsService
    {
        const string PasswordKey = "Password";
        const string UsernameKey = "Username";

        /// <summary>
        /// Blocks until the stored value is read; the result is null when nothing is stored.
        /// </summary>
        public string UserName => SecureStorage.GetAsync(UsernameKey).Result;
        public string Password => SecureStorage.GetAsync(PasswordKey).Result;

        public void SaveCredentials(string userName, string password)
        {
            // A blank username stores nothing and leaves the existing credentials in place.
            if (string.IsNullOrWhiteSpace(userName))
            {
                return;
            }
            // Both keys are removed first, so a save always replaces the earlier pair.
            DeleteCredentials();
            SecureStorage.SetAsync(UsernameKey, userName).Wait();
            SecureStorage.SetAsync(PasswordKey, password).Wait();
        }

        public void DeleteCredentials()
        {
            SecureStorage.Remove(UsernameKey);
            SecureStorage.Remove(PasswordKey);
        }

        public void DeletePassword()
        {
            SecureStorage.Remove(PasswordKey);
        }
    }
}
