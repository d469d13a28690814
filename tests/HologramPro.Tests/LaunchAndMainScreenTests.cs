/*
 * Tests what a launch sets up and how the main screen behaves. That covers the catalogue import,
 * the content link loaded in the web view, the advertising id and the offline dialog. It also
 * covers link handling in the web view, push messages and the preference store. Every test starts
 * with Device.Launch, which leaves whatever was open and clears the printed text. Results are read
 * from printed console lines, HPPrefrence keys, the VideoitemDatabase and the activity on top. The
 * whole run shares one data folder, so database rows and preferences carry over from one test to
 * the next.
 */
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Webkit;
using Com.Adjust.Sdk;
using Firebase.Iid;
using Firebase.Messaging;
using HologramPro.Droid;
using HologramPro.Models;
using Xunit;
using Uri = Android.Net.Uri;

namespace HologramPro.Tests
{
    public class LaunchAndMainScreenTests
    {
        /// <summary>
        /// Looked up on the current screen at each read. It gives null while the main screen has no
        /// web view, as when launched offline.
        /// </summary>
        static WebView MainWebView => ((MainActivity)Device.Screen).FindViewById<WebView>(Resource.Id.maniawebView);

        [Fact]
        public void LaunchConfiguresTheAppImportsTheCatalogueAndOpensTheMainScreen()
        {
            Device.Launch();

            // Launch clears the printed text first, so these lines come from this start.
            Assert.Contains("D/Adjust: Started in the production environment", Device.Printed);
            Assert.Contains("D/Adjust: Resumed", Device.Printed);
            var notifications = (NotificationManager)Device.App.GetSystemService(Context.NotificationService);
            Assert.NotNull(notifications.GetNotificationChannel("my_notification_channel"));
            // Health holds two videos after the import; the next test empties this category to
            // trigger a new import.
            Assert.Equal(2, new VideoitemDatabase().GetItemsAsync("health").Result.Count);
            Assert.IsType<MainActivity>(Device.Screen);
        }

        [Fact]
        public void TheFirstStartImportRunsOnlyWhileHealthHasNoVideos()
        {
            Device.Launch();
            var database = new VideoitemDatabase();
            var lifestyle = database.GetItemAsync(101).Result;
            // Removing one video leaves health non-empty, so the next launch must not reimport. It
            // skips the catalogue wait, which could never succeed, and sleeps 500 ms so that an
            // import, had one started, has time to show.
            database.DeleteItemAsync(lifestyle).Wait();

            Device.Launch(waitForCatalogue: false);
            System.Threading.Thread.Sleep(500);
            Assert.Null(database.GetItemAsync(101).Result);

            // With health emptied, the import runs again and restores video 101 with its title.
            foreach (var video in database.GetItemsAsync("health").Result)
                database.DeleteItemAsync(video).Wait();
            Device.Launch();
            Assert.Equal(lifestyle.Title, database.GetItemAsync(101).Result.Title);
        }

        [Fact]
        public void OnlineTheMainScreenSavesAndLoadsTheContentLink()
        {
            var link = Uri.Parse("hologrampro://video?from=mail");
            Device.Launch();
            // The Content link carries the Adjust id in adjustId, so that id must be set by the
            // time launch returns.
            Assert.NotEqual("", Adjust.Adid);
            Assert.Equal(Adjust.Adid, Uri.Parse(HPPrefrence.GetHPvideoLink("Content")).GetQueryParameter("adjustId"));
            // A view intent with a link is expected to save it URL-encoded as referringLink and
            // reload the web view with the rebuilt Content URL. Its query carries the package
            // name, the Android id, isPremium false, the raw link and the scheme prefix.
            Device.App.StartActivity(new Intent(Intent.ActionView, link));

            Assert.Equal(WebUtility.UrlEncode(link.ToString()), HPPrefrence.GetHPvideoLink("referringLink"));
            string content = HPPrefrence.GetHPvideoLink("Content");
            Assert.Equal(content, MainWebView.Url);
            var query = Uri.Parse(content);
            Assert.Equal("https", query.Scheme);
            Assert.Equal("com.hologrampro.droid", query.GetQueryParameter("packageName"));
            Assert.Equal(Android.Provider.Settings.Secure.GetString(null, Android.Provider.Settings.Secure.AndroidId), query.GetQueryParameter("deviceId"));
            Assert.Equal("false", query.GetQueryParameter("isPremium"));
            Assert.Equal(link.ToString(), query.GetQueryParameter("referringLink"));
            Assert.Equal("hologrampro://video?", query.GetQueryParameter("fScheme"));
            Assert.True(MainWebView.Settings.JavaScriptEnabled);
            Assert.False(MainWebView.Settings.AllowFileAccess);
        }

        [Fact]
        public void TheAdvertisingIdIsSavedOnceFromTheBackgroundTaskOrAdjust()
        {
            // AdvertisingIdClient returns the same id on every call, so reading it first gives the
            // value the app should store.
            string advertisingId = Google.Ads.Identifier.AdvertisingIdClient.GetAdvertisingIdInfo(null).Id;
            Device.Launch();
            // Deleting the saved id and relaunching makes the main screen read it again in the
            // background, so the field and the preference are polled.
            HPPrefrence.DeleteHPvideoLink("GPSADDID");
            Device.Launch();
            var main = (MainActivity)Device.Screen;
            Device.WaitFor(() => main.vplAdid == advertisingId);
            Device.WaitFor(() => HPPrefrence.GetHPvideoLink("GPSADDID") == advertisingId);

            // Once a non-empty id is saved, a later read does not replace it. After a delete, an
            // empty read leaves the preference empty and does not block the next non-empty id.
            main.OnGoogleAdIdRead("another-id");
            Assert.Equal(advertisingId, HPPrefrence.GetHPvideoLink("GPSADDID"));
            HPPrefrence.DeleteHPvideoLink("GPSADDID");
            main.OnGoogleAdIdRead("");
            Assert.Equal("", HPPrefrence.GetHPvideoLink("GPSADDID"));
            main.OnGoogleAdIdRead("another-id");
            Assert.Equal("another-id", HPPrefrence.GetHPvideoLink("GPSADDID"));
        }

        [Fact]
        public void OfflineTheMainScreenAsksToCheckAndItsOkChecksAgain()
        {
            Device.Launch(offline: true);
            Assert.IsType<MainActivity>(Device.Screen);
            // Offline, the launch shows a dialog instead of the web view. Pressing its positive
            // button once back online checks again and loads the Content URL.
            Assert.Contains("[Dialog] Internet not available, Cross check your internet connectivity and try again", Device.Printed);
            Assert.Null(MainWebView);

            Device.Offline = false;
            AlertDialog.Showing.GetButton(AlertDialog.ButtonPositive).PerformClick();
            Assert.Equal(HPPrefrence.GetHPvideoLink("Content"), MainWebView.Url);
        }

        [Fact]
        public void WebLinksOpenTheSchemaScreenHomeTheWebViewOrTheSystem()
        {
            string schema = WebUtility.UrlEncode("https://shows.example/live?sName=Holo Show");
            Device.Launch();
            var main = (MainActivity)Device.Screen;
            var web = MainWebView;

            // The app handles a hologrampro link with a schema query itself: it keeps the encoded
            // schema URL, turns showads off and opens the schema screen. Without a query the link
            // opens home, and an https link is not overridden, so the web view loads it.
            Assert.True(web.WebViewClient.ShouldOverrideUrlLoading(web, "hologrampro://video?" + schema));
            Assert.Equal(schema, main.schemaurl);
            Assert.False(main.showads);
            Assert.IsType<HPSchemaActivity>(Device.Screen);

            Assert.True(web.WebViewClient.ShouldOverrideUrlLoading(web, "hologrampro://video"));
            Assert.IsType<HomeActivity>(Device.Screen);

            Assert.False(web.WebViewClient.ShouldOverrideUrlLoading(web, "https://shows.example/next"));
            Assert.Equal("https://shows.example/next", web.Url);

            // A fresh launch turns showads back on. A market link is handed to the system, which
            // prints an Open line, and the app also moves to home with ads off.
            Device.Launch();
            main = (MainActivity)Device.Screen;
            Assert.True(main.showads);
            Assert.True(MainWebView.WebViewClient.ShouldOverrideUrlLoading(MainWebView, "market://details?id=x"));
            Assert.Contains("[System] Open: market://details?id=x", Device.Printed);
            Assert.IsType<HomeActivity>(Device.Screen);
            Assert.False(main.showads);
        }

        [Fact]
        public void PushMessagesSaveTheTokenAndPostANotificationThatOpensTheDeeplink()
        {
            Device.Launch();
            // The service is created directly; a new token is saved as fbtoken and passed to
            // Adjust.
            var service = new FCMService();
            string token = FirebaseInstanceId.Instance.Token;
            service.OnNewToken(token);
            Assert.Equal(token, HPPrefrence.GetHPvideoLink("fbtoken"));
            Assert.Contains("D/Adjust: Push token " + token, Device.Printed);

            var data = new System.Collections.Generic.Dictionary<string, string> { { "deeplink", "https://promo.example/holo" } };
            // A message with a deeplink and a body saves the deeplink and posts one notification.
            // Tapping it browses the link and leaves the main screen on top.
            service.OnMessageReceived(new RemoteMessage("sender", data, "New holograms"));
            Assert.Equal("https://promo.example/holo", HPPrefrence.GetHPvideoLink("fbdeeplink"));
            Assert.Contains("[Notification] FCM Message: New holograms", Device.Printed);

            var notifications = (NotificationManager)Device.App.GetSystemService(Context.NotificationService);
            notifications.GetActiveNotifications().Single().ContentIntent.Send();
            Assert.Contains("[System] Browse with: https://promo.example/holo", Device.Printed);
            Assert.IsType<MainActivity>(Device.Screen);

            // A data-only message without a deeplink keeps the saved one and still posts a
            // notification with an empty body. Taking the text after the last Browse with line
            // limits the check to output after the first tap.
            service.OnMessageReceived(new RemoteMessage("sender", new System.Collections.Generic.Dictionary<string, string> { { "campaign", "spring" } }, null));
            Assert.Equal("https://promo.example/holo", HPPrefrence.GetHPvideoLink("fbdeeplink"));
            Assert.Contains("[Notification] FCM Message: ", Device.Printed.Split("Browse with").Last());
        }

        [Fact]
        public void PreferencesSaveReadAndDeleteAndAnEmptyValueKeepsTheOldOne()
        {
            Device.Launch();
            // Missing keys read as an empty string, and saving an empty string keeps the old
            // value, so only DeleteHPvideoLink clears a key.
            Assert.Equal("", HPPrefrence.GetHPvideoLink("never-saved"));
            HPPrefrence.SaveHPvideoLink("Menu", "cooking");
            HPPrefrence.SaveHPvideoLink("Menu", "");
            Assert.Equal("cooking", HPPrefrence.GetHPvideoLink("Menu"));
            HPPrefrence.SaveHPvideoLink("Menu", "sports");
            Assert.Equal("sports", HPPrefrence.GetHPvideoLink("Menu"));
            HPPrefrence.DeleteHPvideoLink("Menu");
            Assert.Equal("", HPPrefrence.GetHPvideoLink("Menu"));
        }
    }
}
