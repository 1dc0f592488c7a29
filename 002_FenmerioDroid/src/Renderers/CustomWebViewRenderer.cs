/*
 * Renders every WebView as a PDF viewer. It downloads the document at the view's URL into the
 * app's external Downloads folder as pred.pdf, then shows that local file in the bundled pdf.js
 * viewer. OnElementChanged starts the asynchronous download. The WebClient completion handler,
 * subscribed once in the constructor, then points the native WebView at viewer.html with the file
 * path in the query. The first size change fixes the element's height at 480.
 */
using System;
using System.Net;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Fenmerio.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Path = System.IO.Path;
using File = System.IO.File;

[assembly: ExportRenderer(typeof(WebView), typeof(CustomWebViewRenderer))]
namespace Fenmerio.Droid.Renderers
{
    public class CustomWebViewRenderer : WebViewRenderer
    {
        private Context _context;
		bool changeSize;
        const string fileName = "pred.pdf";

        WebClient webClient = new WebClient();

		public CustomWebViewRenderer(Context context) : base(context)
        {
            _context = context;
            webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                Control.Settings.AllowFileAccessFromFileURLs = true;
                Control.Settings.AllowUniversalAccessFromFileURLs = false;

                // The source is cast to UrlWebViewSource, so only URL sources fit this path. Every
                // element downloads to the same pred.pdf, overwriting the previous file.
                webClient.DownloadFileAsync(new System.Uri(((UrlWebViewSource)Element.Source).Url), Path.Combine(_context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads).AbsolutePath, fileName));
            }
        }

        private void WebClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Loads the viewer without inspecting the completion arguments, so it runs the same
            // way after a failed or cancelled download.
            Control.LoadUrl($"file:///android_asset/pdfjs/web/viewer.html?file={Path.Combine(_context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads).AbsolutePath, fileName)}");
        }

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			return base.OnInterceptTouchEvent(ev);
		}

        //on view size changed.
		protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            // Only the first size change is handled: it sets both height requests to 480 and
            // passes the change to the base. Later calls skip the base method entirely.
            if (!this.changeSize)
            {
                this.Element.HeightRequest = 480;
                this.Element.MinimumHeightRequest = 480;
                this.changeSize = true;

                base.OnSizeChanged(w, h, oldw, oldh);
            }
        }

        //scrolling before scroll begin
		public override void OnNestedPreScroll(Android.Views.View target, int dx, int dy, int[] consumed)
		{
            
			base.OnNestedPreScroll(target, dx, dy, consumed);
		}

        //when a scroll condition is recognized.
		public override bool OnStartNestedScroll(Android.Views.View child, Android.Views.View target, [GeneratedEnum] Android.Views.ScrollAxis nestedScrollAxes)
		{
            
			return base.OnStartNestedScroll(child, target, nestedScrollAxes);
		}
    }
}
