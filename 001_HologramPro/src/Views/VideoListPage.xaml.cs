/*
 * Shows a list of videos through a view model built from the name passed in. Tapping a favourite
 * icon flips that video's flag, saves it to the database and reloads the list. The back button
 * hands control to a platform video service.
 */
using System;
using HologramPro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json.Linq;
using HologramPro.Models;

namespace HologramPro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoListPage : ContentPage
    {
        VideoListViewModel viewModel;

        public VideoListPage(string _name)
        {
            InitializeComponent();
            viewModel = new VideoListViewModel(_name);
            BindingContext = viewModel;
        }

        private async void imgfav_Clicked(object sender, EventArgs e)
        {
            // The tapped control's BindingContext is its row's VideoDetails; the cast throws if it
            // holds another type.
            var selected = (VideoDetails)((BindableObject)sender).BindingContext;
            selected.isfav = !selected.isfav;
            VideoitemDatabase database = new VideoitemDatabase();
            await database.UpdateItemAsync(selected);
            // Reloads only after the save is awaited, so the list shows the stored flag.
            viewModel.LoadItemsCommand.Execute(null);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Sets the busy flag only when the list is empty; a page that already has items is
            // left as it is.
            if (viewModel.Items.Count == 0)
            {
                viewModel.IsBusy = true;
            }
        }


        private void btnback_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<HPIVideoService>().VideoMainPage();
        }
    }
}
