using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using HologramPro.Droid;
using HologramPro.Models;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HologramPro.Tests
{
    /// <summary>
    /// Drives the app on the stand-in Android as a user does: it starts the app from the launcher,
    /// reads what the screen printed, and switches the network off.
    /// </summary>
    static class Device
    {
        static TextWriter screen;
        static StringWriter printed;

        /// <summary>
        /// The database connection is one per process, so the whole run gets one fresh data folder.
        /// </summary>
        [ModuleInitializer]
        internal static void Boot()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "hologrampro-tests-" + Guid.NewGuid().ToString("N")));
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            printed = new StringWriter();
            screen = TextWriter.Synchronized(printed);
            Console.SetOut(screen);
        }

        public static HPAppComponent App { get; private set; }

        public static Activity Screen => CrossCurrentActivity.Current.Activity;

        public static string Printed
        {
            get { lock (screen) return printed.ToString(); }
        }

        public static bool Offline
        {
            set { ConnectivityImplementation.AirplaneMode = value; }
        }

        /// <summary>
        /// Leaves whatever was open, starts the app and opens the launcher (or the given intent, as
        /// a notification does), then waits for the bundled catalogue to be in the database.
        /// </summary>
        public static void Launch(Intent launcher = null, bool waitForCatalogue = true, bool offline = false)
        {
            Screen?.FinishAffinity();
            Offline = offline;
            lock (screen) printed.GetStringBuilder().Clear();
            App = new HPAppComponent(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            App.OnCreate();
            if (launcher == null)
                App.StartActivity(typeof(SplashActivity));
            else
                App.StartActivity(launcher);
            if (waitForCatalogue)
                WaitFor(() => new VideoitemDatabase().getitemcount().Result >= CatalogueSize);
        }

        static readonly int CatalogueSize = CountVideos(new SplashActivity().loadvidjson());

        static int CountVideos(Videosmodel catalogue) =>
            typeof(Videosmodel).GetProperties().Sum(p => ((List<VideoDetails>)p.GetValue(catalogue)).Count);

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        public static T Page<T>(this Android.App.Activity activity) where T : Page
        {
            var fragment = ((AndroidX.AppCompat.App.AppCompatActivity)activity).SupportFragmentManager.FindFragmentByTag("main");
            return (T)((PageFragment)fragment).Page;
        }

        /// <summary>
        /// Builds the item's cell from the list's template, as the renderer does, and taps the
        /// first view of that type through its gesture recognizer's command.
        /// </summary>
        public static void Tap<TView>(this CollectionView list, object item) where TView : View
        {
            var cell = Cell(list, item);
            var tap = Descendants(cell).OfType<TView>().First().GestureRecognizers.OfType<TapGestureRecognizer>().First();
            tap.Command.Execute(tap.CommandParameter);
        }

        public static Element Cell(CollectionView list, object item)
        {
            var cell = (View)list.ItemTemplate.CreateContent();
            cell.BindingContext = item;
            cell.Parent = list;
            return cell;
        }

        public static IEnumerable<Element> Descendants(Element element)
        {
            return new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));
        }
    }
}
