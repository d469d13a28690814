// Stand-in for Google Play services (availability, advertising id, Gms tasks): the services are
// available, and the device's advertising id is a random UUID.
using System;
using Android.Content;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }

        public bool IsUserResolvableError(int errorCode)
        {
            return false;
        }
    }
}

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
    }
}

namespace Google.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        static readonly Info advertisingId = new Info { Id = Guid.NewGuid().ToString() };

        public static Info GetAdvertisingIdInfo(Context context)
        {
            return advertisingId;
        }

        public class Info
        {
            public string Id { get; internal set; }
        }
    }
}
