/*
 * Plain data class for one category tile; its colours are kept as hex strings such as "#EAEDF6"
 * and are not parsed here.
 */
using Xamarin.Forms;

namespace HologramPro.Models
{
    public class Item
    {
        public string description { get; set; }
        public int numberItems { get;  set; }
        public string image { get;  set; }


        public string backgroundColor { get; set; }
        public string textColor { get; set; }
        public string scolor { get; set; }
        public string mcolor { get; set; }
        public string ecolor { get; set; }
    }
}
