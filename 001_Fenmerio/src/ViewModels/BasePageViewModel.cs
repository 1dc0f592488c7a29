/*
 * Shared base for page view models that adds the notification menu icon, an optional pinned
 * notification with its visibility and opacity, and a command that alternately asks
 * MessagingCenter subscribers to show or hide the notifications panel. Whether the panel is open
 * is tracked only by a private flag that the command flips.
 */
using Fenmerio.Configuration;
using Fenmerio.Models;
using Xamarin.Forms;

namespace Fenmerio.ViewModels
{
    public class BasePageViewModel : BaseViewModel
    {
        private FileImageSource iconMenuNotification;
        public FileImageSource IconMenuNotification { 
            get { 
                // Any unread notification gives the "_new" icon name, while a null list or
                // all-read list gives the plain one; the string converts implicitly to
                // FileImageSource.
                return Settings.Notifications == null || Settings.Notifications.TrueForAll(p => p.WasItRead) ? "icon_menu_notification" : "icon_menu_notification_new";
            
            }
        }

        private Notification fixedNotification;
        public Notification FixedNotification 
        { 
            get => fixedNotification; 
            set {
                SetProperty(ref fixedNotification, value);
                // Clearing the notification hides it and resets opacity to 0, but setting one
                // leaves opacity unchanged.
                IsVisibleNotification = (fixedNotification != null);
                if (!IsVisibleNotification)
                {
                    OpacityNotification = 0;
                }
            }
        }

        private bool isVisibleNotification;
        public bool IsVisibleNotification
        {
            get => isVisibleNotification;
            set { SetProperty(ref isVisibleNotification, value); }
        }

        private double opacityNotification;
        public double OpacityNotification
        {
            get => opacityNotification;
            set { SetProperty(ref opacityNotification, value); }
        }

        private bool IsShowingNotifications;
        public Command ShowNotifications { get; set; }

        public BasePageViewModel()
        {
            ShowNotifications = new Command(() =>
            {
                if (IsShowingNotifications) MessagingCenter.Send<BaseViewModel>(this, HIDE_NOTIFICATIONS);
                else
                {
                    MessagingCenter.Send<BaseViewModel>(this, SHOW_NOTIFICATIONS);
                }
                // The flag is flipped after sending, so the first run sends SHOW_NOTIFICATIONS and
                // the next sends HIDE_NOTIFICATIONS.
                IsShowingNotifications = !IsShowingNotifications;
            });
        }
    }
}
