// Stand-in for the Android support libraries (appcompat, design, v4; not served here) and Android.Media.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Every id yields a blank 24×24 bitmap here; Android loads that resource's drawable and
        /// throws for an unknown id.
        /// </summary>
        public static Drawable GetDrawable(Context context, int id) => new BitmapDrawable(context.Resources, new Bitmap(24, 24));
    }
}

namespace Android.Support.Design.Widget
{
    // The snackbar on screen is Current until its action is performed or it is dismissed.
    public class Snackbar
    {
        public const int LengthIndefinite = -2;
        Action<View> action;

        Snackbar(View view, string text)
        {
            View = view;
            Text = text;
        }

        public static Snackbar Current { get; private set; }
        public View View { get; }
        public string Text { get; }
        public string ActionText { get; private set; }

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text);

        public Snackbar SetAction(string text, Action<View> listener)
        {
            ActionText = text;
            action = listener;
            return this;
        }

        /// <summary>
        /// Only makes this snackbar Current; nothing is displayed and it never times out.
        /// </summary>
        public void Show() => Current = this;

        public void Dismiss()
        {
            if (Current == this)
            {
                Current = null;
            }
        }

        public void PerformAction()
        {
            Dismiss();
            action?.Invoke(View);
        }
    }
}

namespace Android.Media
{
    public static class RingtoneManager
    {
    }
}
