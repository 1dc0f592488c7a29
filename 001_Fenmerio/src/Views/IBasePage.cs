/*
 * Page contract for showing an alert with an optional title and for navigating asynchronously to a
 * notification item.
 */
using Fenmerio.Models;
using System.Threading.Tasks;

namespace Fenmerio.Views
{
    public interface IBasePage
    {
        void ShowAlert(string message, string cancel, string title = null);

        Task NavigateToNew(Notification item);
    }
}
