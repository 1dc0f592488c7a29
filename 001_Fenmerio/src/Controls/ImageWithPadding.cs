/*
 * Extends Image with two bindable doubles, PaddingHeight and PaddingWidth, which are stored
 * through GetValue and SetValue and bind one-way by default.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class ImageWithPadding : Image
    {
        /// <summary>
        /// default(double) is 0, so an unset PaddingHeight reads as 0.0.
        /// </summary>
        public static readonly BindableProperty PaddingHeightProperty =
            BindableProperty.Create(
                nameof(PaddingHeight),
                typeof(double),
                typeof(ImageWithPadding),
                default(double),
                BindingMode.OneWay);

        public double PaddingHeight
        {
            get { return (double)GetValue(PaddingHeightProperty); }
            set { SetValue(PaddingHeightProperty, value); }
        }

        /// <summary>
        /// Registered like PaddingHeightProperty; nameof keeps the registered name equal to the
        /// property, which XAML binding needs to find it.
        /// </summary>
        public static readonly BindableProperty PaddingWidthProperty =
            BindableProperty.Create(
                nameof(PaddingWidth),
                typeof(double),
                typeof(ImageWithPadding),
                default(double),
                BindingMode.OneWay);

        public double PaddingWidth
        {
            get { return (double)GetValue(PaddingWidthProperty); }
            set { SetValue(PaddingWidthProperty, value); }
        }

        public ImageWithPadding()
        {
        }
    }
}
