/*
 * Renders IconEntry on Android by extending the app's entry renderer with an image to the left of
 * the text. When a new element is attached, its Icon name is looked up as a drawable resource. The
 * bitmap is scaled to 1.5 times the element's ImageWidth and ImageHeight, rounded up, so a 20 by
 * 16 setting gives 30 by 24. The result becomes the left compound drawable, with 5 pixels of
 * padding.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Fenmerio.Controls;
using Fenmerio.Droid.Renderers;
using Fenmerio.Droid.Renderers.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Math = System.Math;
using ContextCompat = Android.Support.V4.Content.ContextCompat;

[assembly: ExportRenderer(typeof(IconEntry), typeof(IconEntryRenderer))]
namespace Fenmerio.Droid.Renderers.Controls
{
    public class IconEntryRenderer : CustomEntryRenderer
    {
        private IconEntry element;

        public IconEntryRenderer(Context context) : base(context)
        {
            
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Only a fresh attachment is handled: re-targeting away from an old element, or
            // detaching, skips the icon setup entirely.
            if (e.OldElement != null || e.NewElement == null)
            {
                return;
            }

            element = (IconEntry)Element;
            var control = Control;
            if (!string.IsNullOrEmpty(element.Icon))
            {
                control.SetCompoundDrawablesWithIntrinsicBounds(GetDrawable(element.Icon), null, null, null);
            }
            control.CompoundDrawablePadding = 5;
        }

        private BitmapDrawable GetDrawable(string imageEntryImage)
        {
            var resourceId = this.Resources.GetIdentifier(imageEntryImage, "drawable", Context.PackageName);
            var drawable = ContextCompat.GetDrawable(Context, resourceId);
            var bitmap = ((BitmapDrawable) drawable).Bitmap;

            return new BitmapDrawable(this.Resources, Bitmap.CreateScaledBitmap(bitmap, (int)Math.Ceiling(element.ImageWidth * 1.5), (int)Math.Ceiling(element.ImageHeight * 1.5), true));
        }
    }
}
