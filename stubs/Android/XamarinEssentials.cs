// Stand-in for the Android part of Xamarin.Essentials: the device's network access, read from the
// same device state as Plugin.Connectivity.
using Android.App;
using Android.Content.PM;
using Android.OS;
using Plugin.Connectivity;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4,
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            CrossConnectivity.Current.IsConnected ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
