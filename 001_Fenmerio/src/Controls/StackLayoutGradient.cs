using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class StackLayoutGradient : StackLayout
    {
        /// <summary>
        /// Adds nothing to StackLayout; it exists only as its own distinct type.
        /// </summary>
        public StackLayoutGradient()
        {
        }
    }
}
