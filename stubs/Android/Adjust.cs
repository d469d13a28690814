// Stand-in for the Adjust SDK: attribution is not tracked and nothing is sent; the Adjust id is
// empty until half a second after the SDK starts, when this install's id comes back as from a
// first session; with a verbose log level it logs its calls to logcat, and it reads the Google
// advertising id in the background for its listener.
using System;
using Android.Content;
using Android.Util;

namespace Com.Adjust.Sdk
{
    public enum LogLevel
    {
        Verbose = 1,
        Info = 3,
    }

    public class AdjustAttribution { }
    public class AdjustSessionFailure { }
    public class AdjustSessionSuccess { }
    public class AdjustEventFailure { }
    public class AdjustEventSuccess { }

    public interface IOnAttributionChangedListener
    {
        void OnAttributionChanged(AdjustAttribution attribution);
    }

    public interface IOnSessionTrackingFailedListener
    {
        void OnFinishedSessionTrackingFailed(AdjustSessionFailure sessionFailure);
    }

    public interface IOnSessionTrackingSucceededListener
    {
        void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccess);
    }

    public interface IOnEventTrackingFailedListener
    {
        void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailure);
    }

    public interface IOnEventTrackingSucceededListener
    {
        void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccess);
    }

    public interface IOnDeeplinkResponseListener
    {
        bool LaunchReceivedDeeplink(Android.Net.Uri deeplink);
    }

    public interface IOnDeviceIdsRead
    {
        void OnGoogleAdIdRead(string googleAdId);
    }

    public class AdjustConfig
    {
        public const string EnvironmentProduction = "production";

        public AdjustConfig(Context context, string appToken, string environment)
        {
            Environment = environment;
        }

        internal string Environment { get; }
        internal LogLevel LogLevel { get; private set; } = LogLevel.Info;

        public void SetLogLevel(LogLevel logLevel) => LogLevel = logLevel;
        public void SetSendInBackground(bool sendInBackground) { }
        /// <summary>
        /// The listener setters store nothing, so no attribution, session, event or deeplink
        /// callback is ever invoked, unlike the real SDK, which calls them as tracking results
        /// arrive.
        /// </summary>
        public void SetOnAttributionChangedListener(IOnAttributionChangedListener listener) { }
        public void SetOnSessionTrackingFailedListener(IOnSessionTrackingFailedListener listener) { }
        public void SetOnSessionTrackingSucceededListener(IOnSessionTrackingSucceededListener listener) { }
        public void SetOnEventTrackingFailedListener(IOnEventTrackingFailedListener listener) { }
        public void SetOnEventTrackingSucceededListener(IOnEventTrackingSucceededListener listener) { }
        public void SetOnDeeplinkResponseListener(IOnDeeplinkResponseListener listener) { }
    }

    public class AdjustEvent
    {
        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }

        internal string EventToken { get; }

        /// <summary>
        /// Callback parameters are dropped here, while the real SDK attaches them to the event it
        /// sends.
        /// </summary>
        public void AddCallbackParameter(string key, string value)
        {
        }
    }

    public static class Adjust
    {
        static bool verbose;
        /// <summary>
        /// Adid reads as an empty string until the delayed task sets it, whereas the real SDK gives
        /// null while no adid is known.
        /// </summary>
        static volatile string adid = "";

        public static string Adid => adid;

        static void Verbose(string message)
        {
            if (verbose)
                Log.Debug("Adjust", message);
        }

        public static void OnCreate(AdjustConfig config)
        {
            verbose = config.LogLevel == LogLevel.Verbose;
            Verbose("Started in the " + config.Environment + " environment");
            adid = "";
            System.Threading.Tasks.Task.Delay(500).ContinueWith(_ => adid = Guid.NewGuid().ToString("N"));
        }

        public static void AddSessionCallbackParameter(string key, string value) => Verbose("Session callback parameter " + key);
        public static void OnResume() => Verbose("Resumed");
        public static void OnPause() => Verbose("Paused");
        public static void AppWillOpenUrl(Android.Net.Uri url, Context context) => Verbose("Opened with " + url);
        public static void TrackEvent(AdjustEvent adjustEvent) => Verbose("Event " + adjustEvent.EventToken);
        public static void SetPushToken(string token) => Verbose("Push token " + token);

        public static void GetGoogleAdId(Context context, IOnDeviceIdsRead onDeviceIdsRead)
        {
            System.Threading.Tasks.Task.Run(() => onDeviceIdsRead.OnGoogleAdIdRead(Google.Ads.Identifier.AdvertisingIdClient.GetAdvertisingIdInfo(context).Id));
        }
    }
}
