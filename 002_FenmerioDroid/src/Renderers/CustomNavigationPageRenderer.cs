/*
 * Replaces the AppCompat renderer for every NavigationPage and keeps its behaviour. The
 * constructor only stores the context; the toolbar and title fields start unset and titleX starts
 * at zero.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Widget;
using Fenmerio.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(NavigationPage), typeof(CustomNavigationPageRenderer))]
namespace Fenmerio.Droid.Renderers
{
    public class CustomNavigationPageRenderer : NavigationPageRenderer
    {
        private Context _context;

        public Android.Support.V7.Widget.Toolbar toolbar;
        private float titleX = 0;
        public TextView title;

        public CustomNavigationPageRenderer(Context context) : base(context)
        {
            _context = context;
        }
    }
}
