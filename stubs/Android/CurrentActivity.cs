// Stand-in for Plugin.CurrentActivity: follows the activity that is on top of the screen.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static CurrentActivityImplementation Current { get; } = new CurrentActivityImplementation();
    }

    public class CurrentActivityImplementation
    {
        public Activity Activity { get; set; }

        public void Init(Activity activity, Bundle bundle)
        {
            Activity = activity;
            ((Application)Application.Context).RegisterActivityLifecycleCallbacks(new Listener());
        }

        class Listener : Java.Lang.Object, Application.IActivityLifecycleCallbacks
        {
            public void OnActivityResumed(Activity activity) => CrossCurrentActivity.Current.Activity = activity;
            /// <summary>
            /// Here an activity becomes current only when it is resumed, whereas
            /// Plugin.CurrentActivity also takes it on creation.
            /// </summary>
            public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { }
            public void OnActivityDestroyed(Activity activity) { }
            public void OnActivityPaused(Activity activity) { }
            public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }
            public void OnActivityStarted(Activity activity) { }
            public void OnActivityStopped(Activity activity) { }
        }
    }
}
