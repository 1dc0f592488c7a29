// Stand-in for the BottomBar.XamarinForms package (not served here): the tab and badge colours as attached properties.
using Xamarin.Forms;

namespace BottomBar.XamarinForms
{
    public static class BottomBarPageExtensions
    {
        public static readonly BindableProperty TabColorProperty =
            BindableProperty.CreateAttached("TabColor", typeof(Color), typeof(BottomBarPageExtensions), Color.Default);

        public static readonly BindableProperty BadgeColorProperty =
            BindableProperty.CreateAttached("BadgeColor", typeof(Color), typeof(BottomBarPageExtensions), Color.Default);

        public static void SetTabColor(this Page page, Color color) => page.SetValue(TabColorProperty, color);

        public static Color GetTabColor(this Page page) => (Color)page.GetValue(TabColorProperty);

        public static void SetBadgeColor(this Page page, Color color) => page.SetValue(BadgeColorProperty, color);

        public static Color GetBadgeColor(this Page page) => (Color)page.GetValue(BadgeColorProperty);
    }
}
