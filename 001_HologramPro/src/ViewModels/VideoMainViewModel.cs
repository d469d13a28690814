/*
 * Backs the main video page. It exposes the fixed category tiles from DataService as Groups. When
 * a tile is tapped and the device is online, it asks the platform service to open the list page
 * for that category. Constructing it also constructs a VideoitemDatabase, which blocks until the
 * VideoDetails table exists.
 */
using HologramPro.Models;
using HologramPro.Services;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace HologramPro.ViewModels
{
    public class VideoMainViewModel
    {
        private ICommand _searchCommand;
        private string _conn;
        public event PropertyChangedEventHandler PropertyChanged;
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
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public ObservableCollection<Item> Groups { get; set; }
        public Command LoadItemsCommand { get; set; }
        public IDataStore<VideoDetails> DataStore => DependencyService.Get<IDataStore<VideoDetails>>();
        /// <summary>
        /// This field initializer runs before the constructor body, so the table is ready before
        /// Groups is built.
        /// </summary>
        private VideoitemDatabase database = new VideoitemDatabase();
        public Command SelectGroupCommand { get; }

        public ICommand NavigatetoListCommand { get; set; }
        public ICommand Tapimgselect { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged,
        /// unlike SetProperty.
        /// </summary>
        public string Conn
        {
            get { return _conn; }
            set
            {
                _conn = value;
                OnPropertyChanged("Conn");
            }
        }
        public  VideoMainViewModel()
        {
          
           
            // Groups is filled here and again by GetGroups below, and the second collection
            // replaces this one.
            Groups = new ObservableCollection<Item>(DataService.GetGroups());
          
            NavigatetoListCommand = new Command<Item>(OnImageTap);
            GetGroups();
        }

        private async void OnImageTap(Item mediaAsset)
        {
            if (CrossConnectivity.Current.IsConnected)
            {

                isBusy = true;
                // The tile description is lowercased before navigation, e.g. "Lifestyle" becomes
                // "lifestyle".
                DependencyService.Get<HPIVideoService>().Videolistpage( mediaAsset.description.ToLower());
                
                isBusy = false;


            }
            else
            {
                // An offline tap only shows this toast; no navigation happens.
                DependencyService.Get<HPIVideoService>().Showtost("Internet not available, Cross check your internet connectivity and try again");
            }
        }
       
        private void GetGroups()
        {
            // Replaces the collection instance rather than changing its contents.
            Groups = new ObservableCollection<Item>(DataService.GetGroups());
        }

        
    }
}
