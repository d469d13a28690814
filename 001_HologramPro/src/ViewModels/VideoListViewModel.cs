/*
 * Backs the video list for one category. It loads that category's rows from VideoitemDatabase into
 * Items and gives each row a favourite icon name. It also lets the user open a video or toggle its
 * favourite flag. A toggle writes the row back and then reloads the whole list, so the icons
 * follow the stored flag. Loading runs from the constructor and from LoadItemsCommand.
 */
using HologramPro.Models;
using HologramPro.Services;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace HologramPro.ViewModels
{
    public class VideoListViewModel : INotifyPropertyChanged
    {
        private VideoDetails _mediaSelected;
       

        public Command LoadItemsCommand { get;  set; }
       
        public ICommand Tapimgselect { get; set; }
        public ICommand FavClickCommand { get; set; }
        

        public string category { get; set; }
        public ObservableCollection<VideoDetails> Items { get; set; }
        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }



        protected bool SetProperty<T>(ref T backingStore, T value,
           [System.Runtime.CompilerServices.CallerMemberName]string propertyName = "",
           Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }



        public VideoListViewModel(string name)
        {
            category = name;
            FavClickCommand = new Command<VideoDetails>(OnItemTapped);
            Items = new ObservableCollection<VideoDetails>();
            Tapimgselect = new Command<VideoDetails>(OnImgTapped);
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            // Loads during construction, so Items is filled without running LoadItemsCommand.
            getdata();
        }
        private async void OnImgTapped(VideoDetails mediaAsset)
        {
            // Navigates only when connectivity reports the device is online; otherwise a toast
            // explains why and nothing else happens.
            if (CrossConnectivity.Current.IsConnected)
            {

                isBusy = true;
                DependencyService.Get<HPIVideoService>().Videopage(mediaAsset.Content);

                isBusy = false;


            }
            else
            {
                DependencyService.Get<HPIVideoService>().Showtost("Internet not available, Cross check your internet connectivity and try again");
            }
        }


        async Task ExecuteLoadItemsCommand()
        {
            getdata();
        }

        #region INotifyPropertyChanged
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
       
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        public VideoDetails MediaSelected
        {
            get
            {
                return this._mediaSelected;
            }
            set
            {
                this._mediaSelected = value;
                if (this._mediaSelected != null)
                {
                    // Selecting a list row therefore toggles its favourite flag, just as
                    // FavClickCommand does.
                    OnItemTapped(this._mediaSelected);
                }
                if (this.PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MediaSelected"));
            }
        }
       
        private async void OnItemTapped(VideoDetails mediaAsset)
        {
            isBusy = true;
            // Flips the in-memory flag first and then saves the whole row by ID. For example,
            // isfav goes from false to true, and the next load shows fav.png.
            mediaAsset.isfav = !mediaAsset.isfav;
            // The new instance reuses the shared static connection, and the table check is skipped
            // after the first construction.
            VideoitemDatabase videoitemDatabase = new VideoitemDatabase();
            await videoitemDatabase.UpdateItemAsync(mediaAsset);
            getdata();
            isBusy = false;

        }

        async void getdata()
        {
            IsBusy = true;
            try
            {
                // Cleared before querying, so the list stays empty if the query throws and the
                // toast shows the message.
                Items.Clear();
                VideoitemDatabase videoitemDatabase = new VideoitemDatabase();
                // .Result waits for the query before the loop starts, so a query error surfaces
                // here and is caught below.
                foreach (var item in videoitemDatabase.GetItemsAsync(category).Result)
                {
                    // The icon name is derived from isfav on every load rather than taken from the
                    // stored row.
                    if (item.isfav)
                    {
                        item.isfavicon = "fav.png";
                    }
                    else
                    {
                        item.isfavicon = "unfav.png";
                    }

                    Items.Add(item);
                }

            }
            catch (Exception ex)
            {
                DependencyService.Get<HPIVideoService>().Showtost(ex.Message);
            }
            finally
            {
                // Runs on both success and failure, so the busy flag is cleared either way.
                IsBusy = false;
            }

        }
    }
}
