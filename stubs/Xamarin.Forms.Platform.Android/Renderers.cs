// Stand-in for Xamarin.Forms.Platform.Android's renderers (not served here): a renderer is an Android view group holding its element and native control.
using System;
using Xamarin.Forms.Internals;
using AButton = Android.Widget.Button;
using AContext = Android.Content.Context;
using AEditText = Android.Widget.EditText;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using AWebView = Android.Webkit.WebView;
using Bitmap = Android.Graphics.Bitmap;
using ClientError = Android.Webkit.ClientError;
using WebViewClient = Android.Webkit.WebViewClient;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public class Resource
    {
        public class Attribute
        {
            public static int actionBarSize;
        }
    }

    public static class Platform
    {
        // The renderer registered for the element's type or its nearest registered base type, or null.
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, AContext context)
        {
            var type = Registrar.Registered.GetHandlerType(element.GetType());
            // Xamarin.Forms falls back to a DefaultRenderer here instead of returning null.
            if (type == null)
            {
                return null;
            }
            var renderer = (IVisualElementRenderer)Activator.CreateInstance(type, context);
            renderer.SetElement(element);
            return renderer;
        }
    }

    public class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(AContext context) : base(context)
        {
        }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        AView IVisualElementRenderer.View => this;

        public virtual void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(AContext context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control) => Control = control;
        protected virtual TNativeView CreateNativeControl() => null;

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                SetNativeControl(CreateNativeControl());
            }
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer(AContext context) : base(context)
        {
        }

        protected override AButton CreateNativeControl() => new AButton(Context);
    }

    public class EntryRenderer : ViewRenderer<Entry, AEditText>
    {
        public EntryRenderer(AContext context) : base(context)
        {
        }

        protected override AEditText CreateNativeControl() => new AEditText(Context);
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(AContext context) : base(context)
        {
        }
    }

    // The element's own source is not loaded: what the web view shows is what is passed to Control.LoadUrl.
    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        public WebViewRenderer(AContext context) : base(context)
        {
        }

        protected override AWebView CreateNativeControl()
        {
            var webView = new AWebView(Context);
            webView.SetWebViewClient(new FormsWebViewClient(this));
            return webView;
        }

        sealed class FormsWebViewClient : WebViewClient
        {
            readonly WebViewRenderer renderer;
            WebNavigationResult result;

            public FormsWebViewClient(WebViewRenderer renderer)
            {
                this.renderer = renderer;
            }

            IWebViewController Controller => renderer.Element;

            public override void OnPageStarted(AWebView view, string url, Bitmap favicon)
            {
                var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
                Controller?.SendNavigating(args);
                // A cancelled navigation is only recorded as Cancel; the page keeps loading in
                // this stub, where Xamarin.Forms stops the web view.
                result = args.Cancel ? WebNavigationResult.Cancel : WebNavigationResult.Success;
            }

            public override void OnReceivedError(AWebView view, ClientError errorCode, string description, string failingUrl)
            {
                result = WebNavigationResult.Failure;
            }

            public override void OnPageFinished(AWebView view, string url)
            {
                Controller?.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, result));
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(AContext context) : base(context)
        {
        }
    }
}
