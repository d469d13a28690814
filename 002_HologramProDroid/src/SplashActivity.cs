/*
 * Runs once at launch. It checks for Google Play Services, registers the notification channel,
 * fills the local video database from a JSON resource embedded in the assembly when it holds no
 * "health" items, and then starts MainActivity. If the launch intent carries a "deeplink" extra,
 * it also opens that link through a browser chooser. NoHistory drops this activity from the back
 * stack once another one takes over, so Back from the main screen does not return here.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.OS;
using Firebase;
using Firebase.Messaging;
using System.IO;
using System.Reflection;
using Android.Net;
using Newtonsoft.Json;
using System;
using HologramPro.Models;
using HologramPro.Views;
using System.Text;
using Firebase.Iid;

namespace HologramPro.Droid
{
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/Theme.Splash")]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// Registered only on Android 8.0 and later by CreateNotificationChannel; notifications
        /// meant for this channel must be posted with the same string.
        /// </summary>
        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The result is ignored. Finish() only marks the activity to close, so the rest of
            // OnCreate still runs and MainActivity is still started.
            IsPlayServicesAvailable();
            CreateNotificationChannel();
            // The call returns to OnCreate at its first await. The "health" query is waited on
            // synchronously, so MainActivity starts only after that query finishes.
            getviddata();

            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);

            // Extras keys are unique, so the browser is opened at most once, for the "deeplink"
            // value.
            if (Intent.Extras != null)
            {
                foreach (var key in Intent.Extras.KeySet())
                {
                    if (key == "deeplink")
                    {
                        OpenBrowser(Intent.Extras.GetString("deeplink").ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Looks up the manifest resource named after the assembly that holds VideoMainPage plus
        /// ".videojson.json". If no such resource exists, the stream is null and the StreamReader
        /// constructor throws.
        /// </summary>
        public Videosmodel loadvidjson()
        {
            string jsonFileName = "videojson.json";
            Videosmodel videosdata;
            var assembly = typeof(VideoMainPage).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + "." + jsonFileName);
            using (var reader = new System.IO.StreamReader(stream))
            {
                string jsonStr = reader.ReadToEnd();
                videosdata = JsonConvert.DeserializeObject<Videosmodel>(jsonStr);
            }
            return videosdata;
        }
        /// <summary>
        /// async void that runs inside OnCreate until it awaits the saves; any exception, including
        /// a missing resource, a failed query or a failed save, is logged.
        /// </summary>
        async void getviddata()
        {
            try
            {
                var videodb = new VideoitemDatabase();
                var getvideolist = videodb.GetItemsAsync("health");

                // .Result blocks the UI thread until the query completes. A count of zero, as on a
                // first run with an empty database, is the only case that triggers seeding.
                if (getvideolist.Result.Count <= 0)
                {
                    var videodata = loadvidjson();
                    var saves = new System.Collections.Generic.List<System.Threading.Tasks.Task<int>>();
                    // Items are queued from fifteen lists in turn, the "all" list first. A null
                    // list throws here, and the exception reaches the catch below.
                    foreach (var item in videodata.all)
                    {
                        // Save tasks are started and awaited together at the end, so inserts may
                        // still be running after the main screen opens.
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.comedy)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.cooking)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.sports)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.magicshows)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.motogp)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.nature)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.animals)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.underWater)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.touristic)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.beauty)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.fitness)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.health)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.nutrition)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    foreach (var item in videodata.lifestyle)
                    {
                        saves.Add(videodb.SaveItemAsync(item));
                    }
                    // WhenAll completes only when every save has finished. If any save faults, the
                    // exception is rethrown here and logged by the catch.
                    await System.Threading.Tasks.Task.WhenAll(saves);
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("SplashActivity", ex.ToString());
            }
        }
        public bool IsPlayServicesAvailable()
        {
            var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                // An error the user can fix, such as an outdated Play Services, just returns false
                // and no resolution dialog is shown. Only an error the user cannot fix closes the
                // splash.
                if (!GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Finish();

                return false;
            }

            return true;
        }

        void CreateNotificationChannel()
        {
            // Notification channels only exist from API 26 (Oreo), so older versions skip
            // registration.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            var channel = new NotificationChannel(CHANNEL_ID,
                                                  "FCM Notifications",
                                                  NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };

            var notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            // Creating a channel whose ID already exists does not add a second one, so running
            // this on every launch is harmless.
            notificationManager.CreateNotificationChannel(channel);
        }
        /// <summary>
        /// Wraps the URI in an ACTION_VIEW intent and shows it through a chooser titled "Browse
        /// with". Any exception from parsing or starting the activity is caught and discarded.
        /// </summary>
        public void OpenBrowser(String uri)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
                StartActivity(Intent.CreateChooser(intent, "Browse with"));

            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
