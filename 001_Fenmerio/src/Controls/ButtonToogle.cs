/*
 * A Button that flips an on/off state on each click and recolours itself: ToogleColor fill with
 * white text when on, white fill with ToogleColor text when off.
 */
using Fenmerio.Configuration;
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public partial class ButtonToogle : Button
    {
        private Color currentBackgroundColor;

        public ButtonToogle()
        {
            currentBackgroundColor = ToogleColor;

            // BorderColor is copied from ToogleColor once, here, while ToogleColor still holds its
            // TabBarColorGreen default.
            BorderColor = ToogleColor;

            Clicked += (sender, e) =>
            {
                IsToogle = !IsToogle;
            };
        }

        /// <summary>
        /// The default is looked up when the type is first used, so Application.Current and that
        /// resource must exist by then.
        /// </summary>
        public static readonly BindableProperty ToogleColorProperty =
            BindableProperty.Create("ToogleColor", typeof(Color), typeof(ButtonToogle), (Color)Application.Current.Resources["TabBarColorGreen"], BindingMode.TwoWay);

        public Color ToogleColor
        {
            get { return (Color)GetValue(ToogleColorProperty); }

            set
            {
                SetValue(ToogleColorProperty, value);
            }
        }

        private bool isToggle;
        public bool IsToogle
        {
            get { return isToggle; }
            // Every assignment, even of the same value, reapplies the colours, and the style is
            // not applied until IsToogle is first set.
            set
            {
                isToggle = value;
                ChangeToogleStyle();
            }
        }

        void ChangeToogleStyle()
        {
            if (IsToogle)
            {
                BackgroundColor = ToogleColor;
                TextColor = Color.White;
                return;
            }

            BackgroundColor = Color.White;
            TextColor = ToogleColor;
        }
    }
}
