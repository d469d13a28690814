/*
 * Shows VideoListPage as a Forms fragment for the category stored under "Menu", which
 * HPVideoActivity.videolist writes. When MainActivity allows ads, a Unity banner goes into
 * usFrame. Title text comes from the "Title" key, but the toolbar that shows it is hidden. Back
 * and toolbar up behave alike: they may show a rewarded ad, then finish. The activity never calls
 * UnityAds.Initialize itself.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Com.Unity3d.Ads;
using Com.Unity3d.Services.Banners;
using Com.Unity3d.Services.Banners.View;
using HologramPro.Views;
using Xamarin.Forms.Platform.Android;
using Exception = System.Exception;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace HologramPro.Droid
{
    [Activity(Label = "HPVideolistActivity")]

    public class HPVideolistActivity : AppCompatActivity
    {

        Toolbar toolbar;
        public bool showads = true;
        MainActivity main = MainActivity.instance;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetStatusBarColor(Color.Rgb(93, 34, 150));
            // The ad checks below read main.showads directly, so they follow MainActivity's value
            // at the time of the check.
            showads = main.showads;
            // Read back as "" when no category has been saved.
            string category = HPPrefrence.GetHPvideoLink("Menu");
            string titletext = HPPrefrence.GetHPvideoLink("Title");
            SetContentView(Resource.Layout.vpl_videolist);

            var toolbar = FindViewById<Toolbar>(Resource.Id.header);
            SetSupportActionBar(toolbar);

            var title = (TextView)toolbar.FindViewById(Resource.Id.toolbar_titleleft);
            title.Text = titletext;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += Toolbar_NavigationClick;
            // The toolbar is configured and then hidden, so the title and up button are not
            // visible.
            toolbar.Visibility = ViewStates.Gone;



            // The stored category is passed to the page's constructor.
            Fragment formsFragment = new VideoListPage(category).CreateSupportFragment(this);
            var ft = SupportFragmentManager.BeginTransaction();
            ft.Replace(Resource.Id.FrameContent, formsFragment, "main");
            ft.AddToBackStack(null);
            ft.Commit();
            if (main.showads)
            {
                Adsbanner();
            }

        }
        /// <summary>
        /// Has no showads check of its own; OnCreate gates the call.
        /// </summary>
        public void Adsbanner()
        {
            UnityBanners.Destroy();
            UnityBanners.BannerListener = new UnityBannerListener(this);
            UnityBanners.SetBannerPosition(BannerPosition.BottomCenter);
            FindViewById<FrameLayout>(Resource.Id.usFrame).RemoveAllViews();
            UnityBanners.LoadBanner(this, "Banner_Android");
        }

        private void Toolbar_NavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            // The rewarded ad is shown over MainActivity when ads are allowed and the placement is
            // ready. Failures from Show are ignored so leaving the screen still works.
            if (main.showads && UnityAds.InvokeIsReady("Rewarded_Android"))
            {
                try
                {
                    UnityAds.Show(main, "Rewarded_Android");
                }
                catch (Exception)
                {
                }
            }
            // Finish comes first because base.OnBackPressed alone would only pop the fragment
            // added with AddToBackStack, leaving an empty screen.
            Finish();
            base.OnBackPressed();
        }

        public override void OnBackPressed()
        {
            if (main.showads && UnityAds.InvokeIsReady("Rewarded_Android"))
            {
                try
                {
                    UnityAds.Show(main, "Rewarded_Android");
                }
                catch (Exception)
                {
                }
            }
            Finish();

            base.OnBackPressed();
        }

        #region Ads

        class UnityBannerListener : Java.Lang.Object, IUnityBannerListener
        {
            readonly HPVideolistActivity _activity;

            public UnityBannerListener(HPVideolistActivity activity)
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

            /// <summary>
            /// Unlike the HPVideoActivity listener, this one has no showads check. It clears
            /// usFrame so it holds one banner, then shows it. Exceptions are swallowed.
            /// </summary>
            public void OnUnityBannerLoaded(string placementId, View view)
            {
                try
                {
                    if (_activity.FindViewById<FrameLayout>(Resource.Id.usFrame).ChildCount > 0)
                    {
                        _activity.FindViewById<FrameLayout>(Resource.Id.usFrame).RemoveAllViews();
                    }

                    _activity.FindViewById<FrameLayout>(Resource.Id.usFrame).Visibility = ViewStates.Visible;
                    _activity.FindViewById<FrameLayout>(Resource.Id.usFrame).AddView(view);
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
