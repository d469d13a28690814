/*
 * Application subclass that starts the Adjust SDK when the process is created and feeds it
 * activity pause and resume. OnCreate builds a production config with verbose logging and
 * background sending, and registers this object as the listener for attribution, session, event
 * and deeplink callbacks. It then starts Adjust and attaches the Android id as a session callback
 * parameter. The listener bodies do nothing, and the deeplink callback returns false.
 */
using System;

using Android.App;
using Android.Webkit;
using AndroidX.AppCompat.App;
using Com.Adjust.Sdk;
using Android.Runtime;
using Android.Content;
using Android.Gms.Tasks;
using Android.Provider;

namespace HologramPro.Droid
{
    [Application(AllowBackup = true)]
    public class HPAppComponent : Application, IOnAttributionChangedListener, IOnSessionTrackingFailedListener, IOnSessionTrackingSucceededListener, IOnEventTrackingFailedListener, IOnEventTrackingSucceededListener, IOnDeeplinkResponseListener
    {

        /// <summary>
        /// JNI constructor that Xamarin.Android uses to create the managed application object
        /// around an existing Java reference.
        /// </summary>
        public HPAppComponent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            AdjustConfig config = new AdjustConfig(this, "YOUR_ADJUST_APP_TOKEN", AdjustConfig.EnvironmentProduction);
            config.SetLogLevel(LogLevel.Verbose);
            config.SetSendInBackground(true);
            config.SetOnAttributionChangedListener(this);
            config.SetOnSessionTrackingFailedListener(this);
            config.SetOnSessionTrackingSucceededListener(this);
            config.SetOnEventTrackingFailedListener(this);
            config.SetOnEventTrackingSucceededListener(this);
            config.SetOnDeeplinkResponseListener(this);

            // The session parameter is added after Adjust.OnCreate and is attached to each session
            // call from then on.
            Adjust.OnCreate(config);
            Adjust.AddSessionCallbackParameter("App_To_Adjust_DeviceId", Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId));
            // Registered last; from here on every activity's pause and resume is reported to
            // Adjust, since none of the activities shown call Adjust.OnPause or OnResume
            // themselves.
            RegisterActivityLifecycleCallbacks(new ActivityLifecycleCallbacks());
        }

        public void OnComplete(global::Android.Gms.Tasks.Task task)
        {

        }
        public void OnAttributionChanged(AdjustAttribution attribution)
        {

        }
        public void OnFinishedSessionTrackingFailed(AdjustSessionFailure sessionFailure)
        {

        }
        public void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccess)
        {

        }
        public void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailure)
        {

        }
        public void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccess)
        {

        }
        public bool LaunchReceivedDeeplink(global::Android.Net.Uri deeplink)
        {
            // Returning false tells Adjust not to open the received deeplink itself.
            return false;
        }

        /// <summary>
        /// Forwards only pause and resume to Adjust; the other lifecycle events are ignored.
        /// </summary>
        class ActivityLifecycleCallbacks : Java.Lang.Object, IActivityLifecycleCallbacks
        {
            public void OnActivityPaused(Activity activity)
            {
                Adjust.OnPause();
            }

            public void OnActivityResumed(Activity activity)
            {
                Adjust.OnResume();
            }
            public void OnActivityCreated(Activity activity, global::Android.OS.Bundle savedInstanceState)
            {
            }

            public void OnActivityDestroyed(Activity activity)
            {
            }

            public void OnActivitySaveInstanceState(Activity activity, global::Android.OS.Bundle outState)
            {
            }

            public void OnActivityStarted(Activity activity)
            {
            }

            public void OnActivityStopped(Activity activity)
            {
            }
        }
    }
}
