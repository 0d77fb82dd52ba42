/*
 * Reports whether the device currently has full internet access through Xamarin.Essentials.
 */
namespace App.Module.Base.Tools
{
    public class Connectivity
    {
        public static bool IsValid()
        {
            return Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet;
        }
    }
}
