/*
 * Startup activity that shows its splash theme only while launching, then immediately opens
 * MainActivity and finishes itself.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace NoticiasRD
{
    [Activity(Label = "Noticias.RD", MainLauncher = true, Icon = "@mipmap/ic_launcher", Theme = "@style/SplashTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            // Finishing removes the splash from the back stack, so pressing Back in MainActivity
            // won't return here.
            Finish();
        }
    }
}
