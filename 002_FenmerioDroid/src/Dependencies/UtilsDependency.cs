/*
 * Registered with the Xamarin.Forms DependencyService, it reports the system display's height and
 * width in density-independent units by dividing each pixel count by the display density.
 */
using Fenmerio.Dependencies;
using Android.Content;
using Android.Util;
using Xamarin.Forms;

[assembly: Dependency(typeof(Fenmerio.Droid.Dependencies.UtilsDependency))]
namespace Fenmerio.Droid.Dependencies
{
    public class UtilsDependency : IUtilsDependency
    {
        public UtilsDependency()
        {
        }

        public double GetScreenHeight()
        {
            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            // For example, 1920 pixels at density 3.0 gives 640.
            return metrics.HeightPixels / metrics.Density;
        }

        public double GetScreenWidth()
        {
            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            return metrics.WidthPixels / metrics.Density;
        }
    }
}
