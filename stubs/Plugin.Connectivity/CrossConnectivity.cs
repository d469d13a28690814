// Stand-in for Plugin.Connectivity: reports the device's network state, read from this machine.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static ConnectivityImplementation Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation
    {
        /// <summary>
        /// The device's airplane mode: while it is on, the device has no network.
        /// </summary>
        public static bool AirplaneMode { get; set; }

        public bool IsConnected => !AirplaneMode && NetworkInterface.GetIsNetworkAvailable();
    }
}
