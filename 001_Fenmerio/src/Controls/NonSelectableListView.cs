/*
 * Declares a ListView subclass whose only member is an empty constructor.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class NonSelectableListView : ListView
    {
        public NonSelectableListView()
        {
        }
    }
}
