using Xamarin.Forms;
using HologramPro.ViewModels;

namespace HologramPro.Models
{
    /// <summary>
    /// Selectable group whose selection and colour changes are reported through BaseViewModel.
    /// </summary>
    public class Group : BaseViewModel
    {
        public string description { get; set; }
        public string image { get; set; }

        // To keep track of whether or not this group is selected
        private bool _selected;
        public bool selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }

        // To track the background color of the group
        private Color _backgroundColor;
        /// <summary>
        /// Stored as a Xamarin.Forms Color, unlike Item, which keeps colours as hex strings.
        /// </summary>
        public Color backgroundColor
        {
            get { return _backgroundColor; }
            set { SetProperty(ref _backgroundColor, value); }
        }
    }
}
