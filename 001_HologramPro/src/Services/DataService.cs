/*
 * Supplies the fixed list of category tiles for the main video page. Each call to GetGroups builds
 * a new collection of eight hard-coded entries, so callers receive separate instances. No database
 * or network access is involved.
 */
using System.Collections.ObjectModel;
using HologramPro.Models;

namespace HologramPro.Services
{
    public class DataService
    {
        
        public static ObservableCollection<Item> GetGroups()
        {
            // A fresh collection per call; VideoMainViewModel calls this twice while it is being
            // constructed and keeps the second result.
            ObservableCollection<Item> mItems = new ObservableCollection<Item>();
            

            // Insertion order is display order. The description also serves as the category key,
            // which VideoMainViewModel lowercases before navigation, e.g. "Lifestyle" becomes
            // "lifestyle".
            mItems.Add(new Item
            {
                description = "Lifestyle",
                numberItems = 512,
                image = "lifesttyle.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#41a9fb",
                mcolor = "#946fe0"
            });

            mItems.Add(new Item
            {
                description = "Cooking",
                numberItems = 512,
                image = "cooking.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#41a9fb",
                mcolor = "#946fe0"
            });

            mItems.Add(new Item
            {
                description = "Sports",
                numberItems = 1815,
                image = "sports.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#946fe0",
                mcolor = "#41a9fb"
            });

            mItems.Add(new Item
            {
                description = "Animals",
                numberItems = 1815,
                image = "animals.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#946fe0",
                mcolor = "#41a9fb"
            });

            mItems.Add(new Item
            {
                description = "Touristic",
                numberItems = 1815,
                image = "touristic.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#946fe0",
                mcolor = "#41a9fb"
            });
            mItems.Add(new Item
            {
                description = "Beauty",
                numberItems = 1815,
                image = "beauty.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#41a9fb",
                mcolor = "#946fe0"
            });
            mItems.Add(new Item
            {
                description = "Fitness",
                numberItems = 1815,
                image = "fitness.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#946fe0",
                mcolor = "#41a9fb"
            });
            mItems.Add(new Item
            {
                description = "Health",
                numberItems = 1815,
                image = "health.png",
                backgroundColor = "#EAEDF6",
                textColor = "#000000",
                scolor = "#41a9fb",
                mcolor = "#946fe0"
            });
            
          

            

            // The result always holds exactly the eight entries added above.
            return mItems;
        }
       
    }
}
