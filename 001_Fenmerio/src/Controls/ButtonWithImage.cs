/*
 * Builds a tap target from a shadowless Frame whose content is a horizontal row: a white,
 * vertically centered label that expands to take the free width, and a 20×20 image held at the
 * right end. TitleText and ImageSource are bindable properties. The constructor binds the label's
 * Text and the image's Source to them with this control as the binding source, so later sets from
 * code, XAML or a binding on the control reach the inner views.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    /// <summary>
    /// Rounded bar with a title and an image at its right; taps come through its
    /// GestureRecognizers.
    /// </summary>
    public class ButtonWithImage : Frame
    {
        public static readonly BindableProperty TitleTextProperty =
            BindableProperty.Create(nameof(TitleText), typeof(string), typeof(ButtonWithImage), string.Empty);

        public string TitleText
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }

        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(ButtonWithImage), null);

        /// <summary>
        /// Lets XAML give the image as a plain string, which the converter turns into a file or URI
        /// image source.
        /// </summary>
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public ButtonWithImage()
        {
            HasShadow = false;
            Padding = new Thickness(20, 0);
            var title = new Label { TextColor = Color.White, VerticalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            title.SetBinding(Label.TextProperty, new Binding(nameof(TitleText), source: this));
            var image = new Image { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center, WidthRequest = 20, HeightRequest = 20 };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSource), source: this));
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { title, image } };
        }
    }
}
