/*
 * Checks and requests the fine location permission on the current activity, which must be a
 * MainActivity or the cast throws. Asking does nothing when the permission is already granted.
 * Otherwise the request goes straight to the system, or through a snackbar when Android says a
 * rationale is due. The user's answer comes back through the activity's permission-result
 * callback, carrying request code 0.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Plugin.CurrentActivity;
using System;

namespace Fenmerio.Droid.Utils
{
    public class PermissionManager
    {
        /// <summary>
        /// Request code sent with every request made here and returned with the result.
        /// </summary>
        static readonly int REQUEST_ACCESS_FINE_LOCATION = 0;
        /// <summary>
        /// The view is used only as the anchor for the rationale snackbar.
        /// </summary>
        public static void AskForLocationPermissions(View view)
        {
            var activity = (MainActivity)CrossCurrentActivity.Current.Activity;
            if (activity.CheckSelfPermission(Manifest.Permission.AccessFineLocation) != Permission.Granted)
            {
                RequestAccesFineLocationPermission(view);
            }
            else
            {
                Console.WriteLine("ACCESS FINE LOCATION permission has already been granted.");
            }
        }

        /// <summary>
        /// Only reads the current state and never prompts the user.
        /// </summary>
        public static Boolean HasLocationPermission()
        {
            var activity = (MainActivity)CrossCurrentActivity.Current.Activity;
            return activity.CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted;
        }
        static void RequestAccesFineLocationPermission(View view)
        {
            MainActivity mainActivity = (MainActivity)CrossCurrentActivity.Current.Activity;

            // After a refusal Android asks for a rationale: the snackbar explains and requests on
            // "Aceptar". Otherwise (e.g. a fresh install) the request is made at once.
            if (mainActivity.ShouldShowRequestPermissionRationale(Manifest.Permission.AccessFineLocation))
            {
                Console.WriteLine("Displaying accessfinelocation permission rationale to provide additional context.");

                // The indefinite snackbar stays until it is dismissed or its action is tapped. The
                // request is sent only on the tap, so dismissing the snackbar sends nothing.
                Snackbar.Make(view, "¿Permitir a la aplicación acceder a su ubicación?",
                        Snackbar.LengthIndefinite).SetAction("Aceptar",
                                new Action<View>(delegate (View obj)
                                {
                                    mainActivity.RequestPermissions(new String[] { Manifest.Permission.AccessFineLocation }, REQUEST_ACCESS_FINE_LOCATION);
                                })).Show();

            }
            else
            {
                mainActivity.RequestPermissions(new String[] { Manifest.Permission.AccessFineLocation }, REQUEST_ACCESS_FINE_LOCATION);
            }
        }
    }
}
