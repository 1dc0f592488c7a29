/*
 * Extends StackLayout with two bindable colors, StartColor and EndColor, each defaulting to
 * Color.Default; no binding mode is passed, so the Create overload's one-way default applies.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class StackLayoutGradient : StackLayout
    {
        /// <summary>
        /// Color.Default is a sentinel rather than a real color, so an unset StartColor can be told
        /// apart from any chosen color.
        /// </summary>
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(StackLayoutGradient), Color.Default);

        public Color StartColor
        {
            get { return (Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(StackLayoutGradient), Color.Default);

        public Color EndColor
        {
            get { return (Color)GetValue(EndColorProperty); }
            set { SetValue(EndColorProperty, value); }
        }

        public StackLayoutGradient()
        {
        }
    }
}
