/*
 * Renders every ContentPage and switches the hosting MainActivity to fullscreen while the page is
 * attached to the window. On attach it adds the fullscreen flag, plus the translucent-navigation
 * and system-bar-background flags when the device shows a navigation bar. On detach it clears the
 * same flags after repeating the same navigation-bar test.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Fenmerio.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ContentPage), typeof(LoadingPageRenderer))]
namespace Fenmerio.Droid.Renderers
{
    public class LoadingPageRenderer : PageRenderer
    {
        private Context _context;

        public LoadingPageRenderer(Context context) : base(context)
        {
            _context = context;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // The renderer's context must be MainActivity; the cast throws for any other context.
            var mainActivity = (MainActivity)this._context;

            mainActivity.Window.AddFlags(WindowManagerFlags.Fullscreen);

            if (hasNavigationBottomThisDevice())
            {
                mainActivity.Window.AddFlags(WindowManagerFlags.TranslucentNavigation);
                mainActivity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            }


        }

        /// <summary>
        /// The navigation flags are cleared only if the navigation-bar check is true again at
        /// detach time.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            MainActivity mainActivity = (MainActivity)this.Context;

            mainActivity.Window.ClearFlags(WindowManagerFlags.Fullscreen);

            if (hasNavigationBottomThisDevice())
            {
                mainActivity.Window.ClearFlags(WindowManagerFlags.TranslucentNavigation);
                mainActivity.Window.ClearFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            }
        }

        /// <summary>
        /// Detects an on-screen navigation bar by comparing the real display size with the usable
        /// app area. For example, a real height of 1920 against a usable 1794 leaves 126 pixels, so
        /// the method returns true; equal sizes on both axes return false.
        /// </summary>
        private bool hasNavigationBottomThisDevice()
        {
            MainActivity mainActivity = (MainActivity)this._context;

            Display display = mainActivity.WindowManager.DefaultDisplay;

            DisplayMetrics realmetrics = new DisplayMetrics();

            display.GetRealMetrics(realmetrics);

            int realHeight = realmetrics.HeightPixels;

            int realWidth = realmetrics.WidthPixels;

            DisplayMetrics metrics = new DisplayMetrics();

            display.GetMetrics(metrics);

            int displayHeight = metrics.HeightPixels;

            int displayWidth = metrics.WidthPixels;

            return (realWidth - displayWidth > 0) || (realHeight - displayHeight > 0);
        }
    }
}
