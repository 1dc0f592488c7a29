// Stand-in for Mono.Android's view, widget, web view, graphics, text and logging types (no Android SDK here).
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }

    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            // Writes to standard error and returns 0, where Android's Log returns the number of
            // bytes written.
            Console.Error.WriteLine($"D/{tag}: {msg}");
            return 0;
        }
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public Resources Resources => Context?.Resources ?? Resources.System;
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int BackgroundResourceId { get; private set; }
        public bool IsAttachedToWindow { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetBackgroundResource(int resid)
        {
            BackgroundResourceId = resid;
        }

        /// <summary>
        /// Keeps only width and height and drops the position. OnSizeChanged fires when either
        /// changes: for example, Layout(0, 0, 100, 50) on a new view gives 100×50, with old size
        /// 0×0.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            int oldw = Width, oldh = Height;
            Width = r - l;
            Height = b - t;
            if (Width != oldw || Height != oldh)
            {
                OnSizeChanged(Width, Height, oldw, oldh);
            }
        }

        public void DispatchAttachedToWindow()
        {
            IsAttachedToWindow = true;
            OnAttachedToWindow();
        }

        public void DispatchDetachedFromWindow()
        {
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        /// <summary>
        /// Draws nothing here and always returns true.
        /// </summary>
        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime) => true;
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public virtual void OnNestedPreScroll(View target, int dx, int dy, int[] consumed)
        {
        }

        public virtual bool OnStartNestedScroll(View child, View target, [GeneratedEnum] ScrollAxis nestedScrollAxes) => false;
    }

    public sealed class MotionEvent
    {
    }

    [Flags]
    public enum ScrollAxis
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2
    }

    [Flags]
    public enum GravityFlags
    {
        CenterVertical = 16
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = int.MinValue
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 1024,
        TranslucentNavigation = 134217728,
        DrawsSystemBarBackgrounds = int.MinValue
    }

    public class Window
    {
        internal Window(Context context)
        {
            // The decor view here is an empty ViewGroup, without the content and system bar views
            // that Android puts in it.
            DecorView = new ViewGroup(context);
        }

        public View DecorView { get; }
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    sealed class DisplayWindowManager : IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    // One screen without a navigation bar: the real and the usable metrics are the system ones.
    public class Display
    {
        internal Display()
        {
        }

        public void GetRealMetrics(DisplayMetrics outMetrics) => GetMetrics(outMetrics);

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var metrics = Resources.System.DisplayMetrics;
            outMetrics.WidthPixels = metrics.WidthPixels;
            outMetrics.HeightPixels = metrics.HeightPixels;
            outMetrics.Density = metrics.Density;
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        TextFlagCapSentences = 16384
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        readonly Drawable[] compoundDrawables = new Drawable[4];

        public TextView(Context context) : base(context)
        {
        }

        public GravityFlags Gravity { get; set; }
        public InputTypes InputType { get; set; }
        public int CompoundDrawablePadding { get; set; }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            compoundDrawables[0] = left;
            compoundDrawables[1] = top;
            compoundDrawables[2] = right;
            compoundDrawables[3] = bottom;
        }

        public Drawable[] GetCompoundDrawables() => (Drawable[])compoundDrawables.Clone();
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }
}

namespace Android.Webkit
{
    public class WebView : View
    {
        WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        // Only local pages can be loaded here: an asset or file that is missing fails, as on a phone.
        public void LoadUrl(string url)
        {
            Url = url;
            client?.OnPageStarted(this, url, null);
            var path = LocalPath(url);
            if (path != null && !System.IO.File.Exists(path))
            {
                client?.OnReceivedError(this, ClientError.FileNotFound, "net::ERR_FILE_NOT_FOUND", url);
            }
            client?.OnPageFinished(this, url);
        }

        static string LocalPath(string url)
        {
            const string asset = "file:///android_asset/", file = "file://";
            var path = url.Split('?')[0];
            if (path.StartsWith(asset, StringComparison.Ordinal))
            {
                return System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", Uri.UnescapeDataString(path.Substring(asset.Length)));
            }
            return path.StartsWith(file, StringComparison.Ordinal) ? Uri.UnescapeDataString(path.Substring(file.Length)) : null;
        }
    }

    public class WebSettings
    {
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public enum ClientError
    {
        FileNotFound = -14
    }

    public class WebViewClient
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}

namespace Android.Graphics
{
    public class Canvas
    {
        int saves;

        public int Save() => ++saves;
        /// <summary>
        /// Clips nothing and always reports a non-empty clip.
        /// </summary>
        public bool ClipPath(Path path) => true;
        /// <summary>
        /// An unmatched Restore only lets the count go negative; Android throws when there are more
        /// restores than saves.
        /// </summary>
        public void Restore() => saves--;
    }

    public class Path : IDisposable
    {
        public enum Direction
        {
            Cw,
            Ccw
        }

        public void AddRoundRect(RectF rect, float[] radii, Direction dir)
        {
        }

        public void Dispose()
        {
        }
    }

    public class RectF
    {
        public float Left, Top, Right, Bottom;

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class Bitmap
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>
        /// Returns a blank bitmap of the requested size; the source's pixels are not used.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape
    {
    }
}
