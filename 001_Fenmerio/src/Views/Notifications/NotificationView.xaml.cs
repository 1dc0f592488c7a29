/*
 * Slide-in notification panel bound to a NotificationViewModel. Show moves it left by the view
 * model's Width from its TranslateX origin while fading in, and Hide slides it back while fading
 * out. Tapping a non-permanent notification runs the toolbar item's command, navigates through the
 * page, and marks an unread item read before refreshing the settings, the toolbar icon and the
 * list.
 */
using System.Threading.Tasks;
using Fenmerio.ViewModels.Notifications;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Notifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationView : ContentView, INotificationView
    {
        public NotificationViewModel viewModel;
        private IBasePage basePage;
        
        public NotificationView(IBasePage page, NotificationViewModel viewModel)
        {
            InitializeComponent();
            basePage = page;
            this.viewModel = viewModel;
            BindingContext = viewModel;
        }

        public NotificationView(IBasePage page)
        {
            InitializeComponent();
            basePage = page;
            viewModel = new NotificationViewModel();
            BindingContext = viewModel;
        }

        public async Task Show()
        {
            // Example: with TranslateX 400 and Width 400 the view slides to x 0 over 500 ms and
            // fades in over 400 ms.
            var originX = viewModel.TranslateX;
            var screenWidth = viewModel.Width;
            await Task.WhenAll(
                 this.TranslateTo(originX-screenWidth, 0, 500, Easing.CubicInOut),
                this.FadeTo(1, 400));
        }

        public async Task Hide()
        {
            await Task.WhenAll(
                this.TranslateTo(viewModel.TranslateX, 0, 500, Easing.CubicInOut),
                this.FadeTo(0, 400));

            // Restores opacity once the view is back at its origin, so it is opaque for the next
            // Show.
            this.Opacity = 1;
        }

        async void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
                Models.Notification item = (Models.Notification)e.SelectedItem;
                // Clearing the selection lets the same row be tapped again. This raises the event
                // once more with a null item, which the check below ignores.
                listNotifications.SelectedItem = null;

                if (item != null && !item.Permanent)
                {
                    MainPage.notificationToolBarItem.Command.Execute(null);
                    await basePage.NavigateToNew(item);
                    if (item.WasItRead == false)
                    {
                        item.MarkAsReadIt();
                        RefreshNotificationsList();
                    }
                }
            
        }
        public void RefreshNotificationsList()
        {
            Configuration.Settings.Notifications = viewModel.Notifications;
            MainPage.notificationToolBarItem.Icon = viewModel.IconMenuNotification;
            // Nulling ItemsSource first makes the list rebuild even though the same collection is
            // reassigned.
            listNotifications.ItemsSource = null;
            listNotifications.ItemsSource = viewModel.Notifications;
        }
    }
}
