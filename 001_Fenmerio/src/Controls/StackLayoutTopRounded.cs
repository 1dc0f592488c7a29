/*
 * Declares a StackLayout subclass whose only member is an empty constructor.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class StackLayoutTopRounded : StackLayout
    {
        public StackLayoutTopRounded()
        {
        }
    }
}
