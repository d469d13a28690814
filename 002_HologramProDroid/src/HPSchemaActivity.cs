/*
 * Shows the page at MainActivity.schemaurl in a WebView, with the toolbar titled by that url's
 * "sName" query parameter. The url is URL-decoded once, and that decoded string is both parsed for
 * the title and loaded. JavaScript and DOM storage are on and file access is off. Toolbar up and
 * back both start HomeActivity. NoHistory drops this activity from the back stack once it leaves
 * the screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace HologramPro.Droid
{
    [Activity(Label = "HPSchemaActivity", NoHistory =true)]

    public class HPSchemaActivity : AppCompatActivity
    {
        /// <summary>
        /// Field initialiser, so MainActivity.instance is read when the activity object is
        /// constructed, before OnCreate.
        /// </summary>
        MainActivity main = MainActivity.instance;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            string decodedurl = System.Net.WebUtility.UrlDecode(main.schemaurl);
            var uri = Android.Net.Uri.Parse(decodedurl);
            // Null when the decoded url has no sName parameter, which leaves the title text empty.
            string schemaname = uri.GetQueryParameter("sName");

            SetContentView(Resource.Layout.hpschema_layout);

            var toolbar = FindViewById<Toolbar>(Resource.Id.header);
            SetSupportActionBar(toolbar);
            var title = (TextView)toolbar.FindViewById(Resource.Id.toolbar_titleRight);
            title.Text = schemaname;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += Toolbar_NavigationClick;



            WebView webView = FindViewById<WebView>(Resource.Id.vplvideoWebView);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.AllowFileAccessFromFileURLs = false;
            webView.Settings.AllowFileAccess = false;
            webView.Settings.AllowUniversalAccessFromFileURLs = false;

            webView.SetWebViewClient(new vplschemaWebClient(this));
            webView.LoadUrl(decodedurl);
        }

        

        private void Toolbar_NavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            // Starts HomeActivity instead of finishing; because of NoHistory, this screen cannot
            // be returned to.
            StartActivity(typeof(HomeActivity));
        }
        public override void OnBackPressed()
        {
            StartActivity(typeof(HomeActivity));
        }

        public class vplschemaWebClient : WebViewClient
        {
            readonly HPSchemaActivity schemaactivity;
            public vplschemaWebClient(HPSchemaActivity schemaactivity)
            {
                this.schemaactivity = schemaactivity;
            }
            /// <summary>
            /// Only defers to the base implementation.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

            }
        }
    }
}
