/*
 * Static string key-value helpers over the private "MyApp" shared preferences file, which the app
 * uses for tokens, deep links, menu category and content url. A missing key reads as "". Saving ""
 * is a no-op, so an empty value never replaces a stored one.
 */
using Android.App;
using Android.Content;
using Android.Preferences;

namespace HologramPro.Droid
{
    public class HPPrefrence
    {
        public static string GetHPvideoLink(string key)
        {
            ISharedPreferences prefs = Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
            string restoredText = prefs.GetString(key, null);
            if (restoredText == null)
                return "";
            else
                return restoredText;
        }
        public static void SaveHPvideoLink(string key, string val)
        {
            if (val != "")
            {
                // Delete commits on its own, so the key is briefly absent before the new value is
                // committed below.
                DeleteHPvideoLink(key);

                ISharedPreferences prefs = Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
                ISharedPreferencesEditor editor = prefs.Edit();
                editor.PutString(key, val);
                // Commit writes synchronously on the calling thread.
                editor.Commit();
            }
        }
        public static void DeleteHPvideoLink(string key)
        {
            ISharedPreferences prefs = Application.Context.GetSharedPreferences("MyApp", FileCreationMode.Private);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.Remove(key);
            editor.Commit();
        }
    }
}
