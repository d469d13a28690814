/*
 * Android implementation of the HPIVideoService Forms dependency, registered through the assembly
 * attribute. Each method forwards to HPVideoActivity.instance as captured when this object was
 * constructed, so that activity must exist first. Videopage may first show a rewarded ad over
 * MainActivity.
 */
using System;
using Android.App;
using Com.Unity3d.Ads;

[assembly: Xamarin.Forms.Dependency(typeof(HologramPro.Droid.HPVideoServices))]


namespace HologramPro.Droid
{
    public class HPVideoServices : HPIVideoService
    {
        /// <summary>
        /// Read once at construction; later HPVideoActivity instances are not picked up by this
        /// field.
        /// </summary>
        HPVideoActivity videoActivity = HPVideoActivity.instance;
        public HPVideoServices()
        {
        }
        public void Homepage()
        {
             videoActivity.homepage();


        }
        public void VideoMainPage()
        {
            videoActivity.videomainpage();
        }
        public void Videolistpage(string des)
        {
            videoActivity.videolist(des);
        }
        public void Videopage(string url)
        {
            MainActivity main = MainActivity.instance;
            //Starts Unity ads
            if (main.schemaurl == "" && UnityAds.InvokeIsReady("rewardedVideo"))
            {
                try
                {
                    UnityAds.Show(main, "rewardedVideo");
                }
                catch (System.Exception) { }
            }
            videoActivity.View(url);

        }
        public void Toastmsg()
        {
            // Shows a toast with empty text.
            videoActivity.Showtost("");
        }
        public void connectionpage()
        {
        }
        public void Showtost(string msg)
        {
            videoActivity.Showtost(msg);
        }
    }
}
