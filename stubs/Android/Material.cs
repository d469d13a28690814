// Stand-in for Google's Material components: the views the app names.
using Android.Views;

namespace Google.Android.Material.Navigation
{
    public class NavigationView : ViewGroup
    {
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : View
    {
    }
}
