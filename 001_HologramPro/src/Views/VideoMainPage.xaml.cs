/*
 * Seeds a local video database from a JSON resource embedded in the assembly, and gives the page a
 * back button that hands navigation to a platform service. The constructor binds a new view model
 * and starts getviddata without awaiting it. getviddata asks the database for "health" items and,
 * only when none are found, calls loadvidjson and saves the videos of fifteen category lists.
 * Page.IsBusy is raised while this runs, and errors are shown through the platform service's
 * Showtost.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using HologramPro.Models;
using HologramPro.ViewModels;
using Newtonsoft.Json;
using System.Reflection;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HologramPro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoMainPage : ContentPage
    {
        public VideoMainPage()
        {
            InitializeComponent();
            // The chained assignment keeps the field and the XAML binding context on the same view
            // model instance.
            BindingContext = viewModel = new VideoMainViewModel();
            // getviddata is async void, so the constructor returns before seeding finishes, and
            // its errors are handled inside it, not here.
            getviddata();
        }

        private VideoMainViewModel viewModel;

        private void btnback_Clicked_1(object sender, EventArgs e)
        {
            // Going back is left to the platform service's Homepage.
            DependencyService.Get<HPIVideoService>().Homepage();
        }

        public Videosmodel loadvidjson()
        {
            string fileName = "videojson.json";

            Videosmodel vids;
            var assembly = typeof(VideoMainPage).GetTypeInfo().Assembly;
            
            // The resource name is the assembly name, a dot, then the file name: for an assembly
            // named HologramPro this gives HologramPro.videojson.json. If no resource has that
            // name, GetManifestResourceStream returns null and the StreamReader constructor throws
            // ArgumentNullException.
            using (var stream = new StreamReader(assembly.GetManifestResourceStream(assembly.GetName().Name + "." + fileName)))
            {
                vids = JsonConvert.DeserializeObject<Videosmodel>(stream.ReadToEnd());
            }
            return vids;
        }

        private async void getviddata()
        {
            IsBusy = true;
            try
            {

                Videosmodel newdata;

                VideoitemDatabase _db = new VideoitemDatabase();

                // An empty "health" result is taken to mean the database has never been seeded.
                // Result blocks the calling thread until the query completes.
                var dbdata = _db.GetItemsAsync("health").Result;

                if (dbdata.Count == 0)
                {
                    newdata = loadvidjson();

                    // Each category list is written in turn, and the saves are awaited together. If
                    // any list is null, the exception stops the remaining imports and is shown, as a
                    // failed save is, but the finally block still runs.
                    var saves = new List<Task<int>>();
                    // Every video from every category list, including the all list, is queued as
                    // its own save.
                    foreach (VideoDetails video in newdata.all)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.comedy)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.cooking)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.sports)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.magicshows)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.motogp)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.nature)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.animals)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }

                    foreach (VideoDetails video in newdata.underWater)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.touristic)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.beauty)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.fitness)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.health)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }

                    foreach (VideoDetails video in newdata.nutrition)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    foreach (VideoDetails video in newdata.lifestyle)
                    {
                        saves.Add(_db.SaveItemAsync(video));
                    }
                    await Task.WhenAll(saves);

                }


            }

            catch (Exception ex)
            {
                // Only the message is shown, and nothing is retried. If health rows were already
                // saved before the failure, a later load finds them and skips the import.
                DependencyService.Get<HPIVideoService>().Showtost(ex.Message);
            }
            finally
            {
                // IsBusy is cleared here whether the import succeeded, failed or was skipped.
                IsBusy = false;
            }
        }


    }
}
