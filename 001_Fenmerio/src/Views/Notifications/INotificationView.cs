/*
 * Contract that lets a view be told to refresh its notifications list.
 */
using Fenmerio.Models;

namespace Fenmerio.Views.Notifications
{
    public interface INotificationView
    {
        void RefreshNotificationsList();
    }
}
