/*
 * Extends Entry with three bindable properties. Icon is a drawable name that defaults to an empty
 * string, and ImageWidth and ImageHeight each default to 40. The class only stores these values
 * and raises their change notifications through SetValue; any drawing of the icon happens outside
 * it, where the values are read.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    /// <summary>
    /// Entry with a drawable name shown at its left by the platform renderer, sized by ImageWidth
    /// and ImageHeight.
    /// </summary>
    public class IconEntry : Entry
    {
        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconEntry), string.Empty);

        public string Icon
        {
            get { return (string)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly BindableProperty ImageWidthProperty =
            BindableProperty.Create(nameof(ImageWidth), typeof(int), typeof(IconEntry), 40);

        public int ImageWidth
        {
            get { return (int)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public static readonly BindableProperty ImageHeightProperty =
            BindableProperty.Create(nameof(ImageHeight), typeof(int), typeof(IconEntry), 40);

        public int ImageHeight
        {
            get { return (int)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }
    }
}
