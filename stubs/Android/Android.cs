// Stand-in for the Android OS (Mono.Android) and the device it runs on. Activities keep a back
// stack, layouts are read from the app's Resources folder beside the build output, and what the
// screen would show (each activity as it starts, pages the WebView loads, toasts, dialogs,
// notifications, logcat) is printed. The WebView stands for the renderer: it fetches nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.Util
{
    public class Locale
    {
        public static Locale Default => new Locale();

        public string Language => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Icu.Util
{
    public class Calendar
    {
    }
}

namespace Android.Preferences
{
    public class PreferenceManager
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public class ContentResolver
    {
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string GetString(string key, string defValue)
        {
            lock (values)
            {
                return values.TryGetValue(key, out var value) ? value : defValue;
            }
        }

        /// <summary>
        /// Edit hands back the preferences object itself, so a PutString or Remove is visible to
        /// GetString at once, before Commit, unlike Android, whose editor buffers changes until
        /// they are committed.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            lock (values)
            {
                values[key] = value;
            }
            return this;
        }

        public ISharedPreferencesEditor Remove(string key)
        {
            lock (values)
            {
                values.Remove(key);
            }
            return this;
        }

        /// <summary>
        /// Commit always reports success and writes nothing to disk; the values exist only in
        /// memory while the process runs, while Android persists them to a file and returns false
        /// when the write fails.
        /// </summary>
        public bool Commit() => true;
    }

    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        static readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();

        public string PackageName =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Attribute("package").Value;

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name, out var prefs))
                    preferences[name] = prefs = new SharedPreferences();
                return prefs;
            }
        }

        public object GetSystemService(string name)
        {
            // Any name other than the notification service gives null here, while Android returns
            // the matching system service.
            return name == NotificationService ? Android.App.NotificationManager.Current : null;
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        /// <summary>
        /// An explicit intent starts its activity; a VIEW intent or a chooser goes to the app's
        /// activity whose intent filter takes the URI's scheme, and is handed to the system when
        /// none does.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            // Only the data scheme of an intent filter is matched here; actions and categories are
            // ignored, and a chooser opens the matching app activity directly instead of showing a
            // picker as Android does.
            var type = intent.Component ?? Android.App.Application.Context.GetType().Assembly.GetTypes()
                .FirstOrDefault(t => t.GetCustomAttributes<Android.App.IntentFilterAttribute>()
                    .Any(f => f.DataScheme != null && f.DataScheme == intent.Data?.Scheme));
            if (type == null)
            {
                Console.WriteLine("[System] " + (intent.Title ?? "Open") + ": " + intent.Data);
                return;
            }
            Android.App.Activity.Start(type, intent);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; set; }
        public Bundle Extras { get; private set; }
        public ActivityFlags Flags { get; private set; }
        internal string Title { get; private set; }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser, target.Data) { Title = title };
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            (Extras ?? (Extras = new Bundle())).PutString(name, value);
            return this;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    public class Application : Context
    {
        internal readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        /// <summary>
        /// The app object becomes the app's Context, and its local data folder exists, as on a
        /// device.
        /// </summary>
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            Context = this;
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        }

        public static Context Context { get; private set; }

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            callbacks.Add(callback);
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class Service : Context
    {
    }

    public class Activity : Context
    {
        static readonly List<Activity> backStack = new List<Activity>();
        View content;

        public Intent Intent { get; private set; }
        public Window Window { get; } = new Window();
        public bool IsFinishing { get; private set; }

        /// <summary>
        /// Creates the activity on top of the back stack and hands it its intent, as the OS does.
        /// </summary>
        internal static void Start(Type type, Intent intent)
        {
            // The new activity is built and its OnCreate runs synchronously inside StartActivity,
            // whereas Android starts it later on the main thread. The activity's own OnStart and
            // OnResume are never called, no OnActivityStarted or OnActivityStopped callback is
            // dispatched, and NoHistory is not honoured.
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            var previous = backStack.LastOrDefault();
            if (previous != null)
                Dispatch(c => c.OnActivityPaused(previous));
            backStack.Add(activity);
            Console.WriteLine("[" + type.Name + "]");
            activity.OnCreate(null);
            Dispatch(c => c.OnActivityCreated(activity, null));
            if (backStack.LastOrDefault() == activity)
                Dispatch(c => c.OnActivityResumed(activity));
        }

        static void Dispatch(Action<Application.IActivityLifecycleCallbacks> call)
        {
            foreach (var callback in ((Application)Application.Context).callbacks.ToList())
                call(callback);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>
        /// Leaves the back stack; when it was on top, the activity below it comes back.
        /// </summary>
        public void Finish()
        {
            // The activity leaves the back stack at once, inside the call, whereas Android
            // finishes it asynchronously.
            IsFinishing = true;
            int index = backStack.IndexOf(this);
            if (index < 0)
                return;
            bool onTop = index == backStack.Count - 1;
            backStack.RemoveAt(index);
            if (onTop)
                Dispatch(c => c.OnActivityPaused(this));
            Dispatch(c => c.OnActivityDestroyed(this));
            if (onTop && backStack.Count > 0)
                Dispatch(c => c.OnActivityResumed(backStack.Last()));
        }

        public void FinishAffinity()
        {
            // Every activity on the back stack is finished, top first, without regard to task
            // affinity or to whether it sits above this one; Android finishes only this activity
            // and those below it with the same affinity.
            foreach (var activity in backStack.AsEnumerable().Reverse().ToList())
                activity.Finish();
        }

        /// <summary>
        /// Builds the views of the app's Resources/layout file that the id names.
        /// </summary>
        public void SetContentView(int layoutResID)
        {
            content = LayoutInflater.Inflate(GetType().Assembly, layoutResID);
        }

        public View FindViewById(int id)
        {
            return content?.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }
    }

    public class AlertDialog
    {
        public const int ButtonPositive = -1;

        readonly Android.Widget.Button button = new Android.Widget.Button();
        string message;

        /// <summary>
        /// The dialog that is on the screen.
        /// </summary>
        public static AlertDialog Showing { get; private set; }

        public class Builder
        {
            public Builder(Context context)
            {
            }

            public AlertDialog Create()
            {
                return new AlertDialog();
            }
        }

        public void SetMessage(string message)
        {
            this.message = message;
        }

        public void SetButton(string text, EventHandler handler)
        {
            button.Text = text;
            // Each SetButton call adds another click handler and keeps earlier ones, so a second
            // call runs both handlers, while Android replaces the button's listener.
            button.Click += (sender, e) =>
            {
                Showing = null;
                handler(sender, e);
            };
        }

        public Android.Widget.Button GetButton(int whichButton)
        {
            // The single button comes back for any value of whichButton, even before Show, while
            // Android gives null for a button the dialog does not have.
            return button;
        }

        public void Show()
        {
            Showing = this;
            Console.WriteLine("[Dialog] " + message + " [" + button.Text + "]");
        }
    }

    public enum NotificationImportance
    {
        Default = 3,
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }
        public string Description { get; set; }
    }

    public class Notification
    {
        public Bundle Extras { get; } = new Bundle();
        public PendingIntent ContentIntent { get; set; }
    }

    public class NotificationManager
    {
        internal static readonly NotificationManager Current = new NotificationManager();

        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        readonly Dictionary<int, Notification> active = new Dictionary<int, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            channels[channel.Id] = channel;
        }

        public NotificationChannel GetNotificationChannel(string channelId)
        {
            return channels.TryGetValue(channelId, out var channel) ? channel : null;
        }

        public Notification[] GetActiveNotifications()
        {
            // Posted notifications are never removed, even with auto-cancel or after their content
            // intent is sent, unlike Android, where a dismissed or auto-cancelled notification
            // leaves this list.
            return active.Values.ToArray();
        }

        /// <summary>
        /// The notification is recorded and printed without checking that its channel exists, while
        /// on Android 8.0 and later a notification whose channel is not created is not shown.
        /// </summary>
        internal void Notify(int id, Notification notification)
        {
            active[id] = notification;
            Console.WriteLine("[Notification] " + notification.Extras.GetString("android.title") + ": " + notification.Extras.GetString("android.text"));
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824,
    }

    public class PendingIntent
    {
        Context context;
        Intent intent;

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // The request code and flags are ignored, so a OneShot intent can be sent any number
            // of times, whereas Android allows a one-shot PendingIntent to be sent only once.
            return new PendingIntent { context = context, intent = intent };
        }

        public void Send()
        {
            context.StartActivity(intent);
        }
    }

    static class LayoutInflater
    {
        /// <summary>
        /// Each element becomes the view class of its name; android:id="@+id/name" gives it the
        /// value of the app's Resource.Id.name.
        /// </summary>
        internal static View Inflate(Assembly app, int layoutResID)
        {
            var resource = app.GetTypes().First(t => t.Name == "Resource");
            string name = resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            var ids = resource.GetNestedType("Id");
            return Build(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")).Root, ids);
        }

        static View Build(XElement element, Type ids)
        {
            string typeName = element.Name.LocalName.Split('.').Last();
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == typeName && typeof(View).IsAssignableFrom(t)));
            string id = (string)element.Attribute(XName.Get("id", "http://schemas.android.com/apk/res/android"));
            if (id != null)
                view.Id = (int)ids.GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child, ids));
            return view;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public ICollection<string> KeySet()
        {
            return values.Keys;
        }

        public string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? value : null;
        }

        public void PutString(string key, string value)
        {
            values[key] = value;
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        R = 30,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The device always reports API level 30 here.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        protected abstract TResult RunInBackground(params TParams[] @params);

        public void Execute(params TParams[] @params)
        {
            // A second Execute on the same task runs it again, unlike Android, which throws
            // IllegalStateException; no OnPostExecute or other UI-thread step follows.
            Task.Run(() => RunInBackground(@params));
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public int R { get; private set; }
        public int G { get; private set; }
        public int B { get; private set; }

        public static Color Rgb(int red, int green, int blue)
        {
            return new Color { R = red, G = green, B = blue };
        }
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public class View : Java.Lang.Object
    {
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }

        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public int ChildCount => children.Count;

        public void AddView(View child)
        {
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }

        public override View FindViewById(int id)
        {
            return base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        }
    }

    public class Window
    {
        /// <summary>
        /// The status bar colour is ignored.
        /// </summary>
        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; }
    }

    public class Button : TextView
    {
    }

    public class FrameLayout : ViewGroup
    {
    }

    public class LinearLayout : ViewGroup
    {
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast { text = text };
        }

        public void Show()
        {
            Console.WriteLine("[Toast] " + text);
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowFileAccess { get; set; } = true;
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }
    }

    public class WebView : ViewGroup
    {
        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            WebViewClient = client;
        }

        public void LoadUrl(string url)
        {
            Url = url;
            Console.WriteLine("[WebView] " + url);
            // OnPageFinished runs synchronously within LoadUrl and ShouldOverrideUrlLoading is
            // never consulted, whereas Android loads the page asynchronously and reports it
            // finished later.
            WebViewClient.OnPageFinished(this, url);
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uriString;

        Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public string Scheme
        {
            get
            {
                int colon = uriString.IndexOf(':');
                return colon > 0 ? uriString.Substring(0, colon) : null;
            }
        }

        /// <summary>
        /// The decoded value of the first parameter of that name in the query, or null.
        /// </summary>
        public string GetQueryParameter(string key)
        {
            int start = uriString.IndexOf('?');
            if (start < 0)
                return null;
            string query = uriString.Substring(start + 1).Split('#')[0];
            foreach (var pair in query.Split('&'))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                if (WebUtility.UrlDecode(parts[0]) == key)
                    return parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
            }
            return null;
        }

        public override string ToString()
        {
            return uriString;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// A fresh random id is made for each process run, while Android keeps this value
            /// stable for the app on that device.
            /// </summary>
            static readonly string androidId = Guid.NewGuid().ToString("N").Substring(0, 16);

            public static string GetString(ContentResolver resolver, string name)
            {
                return name == AndroidId ? androidId : null;
            }
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            Console.WriteLine("D/" + tag + ": " + msg);
            // Zero is returned for every message, while Android's Log returns the number of bytes
            // written.
            return 0;
        }

        public static int Error(string tag, string msg)
        {
            Console.WriteLine("E/" + tag + ": " + msg);
            return 0;
        }
    }
}
