/*
 * Declares an Entry subclass whose only member is an empty constructor.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class CustomEntry : Entry
    {
        public CustomEntry()
        {
        }

    }
}
