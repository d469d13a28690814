// Stand-in for Xamarin.Forms' Android platform: Forms.Init gives Forms a plain platform (the
// calling thread is the main thread), and a page becomes a support fragment that keeps the page
// and sends it Appearing when it is put on the screen. Nothing is rendered.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Android.Content.Context activity, Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.PlatformServices();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    using Fragment = AndroidX.Fragment.App.Fragment;

    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
    }

    public class PageFragment : Fragment
    {
        public PageFragment(Page page)
        {
            Page = page;
        }

        public Page Page { get; }

        public override void OnResume()
        {
            Page.SendAppearing();
        }
    }

    public static class PageExtensions
    {
        public static Fragment CreateSupportFragment(this ContentPage view, global::Android.Content.Context context)
        {
            return new PageFragment(view);
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        // Labels ask for their default font size: Android's default text size, 14sp, for every size.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    }

    /// <summary>
    /// The app's own files, in its local data folder (Forms keeps its image cache there).
    /// </summary>
    class AppStorage : IIsolatedStorageFile
    {
        static string PathOf(string path) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(PathOf(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(PathOf(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(PathOf(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(PathOf(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.None);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(PathOf(path), mode, access, share));
    }
}
