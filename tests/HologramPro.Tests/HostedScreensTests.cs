/*
 * Tests the screens reached after the main screen: home, the schema screen, the category grid, a
 * category's video list and the video page. Each test relaunches through Device.Launch, then walks
 * on with the helpers below. Those helpers chain, so every step begins from a fresh launch:
 * Lifestyle calls Categories, which calls Home. Android screens are driven by clicks and back
 * presses. Forms pages hosted in them are reached through Device.Page and their named views, and
 * list cells are built from the list templates. Network loss is switched with Device.Offline, and
 * the printed toast lines show what the app refused.
 */
using System.Linq;
using System.Net;
using Android.Views;
using Android.Widget;
using HologramPro.Droid;
using HologramPro.Models;
using HologramPro.ViewModels;
using HologramPro.Views;
using Xamarin.Forms;
using Xunit;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace HologramPro.Tests
{
    public class HostedScreensTests
    {
        /// <summary>
        /// The exact printed toast line. Tests search for it and count it in Device.Printed, so if
        /// the app's message text changes, this must change with it.
        /// </summary>
        const string Unavailable = "[Toast] Internet not available, Cross check your internet connectivity and try again";

        /// <summary>
        /// Set by every Home call so a test can later check that the main screen was finished when
        /// home backs out of the app.
        /// </summary>
        static MainActivity launched;

        /// <summary>
        /// Launches and follows the content page's link to home, with a schema URL or none.
        /// </summary>
        static HomeActivity Home(string schemaName = null)
        {
            Device.Launch();
            launched = (MainActivity)Device.Screen;
            var web = launched.FindViewById<Android.Webkit.WebView>(Resource.Id.maniawebView);
            if (schemaName != null)
            {
                web.WebViewClient.ShouldOverrideUrlLoading(web, "hologrampro://video?" + WebUtility.UrlEncode("https://shows.example/live?sName=" + schemaName));
                Device.Screen.OnBackPressed();
            }
            else
            {
                // Without a query the same link goes straight to home.
                web.WebViewClient.ShouldOverrideUrlLoading(web, "hologrampro://video");
            }
            // Fails the test if another screen is on top, and otherwise returns the activity
            // already cast.
            return Assert.IsType<HomeActivity>(Device.Screen);
        }

        static CollectionView Categories()
        {
            // The game button opens the video screen, whose VideoMainPage holds the category grid.
            Home().FindViewById<Android.Widget.Button>(Resource.Id.btn_main_game).PerformClick();
            return Device.Screen.Page<VideoMainPage>().FindByName<CollectionView>("listCategories");
        }

        static CollectionView Lifestyle()
        {
            var categories = Categories();
            // Taps the first category (Lifestyle, by the order asserted below) through its
            // PancakeView's tap recognizer, which is expected to open the video list page.
            categories.Tap<Xamarin.Forms.PancakeView.PancakeView>(((System.Collections.IEnumerable)categories.ItemsSource).Cast<Item>().First());
            return Device.Screen.Page<VideoListPage>().FindByName<CollectionView>("listimgs");
        }

        static void PressHeart(CollectionView list, VideoDetails video)
        {
            // Single() needs exactly one ImageButton, the heart, in the cell template. The cell is
            // built fresh, so the command acts on the given video rather than on a rendered row.
            var heart = Device.Descendants(Device.Cell(list, video)).OfType<ImageButton>().Single();
            heart.Command.Execute(heart.CommandParameter);
        }

        /// <summary>
        /// Reads the view model's items at call time, so after a reload it returns the new
        /// VideoDetails objects.
        /// </summary>
        static VideoDetails[] Videos(CollectionView list) => ((VideoListViewModel)list.BindingContext).Items.ToArray();

        [Fact]
        public void HomeOpensCategoriesShowsABannerAndBackLeavesTheApp()
        {
            var home = Home();
            var schemaButton = home.FindViewById<Android.Widget.Button>(Resource.Id.btn_schema_header);
            // With no schema URL the schema button is hidden, and the top frame holds one child,
            // the banner that loads as soon as it is requested.
            Assert.Equal(ViewStates.Gone, schemaButton.Visibility);
            Assert.Equal(1, home.FindViewById<FrameLayout>(Resource.Id.fraTop).ChildCount);

            home.FindViewById<Android.Widget.Button>(Resource.Id.btn_main_game).PerformClick();
            Assert.IsType<HPVideoActivity>(Device.Screen);

            Device.Screen.OnBackPressed();
            home = Assert.IsType<HomeActivity>(Device.Screen);
            // Back on home finishes both home and the main screen kept in launched, so the app is
            // left rather than returning to the web page.
            home.OnBackPressed();
            Assert.True(home.IsFinishing);
            Assert.True(launched.IsFinishing);
        }

        [Fact]
        public void HomeShowsTheSchemaButtonWithItsNameAndOfflineOnlyToasts()
        {
            var home = Home("Holo Show");
            // With a schema URL the banner slot stays empty.
            Assert.Equal(0, home.FindViewById<FrameLayout>(Resource.Id.fraTop).ChildCount);
            var schemaButton = home.FindViewById<Android.Widget.Button>(Resource.Id.btn_schema_header);
            Assert.Equal(ViewStates.Visible, schemaButton.Visibility);
            Assert.Equal("Holo Show", schemaButton.Text);

            Device.Offline = true;
            schemaButton.PerformClick();
            home.FindViewById<Android.Widget.Button>(Resource.Id.btn_main_game).PerformClick();
            // Split gives one more piece than there are matches, so Length - 1 counts two toasts:
            // offline, each button only toasts and home stays on top.
            Assert.Equal(2, Device.Printed.Split(Unavailable).Length - 1);
            Assert.Same(home, Device.Screen);

            Device.Offline = false;
            schemaButton.PerformClick();
            // Back online, the same button opens the schema screen.
            Assert.IsType<HPSchemaActivity>(Device.Screen);
        }

        [Fact]
        public void TheSchemaScreenLoadsTheSchemaUrlUnderItsNameAndGoesHome()
        {
            Home("Holo Show");
            Device.Screen.FindViewById<Android.Widget.Button>(Resource.Id.btn_schema_header).PerformClick();
            var schema = Assert.IsType<HPSchemaActivity>(Device.Screen);

            var toolbar = schema.FindViewById<Toolbar>(Resource.Id.header);
            Assert.Equal("Holo Show", ((TextView)toolbar.FindViewById(Resource.Id.toolbar_titleRight)).Text);
            var web = schema.FindViewById<Android.Webkit.WebView>(Resource.Id.vplvideoWebView);
            // The schema URL is expected decoded again, space included, after Home URL-encoded it
            // into the link.
            Assert.Equal("https://shows.example/live?sName=Holo Show", web.Url);
            Assert.True(web.Settings.JavaScriptEnabled);
            Assert.True(web.Settings.DomStorageEnabled);
            Assert.False(web.Settings.AllowFileAccess);

            // The toolbar's navigation button returns home, and a later back press on the schema
            // activity that was left must not open another screen.
            toolbar.PerformNavigationClick();
            Assert.IsType<HomeActivity>(Device.Screen);
            schema.OnBackPressed();
            Assert.IsType<HomeActivity>(Device.Screen);
        }

        [Fact]
        public void CategoriesOpenTheirVideoListOnlineAndGoHome()
        {
            var categories = Categories();
            var items = ((System.Collections.IEnumerable)categories.ItemsSource).Cast<Item>().ToArray();
            // This order fixes items[1] as Cooking in the taps below.
            Assert.Equal(new[] { "Lifestyle", "Cooking", "Sports", "Animals", "Touristic", "Beauty", "Fitness", "Health" }, items.Select(i => i.description));

            Device.Offline = true;
            // Offline the tap only toasts, and the category screen stays.
            categories.Tap<Xamarin.Forms.PancakeView.PancakeView>(items[1]);
            Assert.Contains(Unavailable, Device.Printed);
            Assert.IsType<HPVideoActivity>(Device.Screen);

            Device.Offline = false;
            categories.Tap<Xamarin.Forms.PancakeView.PancakeView>(items[1]);
            Assert.IsType<HPVideolistActivity>(Device.Screen);
            // The chosen category is stored lowercase under Menu, and its list shows videos 201
            // and 202 from the bundled catalogue.
            Assert.Equal("cooking", HPPrefrence.GetHPvideoLink("Menu"));
            Assert.Equal(new[] { 201, 202 }, Videos(Device.Screen.Page<VideoListPage>().FindByName<CollectionView>("listimgs")).Select(v => v.ID));

            // Back leaves the list for the category screen, whose own back image button returns
            // home; a second visit checks that the system back press does the same.
            Device.Screen.OnBackPressed();
            ((IButtonController)Device.Screen.Page<VideoMainPage>().FindByName<ImageButton>("btnback")).SendClicked();
            Assert.IsType<HomeActivity>(Device.Screen);
            Categories();
            Device.Screen.OnBackPressed();
            Assert.IsType<HomeActivity>(Device.Screen);
        }

        [Fact]
        public void TheHeartTogglesTheFavouriteSavesItAndReloadsTheList()
        {
            var list = Lifestyle();
            var first = Videos(list)[0];
            // Every video in the list starts unfavourited.
            Assert.Equal(new[] { "unfav.png", "unfav.png" }, Videos(list).Select(v => v.isfavicon));

            PressHeart(list, first);
            // The heart saves and reloads asynchronously, so the test polls for the new icon. It
            // then checks the database, and that the first item is a new object, which shows the
            // list was reloaded rather than edited in place.
            Device.WaitFor(() => Videos(list)[0].isfavicon == "fav.png");
            Assert.True(new VideoitemDatabase().GetItemAsync(first.ID).Result.isfav);
            Assert.NotSame(first, Videos(list)[0]);

            // Presses the heart of the reloaded item, since first no longer belongs to the list.
            PressHeart(list, Videos(list)[0]);
            Device.WaitFor(() => Videos(list)[0].isfavicon == "unfav.png");
            Assert.False(new VideoitemDatabase().GetItemAsync(first.ID).Result.isfav);
        }

        [Fact]
        public void AVideoOpensOnlineOnTheVideoScreenAndBackReturns()
        {
            var list = Lifestyle();
            var video = Videos(list)[1];

            Device.Offline = true;
            // Tapping the thumbnail offline only toasts. Online it opens the view screen, stores
            // the video's Content URL under Content and loads it in the page's web view.
            list.Tap<Image>(video);
            Assert.Contains(Unavailable, Device.Printed);
            Assert.IsType<HPVideolistActivity>(Device.Screen);

            Device.Offline = false;
            list.Tap<Image>(video);
            Assert.IsType<HPViewActivity>(Device.Screen);
            Assert.Equal(video.Content, HPPrefrence.GetHPvideoLink("Content"));
            var source = (UrlWebViewSource)Device.Screen.Page<ViewPage>().FindByName<Xamarin.Forms.WebView>("webView").Source;
            Assert.Equal(video.Content, source.Url);

            // Back goes one screen at a time: view, then list, then the category screen.
            Device.Screen.OnBackPressed();
            Assert.IsType<HPVideolistActivity>(Device.Screen);
            Device.Screen.OnBackPressed();
            Assert.IsType<HPVideoActivity>(Device.Screen);
        }
    }
}
