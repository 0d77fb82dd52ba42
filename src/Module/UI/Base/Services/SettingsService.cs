/*
 * Reads and writes named string values in the platform's secure storage, blocking on each async
 * call.
 */
using Xamarin.Essentials;

namespace App.Module.UI.Base.Services
{
    public class SettingsService
    {
        public void Save(string keyName, string keyValue)
        {
            // A blank key is ignored and nothing is stored.
            if (string.IsNullOrWhiteSpace(keyName))
            {
                return;
            }

            // Deleting first makes a save always overwrite an existing value.
            Delete(keyName);
            SecureStorage.SetAsync(keyName, keyValue).Wait();
        }
        
        public string Get(string keyName)
        {
            return SecureStorage.GetAsync(keyName).Result;
        }

        public void Delete(string keyName)
        {
            SecureStorage.Remove(keyName);
        }
    }
}
