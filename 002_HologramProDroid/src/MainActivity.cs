/*
 * Launch screen for the hologrampro scheme that builds a tracking content link, loads it in a
 * WebView and routes to other screens based on where the page navigates. OnCreate initializes
 * Xamarin and Adjust, stores any incoming scheme URI, and starts a background advertising-id
 * lookup when none is cached. It then either builds the link or cycles offline dialogs until
 * Internet returns. maniaWebClient sends scheme callbacks to HPSchemaActivity and other outcomes
 * to HomeActivity, and instance and showads are shared with HPViewActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Webkit;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Com.Adjust.Sdk;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners.View;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Navigation;
using Plugin.CurrentActivity;
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;


namespace HologramPro.Droid
{
    [Activity(Label = "Hologram Pro", Icon = "@mipmap/ic_launcher", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "hologrampro")]
    public class MainActivity : FormsAppCompatActivity, IOnDeviceIdsRead
    {
        // Set in OnCreate; HPViewActivity reads showads and hosts rewarded ads through it, so it
        // is null until the first OnCreate has run.
        internal static MainActivity instance { get; private set; }
        private AndroidX.DrawerLayout.Widget.DrawerLayout drawer;
        private NavigationView navigationView;
        private MainActivity main = instance;
        public bool showads = true;
        string W4DXscheurl = "";
        private Android.Webkit.WebView W4DXWebViewM;
        public string schemaurl = "";
        public string vplAdid = "";
        private string name = "";
        private string titlename = "";
        private string vplpackagename;
        private AndroidX.AppCompat.Widget.Toolbar toolbar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetStatusBarColor(Android.Graphics.Color.Rgb(93, 34, 150));
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            instance = this;
            // Null when the launching intent carries no data URI.
            var schemeUri = Intent.Data;
            Adjust.AppWillOpenUrl(schemeUri, this);
            Adjust.GetGoogleAdId(this, this);
            vplpackagename = new PackageNameDroid().PackageName;

            try
            {
                if (schemeUri != null && schemeUri.ToString() != "")
                {
                    HPPrefrence.SaveHPvideoLink("referringLink", WebUtility.UrlEncode(schemeUri.ToString()));
                }
            }
            catch (Exception e)
            {

            }


            vplAdid = HPPrefrence.GetHPvideoLink("GPSADDID");
            // Runs only when no id is cached; the task writes GPSADDID from a background thread
            // while OnCreate continues, so the link built below may still be missing it.
            if (vplAdid == "" || vplAdid == null)
            {
                var getmania = new GetmaniaTask(this);
                getmania.Execute();
            }

            NetworkAccess accessType = Xamarin.Essentials.Connectivity.NetworkAccess;
            // Only full Internet access counts; any other access level goes to the offline dialog.
            if (accessType == NetworkAccess.Internet)
            {
                gotovplLink();
                return;
            }
            offlinedialog();
        }

        // checkinternet and offlinedialog call each other from their OK buttons, so a dialog keeps
        // reappearing until a retry finds Internet and gotovplLink replaces the content.
        public void checkinternet()
        {
            NetworkAccess accessType = Xamarin.Essentials.Connectivity.NetworkAccess;
            if (accessType == NetworkAccess.Internet)
            {
                gotovplLink();
                return;
            }

            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            Android.App.AlertDialog dialog = alert.Create();
            dialog.SetMessage("Internet not available, Cross check your internet connectivity and try again");
            dialog.SetButton("OK", (c, ev) =>
            {
                offlinedialog();
                return;
            });
            dialog.Show();
        }
        public void gotovplLink()
        {
            vplAdid = HPPrefrence.GetHPvideoLink("GPSADDID");
            string vplLink = "";
            // Can block the calling thread for about six seconds while waiting for Adjust; see
            // getvpladjustid.
            string vpladjustid = getvpladjustid();
            var vpllang = Java.Util.Locale.Default.Language;
             vplLink += "https://content-host.example/?packageName="+ vplpackagename + "&lang=" + vpllang;
             vplLink += "&deviceId=" + Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);
             // referringLink is already encoded; gpsAdid is whatever has been stored so far, which
             // may be nothing yet.
             vplLink += "&isPremium=false&referringLink=" + HPPrefrence.GetHPvideoLink("referringLink") + "&gpsAdid=" + vplAdid + "&adjustId=" + vpladjustid;
             vplLink += "&fScheme=hologrampro%3A%2F%2Fvideo%3F";
            
            // Kept under "Content" so vplopenwebview and HPViewActivity both read the same link.
            HPPrefrence.SaveHPvideoLink("Content", vplLink);
            vplopenwebview();
        }

        public class macchemaClient : WebViewClient
        {
            private MainActivity mainactivity;
            public macchemaClient(MainActivity mainactivity)
            {
                this.mainactivity = mainactivity;
            }
        }

        public class GetmaniaTask : AsyncTask<string, Java.Lang.Object, string>
        {
            private readonly MainActivity mainactivity;

            public GetmaniaTask(MainActivity mainactivity)
            {
                this.mainactivity = mainactivity;
            }
            /// <summary>
            /// The advertising-id call blocks, so it runs off the UI thread; any failure returns
            /// "Error" without saving, leaving OnGoogleAdIdRead as the other source of the id.
            /// </summary>
            protected override string RunInBackground(params string[] @params)
            {
                try
                {
                    var adInfo = Google.Ads.Identifier.AdvertisingIdClient.GetAdvertisingIdInfo(mainactivity);
                    var adId = adInfo.Id;
                    mainactivity.vplAdid = adId;
                    HPPrefrence.SaveHPvideoLink("GPSADDID", adId);
                    return adId;
                }
                catch
                {
                    return "Error";
                }

            }
        }

        public void vplopenwebview()
        {
            // Replaces the whole layout with the splash layout that holds the WebView.
            SetContentView(Resource.Layout.vplsplash);
            var webview = FindViewById<Android.Webkit.WebView>(Resource.Id.maniawebView);
            webview.Settings.JavaScriptEnabled = true;
            webview.Settings.DomStorageEnabled = true;
            webview.Settings.AllowFileAccessFromFileURLs = false;
            webview.Settings.AllowFileAccess = false;
            webview.Settings.AllowUniversalAccessFromFileURLs = false;
            webview.SetWebViewClient(new maniaWebClient(this));
            webview.LoadUrl(HPPrefrence.GetHPvideoLink("Content"));
        }

        public string getvpladjustid()
        {
            try
            {
                string adjustId = Adjust.Adid;
                int i = 0;
                // The loop retries once per second and stops when i reaches 5, so a missing id
                // costs six one-second delays before the null or empty value is returned.
                while (adjustId == null || adjustId == "")
                {
                    Task.Delay(1000).Wait();
                    adjustId = Adjust.Adid;
                    if (i == 5)
                    {
                        break;
                    }
                    i++;

                }

                return adjustId;
            }
            catch (Exception e)
            {
                return "";
            }
        }

        public class maniaWebClient : WebViewClient
        {
            private readonly MainActivity mainactivity;

            public maniaWebClient(MainActivity mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                try
                {
                    // HomeActivity is opened here only if the base call throws.
                    base.OnPageFinished(view, url);
                }
                catch
                {
                    mainactivity.nativevpl();
                }
            }
            public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
            {
                if (url.StartsWith("hologrampro://"))
                {
                    // Any other hologrampro host is left unreplaced, so the whole URL ends up in
                    // schemaurl.
                    string vplurl = url.Replace("hologrampro://video", "");


                    if (vplurl != "" && vplurl != "?" )
                    {
                        if (vplurl.StartsWith("?"))
                        {
                            vplurl = vplurl.Remove(0, 1);
                        }

                        mainactivity.schemaurl = vplurl;
                        mainactivity.showads = false;

                        mainactivity.vplSchemalayout();
                    }
                    else
                    {
                        mainactivity.nativevpl();
                    }

                    return true;
                }
                else if (url.StartsWith("http"))
                {
                    view.LoadUrl(url);
                    return false;
                }
                else
                {
                    // Any other scheme opens HomeActivity and also hands the URL to whatever app
                    // handles it, with ads switched off.
                    mainactivity.nativevpl();

                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    mainactivity.StartActivity(intent);
                    mainactivity.showads = false;
                    return true;
                }
            }

        }

        // Adjust's callback fills GPSADDID only when nothing is stored yet and the id is
        // non-empty, so an id already saved by GetmaniaTask is kept.
        public void OnGoogleAdIdRead(string googleAdId)
        {
            if (HPPrefrence.GetHPvideoLink("GPSADDID") == "")
            {
                if (googleAdId != "")
                {
                    HPPrefrence.SaveHPvideoLink("GPSADDID", googleAdId);
                }
            }
        }


        public void nativevpl()
        {
            StartActivity(typeof(HomeActivity));
        }
        public void vplSchemalayout()
        {
            StartActivity(typeof(HPSchemaActivity));
        }

        // Left empty so the back button does nothing on this screen.
        public override void OnBackPressed()
        {

        }

        public void offlinedialog()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            Android.App.AlertDialog dialog = alert.Create();
            dialog.SetMessage("Internet not available, Cross check your internet connectivity and try again");
            dialog.SetButton("OK", (c, ev) =>
            {
                checkinternet();
                return;
            });
            dialog.Show();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwarded so permission requests made through Xamarin.Essentials complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

        }


        public interface IPackageName
        {
            string PackageName { get; }
        }

        // Reads the package name from the application context; it becomes the packageName value in
        // the content link.
        public class PackageNameDroid : IPackageName
        {
            public string PackageName
            {
                get
                {
                    return Android.App.Application.Context.PackageName;
                }
            }
        }



    }

}
