/*
 * Shows the saved content link inside a Xamarin.Forms page hosted as a fragment, with an optional
 * Unity bottom banner and a rewarded ad on leaving. OnCreate reads the link and title that
 * MainActivity stored in HPPrefrence and sets up the toolbar, then hides it. It swaps the ViewPage
 * fragment into flMain and starts the banner when MainActivity's showads flag is set. The banner
 * listener places the loaded banner into bannerView, and both exit paths may show a rewarded ad
 * before the activity finishes.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners;
using Com.Unity3d.Services.Banners.View;
using Google.Android.Material.Navigation;
using HologramPro.Droid;
using HologramPro.Views;
using System;
using Xamarin.Forms.Platform.Android;

namespace HologramPro.Droid
{
    [Activity(Label = "HPViewActivity")]
    public class HPViewActivity : AppCompatActivity
    {
        /// <summary>
        /// Captured when this activity object is constructed, so it points at whichever
        /// MainActivity last set instance in its OnCreate; every ad decision here goes through it.
        /// </summary>
        MainActivity main = MainActivity.instance;
        private AndroidX.AppCompat.Widget.Toolbar toolbar;
        public bool showads = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetStatusBarColor(Android.Graphics.Color.Rgb(0, 0, 0));
            // Copied once at creation, but the later checks read main.showads directly, so a
            // change to MainActivity's flag still affects how this screen is left.
            showads = main.showads;

            // "Content" holds the full link built by MainActivity.gotovplLink; "Title" is read
            // from the same store.
            string videoLink = HPPrefrence.GetHPvideoLink("Content");
            string title = HPPrefrence.GetHPvideoLink("Title");

            SetContentView(Resource.Layout.videolayout);
           
            AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            TextView titleTextView = (TextView)toolbar.FindViewById(Resource.Id.tvTitle);
            titleTextView.Text = title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += Toolbar_NavigationClick;
            // Title and up-navigation are wired before the toolbar is hidden, so NavigationClick
            // can only fire if the toolbar is made visible again.
            toolbar.Visibility = ViewStates.Gone;

            AndroidX.Fragment.App.Fragment fragment = new ViewPage(videoLink).CreateSupportFragment(this);
            AndroidX.Fragment.App.FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
            ft.Replace(Resource.Id.flMain, fragment, "main");
            ft.AddToBackStack(null);
            ft.Commit();

            if (main.showads)
            {
                Adsbanner();
            }
        }


        public void Adsbanner()
        {
            // Destroying the previous banner and emptying bannerView first keeps repeated calls
            // from stacking banners; the banner view itself is added later by OnUnityBannerLoaded,
            // not here.
            UnityBanners.Destroy();
            UnityBanners.BannerListener = new UnityBannerListener(this);
            UnityBanners.SetBannerPosition(BannerPosition.BottomCenter);
            ((ViewGroup)FindViewById(Resource.Id.bannerView)).RemoveAllViews();
            UnityBanners.LoadBanner(this, "Banner_Android");
        }

        private class UnityBannerListener : Java.Lang.Object, IUnityBannerListener
        {
            private readonly HPViewActivity _activity;

            public UnityBannerListener(HPViewActivity activity)
            {
                _activity = activity;
            }

            public void OnUnityBannerClick(string placementId) { }

            public void OnUnityBannerError(string placementId) { }

            public void OnUnityBannerHide(string placementId) { }

            /// <summary>
            /// Any existing child is cleared before adding, so bannerView holds at most the newest
            /// banner; exceptions from the lookups or AddView are swallowed so a banner problem
            /// cannot end the activity.
            /// </summary>
            public void OnUnityBannerLoaded(string placementId, View view)
            {
                try
                {
                    if (((ViewGroup)_activity.FindViewById(Resource.Id.bannerView)).ChildCount > 0)
                    {
                        ((ViewGroup)_activity.FindViewById(Resource.Id.bannerView)).RemoveAllViews();
                    }

                    _activity.FindViewById(Resource.Id.bannerView).Visibility = ViewStates.Visible;
                    ((ViewGroup)_activity.FindViewById(Resource.Id.bannerView)).AddView(view);
                }
                catch (Exception e) { }
            }

            public void OnUnityBannerShow(string placementId) { }

            public void OnUnityBannerUnloaded(string placementId) { }
        }

        private void Toolbar_NavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs e)
        {
             if (main.showads)
        {
            // The rewarded ad is shown only when Unity reports it ready, and it uses MainActivity
            // as its host; this screen finishes right after either way.
            if (UnityAds.InvokeIsReady("Rewarded_Android"))
            {
                try
                {
                    UnityAds.Show(main, "Rewarded_Android");
                }
                catch (Exception ex) { }
            }
        } 
            Finish();
            base.OnBackPressed();
        }

        public override void OnBackPressed()
        {
             if (main.showads)
        {
            if (UnityAds.InvokeIsReady("Rewarded_Android"))
            {
                try
                {
                    UnityAds.Show(main, "Rewarded_Android");
                }
                catch (Exception ex) { }
            }
        }
            Finish();
            base.OnBackPressed();
        }

    }
}
