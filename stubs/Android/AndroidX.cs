// Stand-in for AndroidX (AppCompat, Fragment, DrawerLayout, Core notifications): the support
// action bar and toolbar, fragments placed into a container view, and notifications posted to the
// device's notification manager.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        /// <summary>
        /// A tap on the navigation (up) button.
        /// </summary>
        public void PerformNavigationClick()
        {
            NavigationClick?.Invoke(this, new NavigationClickEventArgs());
        }

        public class NavigationClickEventArgs : EventArgs
        {
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class ActionBar
    {
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }
    }

    public class AppCompatActivity : Activity
    {
        public AppCompatActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public ActionBar SupportActionBar { get; private set; }
        public FragmentManager SupportFragmentManager { get; }

        public void SetSupportActionBar(Toolbar toolbar)
        {
            // The toolbar is ignored and the action bar is a fresh object whose calls have no
            // effect.
            SupportActionBar = new ActionBar();
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public View View { get; } = new View();

        public virtual void OnResume()
        {
        }
    }

    public class FragmentManager
    {
        readonly Activity activity;
        readonly Dictionary<string, Fragment> added = new Dictionary<string, Fragment>();

        public FragmentManager(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return added.TryGetValue(tag, out var fragment) ? fragment : null;
        }

        /// <summary>
        /// The fragment's view takes the container's place, and the fragment is resumed.
        /// </summary>
        internal void Replace(int containerViewId, Fragment fragment, string tag)
        {
            var container = (ViewGroup)activity.FindViewById(containerViewId);
            container.RemoveAllViews();
            container.AddView(fragment.View);
            added[tag] = fragment;
            fragment.OnResume();
        }
    }

    public class FragmentTransaction
    {
        readonly FragmentManager manager;
        readonly List<Action> operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            operations.Add(() => manager.Replace(containerViewId, fragment, tag));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            // The back-stack entry is not recorded, so a back press finishes the activity instead
            // of undoing the replace.
            return this;
        }

        public int Commit()
        {
            // The operations run synchronously inside Commit, and calling Commit twice runs them
            // again, whereas AndroidX schedules a commit on the main thread and throws
            // IllegalStateException on a second commit.
            operations.ForEach(operation => operation());
            return 0;
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
            }

            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Extras.PutString("android.title", title);
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Extras.PutString("android.text", text);
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Notification Build()
            {
                return notification;
            }
        }
    }

    public class NotificationManagerCompat
    {
        public static NotificationManagerCompat From(Context context)
        {
            return new NotificationManagerCompat();
        }

        public void Notify(int id, Notification notification)
        {
            NotificationManager.Current.Notify(id, notification);
        }
    }
}
