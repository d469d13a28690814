/*
 * Declares the navigation and toast actions that view models resolve through the
 * DependencyService.
 */
namespace HologramPro
{
    public interface HPIVideoService
    {
        void Homepage();
        void VideoMainPage();
        void Videolistpage(string des);
        void Videopage(string url);
        void connectionpage();
        void Toastmsg();
        void Showtost(string msg);
    }
}
