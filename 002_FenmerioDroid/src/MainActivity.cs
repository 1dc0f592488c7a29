/*
 * Launch activity that starts Xamarin.Forms, registers itself with CrossCurrentActivity, loads the
 * shared App and finally asks for location permissions against its window's root view. Forms.Init
 * must run before LoadApplication, and the permission request comes only after registration.
 * Rotation and screen-size changes don't recreate the activity, because they are listed in
 * ConfigurationChanges.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Fenmerio.Droid.Utils;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

namespace Fenmerio.Droid
{
    [Activity(Label = "Fenmerio", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            // PermissionManager reads this activity through CrossCurrentActivity.
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            LoadApplication(new App());

            PermissionManager.AskForLocationPermissions(Window.DecorView);
        }
    }
}
