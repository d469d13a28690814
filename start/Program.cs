// Does the host's part on the stand-in Android in stubs/: creates the app, starts it and opens
// the launcher, as a user's tap on the app icon does. What the device shows is printed; the app
// runs until standard input ends.
using System;
using Android.Runtime;
using HologramPro.Droid;

var app = new HPAppComponent(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
app.OnCreate();
app.StartActivity(typeof(SplashActivity));
while (Console.ReadLine() != null)
{
}
