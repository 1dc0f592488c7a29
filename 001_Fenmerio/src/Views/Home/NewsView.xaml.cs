/*
 * Displays a news card whose text, image, mask and image placement are bindable properties, so a
 * parent page or template can fill it through bindings. Each property is registered in two-way
 * mode and read or written through a CLR wrapper that calls GetValue or SetValue. The News
 * property holds the item itself, and the click handler passes it to a new detail page pushed onto
 * the selected tab's navigation stack.
 */
using System;
using Fenmerio.Models;
using Xamarin.Forms;

namespace Fenmerio.Views.Home
{
    public partial class NewsView : ContentView
    {
        /// <summary>
        /// The text properties default to an empty string rather than null, so an unbound card
        /// reads back "" from Title, Intro, Date, Image and ImageMask.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(NewsView), "",
                BindingMode.TwoWay);

        public static readonly BindableProperty IntroProperty =
            BindableProperty.Create("Intro", typeof(string), typeof(NewsView), "",
                BindingMode.TwoWay);

        public static readonly BindableProperty DateProperty =
            BindableProperty.Create("Date", typeof(string), typeof(NewsView), "",
                BindingMode.TwoWay);

        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create("Image", typeof(string), typeof(NewsView), "",
                BindingMode.TwoWay);

        public static readonly BindableProperty ImageMaskProperty =
            BindableProperty.Create("ImageMask", typeof(string), typeof(NewsView), "",
                BindingMode.TwoWay);

        /// <summary>
        /// Reads back 0.0 until a value is set or bound.
        /// </summary>
        public static readonly BindableProperty HeightMaskProperty =
            BindableProperty.Create("HeightMask", typeof(double), typeof(NewsView), 0.0,
                BindingMode.TwoWay);

        /// <summary>
        /// In an AbsoluteLayout, bounds (0, 0, 1, 1) combined with the AbsoluteLayoutFlags.All
        /// default are proportional: the image starts at the top-left corner and spans the full
        /// width and height.
        /// </summary>
        public static readonly BindableProperty ImageLayoutBoundsProperty =
            BindableProperty.Create("ImageLayoutBounds", typeof(Rectangle), typeof(NewsView), new Rectangle(0.0, 0.0, 1.0, 1.0),
                BindingMode.TwoWay);

        public static readonly BindableProperty ImageLayoutFlagsProperty =
            BindableProperty.Create("ImageLayoutFlags", typeof(AbsoluteLayoutFlags), typeof(NewsView), AbsoluteLayoutFlags.All,
                BindingMode.TwoWay);

        /// <summary>
        /// Defaults to null. Handle_Clicked passes whatever is stored here to NewsPage, so clicking
        /// a card with no News bound passes null.
        /// </summary>
        public static readonly BindableProperty NewsProperty =
            BindableProperty.Create("News", typeof(News), typeof(NewsView), null, BindingMode.TwoWay);

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public string Intro
        {
            get
            {
                return (string)GetValue(IntroProperty);
            }
            set
            {
                SetValue(IntroProperty, value);
            }
        }

        public string Date
        {
            get
            {
                return (string)GetValue(DateProperty);
            }
            set
            {
                SetValue(DateProperty, value);
            }
        }

        public string Image
        {
            get
            {
                return (string)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        public string ImageMask
        {
            get
            {
                return (string)GetValue(ImageMaskProperty);
            }
            set
            {
                SetValue(ImageMaskProperty, value);
            }
        }

        public double HeightMask
        {
            get
            {
                return (double)GetValue(HeightMaskProperty);
            }
            set
            {
                SetValue(HeightMaskProperty, value);
            }
        }

        public Rectangle ImageLayoutBounds
        {
            get
            {
                return (Rectangle)GetValue(ImageLayoutBoundsProperty);
            }
            set
            {
                SetValue(ImageLayoutBoundsProperty, value);
            }
        }

        public AbsoluteLayoutFlags ImageLayoutFlags
        {
            get
            {
                return (AbsoluteLayoutFlags)GetValue(ImageLayoutFlagsProperty);
            }
            set
            {
                SetValue(ImageLayoutFlagsProperty, value);
            }
        }

        public News News
        {
            get
            {
                return (News)GetValue(NewsProperty);
            }
            set
            {
                SetValue(NewsProperty, value);
            }
        }

        /// <summary>
        /// InitializeComponent loads the companion XAML, so the child elements it declares exist
        /// only after this call.
        /// </summary>
        public NewsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens a NewsPage for this card's News item on the navigation stack of the tab that is
        /// currently selected.
        /// </summary>
        private void Handle_Clicked(object sender, EventArgs e)
        {
            // Both casts use 'as'. If the main page is not a TabbedPage, or the selected tab is
            // not a NavigationPage, the variable becomes null and the next member access throws a
            // NullReferenceException.
            var tabs = Xamarin.Forms.Application.Current.MainPage as TabbedPage;
            var page = tabs.CurrentPage as NavigationPage;
            // A new NewsPage is built on every click, so repeated clicks push separate pages onto
            // the stack.
            page.PushAsync(new NewsPage(News));
        }
    }
}
