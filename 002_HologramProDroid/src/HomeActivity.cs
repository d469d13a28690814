/*
 * Home screen. The game button opens HPVideoActivity and the schema button opens HPSchemaActivity,
 * each only when Xamarin.Essentials reports internet access; otherwise a toast is shown. The
 * schema button is labelled with the sName query parameter of MainActivity.schemaurl and hidden
 * when that url is empty. With ads on, Unity Ads is initialised and a banner requested. Each ready
 * callback requests the banner again, and the loaded view goes into fraTop. Back closes the whole
 * task.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners;
using Com.Unity3d.Services.Banners.View;
using Xamarin.Essentials;
using Exception = System.Exception;

namespace HologramPro.Droid
{
    [Activity(Label = "HomeActivity")]
    public class HomeActivity : Activity
    {
        /// <summary>
        /// Used by UnityAdsListener, which holds no reference to the activity.
        /// </summary>
        internal static HomeActivity instance { get; private set; }

        readonly string _unityGameID = "YOUR_UNITY_GAME_ID";
        readonly bool _isTestMode = true;
        readonly string _placementId = "Banner_Android";
        public bool showads = true;
        MainActivity main = MainActivity.instance;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            instance = this;
            // Copies MainActivity's flag once at creation; Adsbanner and the banner listener read
            // this copy.
            showads = main.showads;
            Window.SetStatusBarColor(Color.Rgb(93, 34, 150));
            nativehome();
        }

        public override void OnBackPressed()
        {
            // FinishAffinity finishes this activity and those below it with the same affinity, so
            // back leaves the app instead of returning to an earlier screen.
            FinishAffinity();
        }

        public void Adsbanner()
        {
            if (showads)
            {
                // fraTop is not emptied here; OnUnityBannerLoaded clears it before adding the new
                // view.
                UnityBanners.Destroy();
                UnityBanners.BannerListener = new UnityBannerListener(this);
                UnityBanners.SetBannerPosition(BannerPosition.BottomCenter);
                UnityBanners.LoadBanner(this, _placementId);
            }
        }

        public void nativehome()
        {
           
            SetContentView(Resource.Layout.home_page);
            Button btn = FindViewById<Button>(Resource.Id.btn_main_game);
            btn.Click += Btn_Click;

           

            // When schemaurl is empty, the button gets no usable label, but it is hidden further
            // down in that case.
            string decodedurl = System.Net.WebUtility.UrlDecode(main.schemaurl);
           
            var uri = Android.Net.Uri.Parse(decodedurl);
            string schemaname = uri.GetQueryParameter("sName");

            Button btnschema = FindViewById<Button>(Resource.Id.btn_schema_header);
            btnschema.Click += Btnschema_Click;
            btnschema.Text = schemaname;
            

            if (showads)
            {
                // Initialised before the first banner request; OnUnityAdsReady calls Adsbanner
                // again whenever a placement becomes ready.
                UnityAds.Initialize(this, _unityGameID, new UnityAdsListener(), _isTestMode);
                Adsbanner();
            }

            // Visibility is set after the label, so an empty url never shows a blank button.
            if (!string.IsNullOrEmpty(main.schemaurl))
                btnschema.Visibility = ViewStates.Visible;
            else
                btnschema.Visibility = ViewStates.Gone;
        }

        private void Btnschema_Click(object sender, EventArgs e)
        {
            var current = Connectivity.NetworkAccess;
            // Only NetworkAccess.Internet counts as online; Local, ConstrainedInternet, None and
            // Unknown all take the toast branch.
            if (current == NetworkAccess.Internet)
            {
                StartActivity(typeof(HPSchemaActivity));
            }
            else
            {
                Showtost("Internet not available, Cross check your internet connectivity and try again");
            }
        }
        public void Showtost(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }
        void Btn_Click(object sender, EventArgs e)
        {
            var current = Connectivity.NetworkAccess;
            if (current == NetworkAccess.Internet)
            {
                // Stored under lowercase "menu", a different key from the "Menu" that
                // HPVideolistActivity reads, since preference keys are case-sensitive.
                HPPrefrence.SaveHPvideoLink("menu", "Games");
                StartActivity(typeof(HPVideoActivity));
            }
            else
            {
                Showtost("Internet not available, Cross check your internet connectivity and try again");
            }
        }

        #region Ads

        class UnityAdsListener : Java.Lang.Object, IUnityAdsListener
        {
            public void OnUnityAdsError(UnityAds.UnityAdsError p0, string p1)
            {
            }

            public void OnUnityAdsFinish(string p0, UnityAds.FinishState p1)
            {
            }

            public void OnUnityAdsReady(string p0)
            {
                // Runs for every placement that becomes ready, each time destroying the current
                // banner and loading a new one.
                instance.Adsbanner();
            }

            public void OnUnityAdsStart(string p0)
            {
            }
        }
        class UnityBannerListener : Java.Lang.Object, IUnityBannerListener
        {
            readonly HomeActivity _activity;

            public UnityBannerListener(HomeActivity activity)
            {
                _activity = activity;
                
            }

            public void OnUnityBannerClick(string placementId)
            {
            }

            public void OnUnityBannerError(string placementId)
            {
                
            }

            public void OnUnityBannerHide(string placementId)
            {
               
            }

            public void OnUnityBannerLoaded(string placementId, View view)
            {
                try
                {
                    // Old banner views are removed first, then the frame is either filled and
                    // shown or hidden, depending on showads.
                    if (_activity.FindViewById<FrameLayout>(Resource.Id.fraTop).ChildCount > 0)
                    {
                        _activity.FindViewById<FrameLayout>(Resource.Id.fraTop).RemoveAllViews();
                    }
                    if (_activity.showads)
                    {
                        _activity.FindViewById<FrameLayout>(Resource.Id.fraTop).Visibility = ViewStates.Visible;
                        _activity.FindViewById<FrameLayout>(Resource.Id.fraTop).AddView(view);
                    }
                    else
                    {
                        _activity.FindViewById<FrameLayout>(Resource.Id.fraTop).Visibility = ViewStates.Gone;
                    }
                    
                }
                catch (Exception)
                {
                }
            }

            public void OnUnityBannerShow(string placementId)
            {
            }

            public void OnUnityBannerUnloaded(string placementId)
            {
            }
        }
        #endregion 
    }
}
