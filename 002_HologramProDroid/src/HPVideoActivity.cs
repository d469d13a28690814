/*
 * Hosts the Xamarin.Forms VideoMainPage as a fragment in flMainContent. When MainActivity allows
 * ads, it initialises Unity Ads and loads a bottom banner into llFrame. The static instance is set
 * on create so that HPVideoServices, the Forms dependency service, can call the navigation methods
 * here. View and videolist hand their argument to the next screen through HPPrefrence keys
 * "Content" and "Menu", not through intent extras. Back may show a rewarded ad and then returns to
 * HomeActivity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners;
using Com.Unity3d.Services.Banners.View;
using HologramPro.Views;
using Xamarin.Forms.Platform.Android;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace HologramPro.Droid
{
    [Activity(Label = "HPVideoActivity")]

    public class HPVideoActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Holds the most recently created instance; each OnCreate overwrites it.
        /// </summary>
        internal static HPVideoActivity instance { get; private set; }

        readonly string _unityGameID = "YOUR_UNITY_GAME_ID";
        /// <summary>
        /// Passed to UnityAds.Initialize as its test-mode flag.
        /// </summary>
        readonly bool _isTestMode = true;
        readonly string _placementId = "Banner_Android";
        public bool showads = true;
        /// <summary>
        /// Captured when the activity object is constructed, so MainActivity.instance must already
        /// be set.
        /// </summary>
        MainActivity main = MainActivity.instance;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetStatusBarColor(Color.Rgb(93, 34, 150));
            // Set before the Forms page is built, so service calls made from the page reach this
            // activity.
            instance = this;
            // Copies MainActivity's flag once; this activity and its banner listener then use the
            // value taken at creation.
            showads = main.showads;
            nativevideo();
        }

        public void nativevideo()
        {
            
            // The layout must contain flMainContent for the fragment and llFrame for the banner.
            SetContentView(Resource.Layout.vpl_video);
            Xamarin.Forms.ContentPage contentPage = new VideoMainPage();
            Fragment formsFragment = contentPage.CreateSupportFragment(this);
            var ft = SupportFragmentManager.BeginTransaction();
            ft.Replace(Resource.Id.flMainContent, formsFragment, "main");
            ft.AddToBackStack(null);
            ft.Commit();
            // Unity Ads is initialised only when ads are allowed; Adsbanner checks showads again
            // itself.
            if (showads)
            {
                UnityAds.Initialize(this, _unityGameID, new UnityAdsListener(), _isTestMode);
                Adsbanner();
            }
        }

        public override void OnBackPressed()
        {
            MainActivity _main = MainActivity.instance;
            // A rewarded ad is shown only when no schema url is set and the "Rewarded_Android"
            // placement is ready. It is shown over MainActivity, and any exception from Show is
            // swallowed so navigation still proceeds.
            if (_main.schemaurl == "" && UnityAds.InvokeIsReady("Rewarded_Android"))
            {
                try
                {
                    UnityAds.Show(_main, "Rewarded_Android");
                }
                catch (System.Exception) { }
            }
            // Finishing before HomeActivity starts removes this screen from the back stack.
            Finish();
            StartActivity(typeof(HomeActivity));
        }

        public void homepage()
        {
            Window.SetStatusBarColor(Color.Rgb(93, 34, 150));
            Intent homeActivity = new Intent(this, typeof(HomeActivity));
            StartActivity(homeActivity);
        }
        public void videomainpage()
        {
            Window.SetStatusBarColor(Color.Rgb(93, 34, 150));
            Intent videoActivity = new Intent(this, typeof(HPVideoActivity));
            StartActivity(videoActivity);
        }
        public void View(string url)
        {
            // The status bar turns black for the viewer screen, and the url is stored under
            // "Content".
            Window.SetStatusBarColor(Color.Rgb(0, 0, 0));
            HPPrefrence.SaveHPvideoLink("Content", url);
            Intent viewActivity = new Intent(this, typeof(HPViewActivity));
            StartActivity(viewActivity);
        }

        public void videolist(string des)
        {
            Window.SetStatusBarColor(Color.Rgb(93, 34, 150));
            // HPVideolistActivity reads this "Menu" value back as the category for its list page.
            HPPrefrence.SaveHPvideoLink("Menu", des);
            Intent videolistActivity = new Intent(this, typeof(HPVideolistActivity));
            StartActivity(videolistActivity);
        }

        public void Showtost(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }

        public void Adsbanner()
        {
            if (showads)
            {
                // Destroys any existing banner and empties llFrame before loading, so at most one
                // banner is held; the loaded view is attached in OnUnityBannerLoaded.
                UnityBanners.Destroy();
                UnityBanners.BannerListener = new UnityBannerListener(this);
                UnityBanners.SetBannerPosition(BannerPosition.BottomCenter);
                FindViewById<FrameLayout>(Resource.Id.llFrame).RemoveAllViews();
                UnityBanners.LoadBanner(this, _placementId);
            }

        }
        #region Ads

        /// <summary>
        /// Listener that Initialize requires; every one of its callbacks is empty.
        /// </summary>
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
            }

            public void OnUnityAdsStart(string p0)
            {
            }
        }
        class UnityBannerListener : Java.Lang.Object, IUnityBannerListener
        {
            readonly HPVideoActivity _activity;

            public UnityBannerListener(HPVideoActivity activity)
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

            public void OnUnityBannerLoaded(string placementId, Android.Views.View view)
            {
                try
                {
                    // Re-checks showads and clears any earlier banner, so llFrame holds at most
                    // one child. Exceptions, such as a missing frame, are swallowed inside the ad
                    // callback.
                    if (_activity.showads)
                    {
                        if (_activity.FindViewById<FrameLayout>(Resource.Id.llFrame).ChildCount > 0)
                        {
                            _activity.FindViewById<FrameLayout>(Resource.Id.llFrame).RemoveAllViews();
                        }
                        _activity.FindViewById<FrameLayout>(Resource.Id.llFrame).Visibility = ViewStates.Visible;
                        _activity.FindViewById<FrameLayout>(Resource.Id.llFrame).AddView(view);
                    }
                }
                catch (System.Exception)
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
