using System;
using Android.App;
using Com.Unity3d.Ads;

[assembly: Xamarin.Forms.Dependency(typeof(HologramPro.Droid.HPVideoServices))]


namespace HologramPro.Droid
{
    public class HPVideoServices : HPIVideoService
    {
        HPVideoActivity game = HPVideoActivity.instance;
        public HPVideoServices()
        {
        }
        public void Homepage()
        {
             game.homepage();


        }
        public void VideoMainPage()
        {
            game.gamemainpage();
        }
        public void Videolistpage(string des)
        {
            game.gamelist(des);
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
            game.View(url);

        }
        public void Toastmsg()
        {
            game.Showtost("");
        }
        public void connectionpage()
        {
        }
        public void Showtost(string msg)
        {
            game.Showtost(msg);
        }
    }
}
