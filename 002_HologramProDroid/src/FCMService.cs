/*
 * Receives Firebase Cloud Messaging callbacks and turns them into Adjust reports, stored
 * preferences and a local notification. A token refresh sends the current token to Adjust, both as
 * an event with the Android id and as the push token, and stores it under "fbtoken". An incoming
 * message stores its "deeplink" data value under "fbdeeplink". It then posts a notification whose
 * tap opens SplashActivity, with every data pair of the message copied into the intent extras.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Firebase.Iid;
using Firebase.Messaging;
using Android.Util;
using Android;
using Android.Icu.Util;
using Android.Widget;
using Android.Preferences;
using Android.OS;
using static Android.Widget.TextView;
using Com.Adjust.Sdk;
using Android.Provider;

namespace HologramPro.Droid
{
    [Service, IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT", "com.google.firebase.MESSAGING_EVENT" })]
    [Obsolete]
    public class FCMService : FirebaseMessagingService
    {
        const string TAG = "FCMService";
        public override void OnNewToken(string token)
        {
            // The token sent to Adjust and stored in preferences is read from FirebaseInstanceId,
            // not taken from the parameter; only SendRegistrationToServer receives the parameter.
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            AdjustEvent adjustEvent = new AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
            adjustEvent.AddCallbackParameter("deeplink", "");
            adjustEvent.AddCallbackParameter("eventValue", FirebaseInstanceId.Instance.Token);
            adjustEvent.AddCallbackParameter("App_To_Adjust_DeviceId", Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId));
            Adjust.TrackEvent(adjustEvent);
            Adjust.SetPushToken(refreshedToken);

            Log.Debug(TAG, "Refreshed token received");
            // SaveHPvideoLink skips an empty string, so an empty token leaves any earlier stored
            // token in place.
            HPPrefrence.SaveHPvideoLink("fbtoken", refreshedToken);
            SendRegistrationToServer(token);
        }

        void SendRegistrationToServer(string token)
        {
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(TAG, "From: " + message.From);
            RemoteMessage.Notification notification = message.GetNotification();
            // A message without a "deeplink" entry yields "", which SaveHPvideoLink ignores, so
            // the last stored deeplink survives.
            String deeplink = message.Data.TryGetValue("deeplink", out var link) ? link : "";
            HPPrefrence.SaveHPvideoLink("fbdeeplink", deeplink);
            // GetNotification returns null for data-only messages; the null-conditional then
            // passes a null body on to the notification text.
            Log.Debug(TAG, "Notification Message Body: " + notification?.Body);
            SendNotification(notification?.Body,message.Data);
        }

        private void SendNotification(string messageBody, System.Collections.Generic.IDictionary<string, string> data)
        {
            var intent = new Intent(this, typeof(SplashActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            foreach (var key in data.Keys)
            {
                intent.PutExtra(key, data[key]);
            }
            // The request code and the notification id are the same SplashActivity constant, so a
            // new notification replaces the one already shown. OneShot lets the pending intent
            // fire only once.
            var pendingIntent = PendingIntent.GetActivity(this, SplashActivity.NOTIFICATION_ID, intent, PendingIntentFlags.OneShot);

            var notificationBuilder = new NotificationCompat.Builder(this, SplashActivity.CHANNEL_ID)
                                      .SetSmallIcon(Resource.Drawable.app_icon)
                                      .SetContentTitle("FCM Message")
                                      .SetContentText(messageBody)
                                      .SetAutoCancel(true)
                                      .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManagerCompat.From(this);
            notificationManager.Notify(SplashActivity.NOTIFICATION_ID, notificationBuilder.Build());
        }
    }
}
