// Stand-in for Unity Ads: no rewarded ad is ever ready, and a banner loads as a blank view handed
// to the banner listener.
using Android.App;

namespace Com.Unity3d.Ads
{
    public interface IUnityAdsListener
    {
        void OnUnityAdsError(UnityAds.UnityAdsError p0, string p1);
        void OnUnityAdsFinish(string p0, UnityAds.FinishState p1);
        void OnUnityAdsReady(string p0);
        void OnUnityAdsStart(string p0);
    }

    public static class UnityAds
    {
        public enum UnityAdsError
        {
            NotInitialized = 0,
        }

        public enum FinishState
        {
            Error = 0,
            Skipped = 1,
            Completed = 2,
        }

        public static void Initialize(Activity activity, string gameId, IUnityAdsListener listener, bool testMode)
        {
        }

        public static bool InvokeIsReady(string placementId)
        {
            // Always false, so no placement is ever ready, unlike Unity Ads once an ad has loaded.
            return false;
        }

        public static void Show(Activity activity, string placementId)
        {
        }
    }
}

namespace Com.Unity3d.Services.Banners.View
{
    public enum BannerPosition
    {
        BottomCenter = 0,
    }
}

namespace Com.Unity3d.Services.Banners
{
    using Com.Unity3d.Services.Banners.View;

    public interface IUnityBannerListener
    {
        void OnUnityBannerClick(string placementId);
        void OnUnityBannerError(string placementId);
        void OnUnityBannerHide(string placementId);
        void OnUnityBannerLoaded(string placementId, Android.Views.View view);
        void OnUnityBannerShow(string placementId);
        void OnUnityBannerUnloaded(string placementId);
    }

    public static class UnityBanners
    {
        public static IUnityBannerListener BannerListener { get; set; }

        public static void Destroy()
        {
        }

        public static void SetBannerPosition(BannerPosition position)
        {
        }

        public static void LoadBanner(Activity activity, string placementId)
        {
            // The loaded callback fires at once during this call, with an empty view.
            BannerListener?.OnUnityBannerLoaded(placementId, new Android.Views.View());
        }
    }
}
