/*
 * Hosts a WebView that loads the string passed to the constructor; the string is kept in content
 * and assigned as the WebView's source.
 */
using HologramPro.Models;
using HologramPro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HologramPro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewPage : ContentPage
    {
        public string content;
        public ViewPage (string content)
		{
		
			InitializeComponent ();

            this.content = content;
            webView.Source = content;
               
		}

       
    }
}
