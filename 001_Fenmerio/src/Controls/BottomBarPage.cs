/*
 * A TabbedPage carrying two bar settings, a fixed-mode flag and a theme, and letting outside code
 * trigger its page-changed handling.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class BottomBarPage : TabbedPage
    {
        public bool FixedMode { get; set; }
        public BarThemeTypes BarTheme { get; set; }

        public void RaiseCurrentPageChanged()
        {
            OnCurrentPageChanged();
        }

        public enum BarThemeTypes
        {
            Light,
            DarkWithAlpha,
            DarkWithoutAlpha
        }
    }
}
