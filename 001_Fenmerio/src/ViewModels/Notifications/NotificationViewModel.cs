/*
 * Backs the slide-in notification panel. It sizes the panel from the screen metrics and first
 * shows the notifications kept in Settings. It can refresh them from NotificationService, carrying
 * read marks over from the stored copy. It also listens on MessagingCenter for pushed
 * notifications and news. Pushed notifications are parsed from JSON and placed by
 * InsertRemoteNotification, which keeps a permanent one pinned at the top and trims the list to
 * LimitNotificationsToGet; permanent ones are also forwarded to be shown as fixed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugin.Settings;
using Fenmerio.Commons;
using Fenmerio.Configuration;
using Fenmerio.Dependencies;
using Fenmerio.Models;
using Fenmerio.Services;
using Xamarin.Forms;

namespace Fenmerio.ViewModels.Notifications
{
    public class NotificationViewModel : BasePageViewModel
    {
        private double translateX;
		private double width;
		private double heigth;
		private NotificationService notificationService;
        public Fenmerio.Views.Notifications.INotificationView notificationView;

        /// <summary>
        /// Fraction of the screen width the panel takes, set to 0.9 at start-up.
        /// </summary>
        public double PercentWidth { get; private set; }

        private List<Notification> notifications;
        public List<Notification> Notifications
        {
            get => notifications;
            set
            {
                SetProperty(ref notifications, value);
                // The bell reads the stored list, so it is redrawn whenever the shown list changes.
                OnPropertyChanged(nameof(IconMenuNotification));
            }
        }

		public double TranslateX
		{
			get => translateX;
			set => SetProperty( ref translateX, value );
		}

		public double Width
		{
			get => width;
			set => SetProperty( ref width, value );
		}

		public double Heigth
		{
			get => heigth;
			set => SetProperty( ref heigth, value );
		}

		/// <summary>
		/// Hides the base class property with one backed by the inherited backgroundColor field;
		/// start-up sets it to gray.
		/// </summary>
		public new Color BackgroundColor
		{
			get => backgroundColor;
			set => SetProperty( ref backgroundColor, value );
		}

        private IUtilsDependency utilsDependency = DependencyService.Get<IUtilsDependency>();

		public NotificationViewModel ( Fenmerio.Views.Notifications.INotificationView view )
		{
            notificationView = view;
            InitViewModel();
		}

		public NotificationViewModel()
        {
            InitViewModel();
        }

        void InitViewModel()
        {
            notificationService = new NotificationService();

            // Pixels divided by density give device-independent units, e.g. 1080 px at density 3
            // gives 360, so TranslateX starts at 360 and Width at 324.
            TranslateX = Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Width / Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Density;
            PercentWidth = 90.0 / 100.0;
            Width = Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Width / Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Density * PercentWidth;
            Heigth = Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Height / Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Density - Fenmerio.Views.MainPage.heightComplementNotificationView;
            BackgroundColor = Color.Gray;
            // The stored list is shown before any request returns, and it may be null.
            Notifications = Settings.Notifications;

            SubscribeToMessages();
        }

        public async System.Threading.Tasks.Task GetNotifications()
        {
            // The service result replaces the shown list as it is, null included.
            Notifications = await notificationService.GetNotifications();
        }

        internal async System.Threading.Tasks.Task GetNotificationsToInit()
        {
            var notificationsFromServer = await notificationService.GetNotifications();
            // A null reply leaves the shown list unchanged.
            if (notificationsFromServer != null)
            {
                //Cache - Firts time load
                if (Settings.Notifications == null)
                    Settings.Notifications = notificationsFromServer;

                foreach (var notif in notificationsFromServer)
                {
                    // Read marks are matched by Id, e.g. if stored item 7 was read, the fresh item
                    // 7 is marked read too.
                    var notificationSaved = Settings.Notifications.Find(p => p.Id == notif.Id);
                    if (notificationSaved != null && notificationSaved.WasItRead)
                        notif.MarkAsReadIt();
                }
                Notifications = notificationsFromServer;
            }
        }

        private void SubscribeToMessages() {

            // String payloads are JSON; they are parsed with camel-case names, inserted into the
            // list, and forwarded for fixed display when permanent.
            MessagingCenter.Subscribe<Application, string>(this, Constants.SEND_NOTIFICATION_TO_VIEW, (sender, arg) =>
            {
                try
                {
                    Notification notification = JsonConvert.DeserializeObject<Notification>(arg, new JsonSerializerSettings
                    {
                        ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                    });

                    InsertRemoteNotification(notification);

                    if (notification.Permanent) {
                        MessagingCenter.Send<Application, Notification>(Application.Current, Constants.SHOW_FIXED_NOTIFICATION, notification);
                    }
                }
                catch (Exception ex)
                {
                    // Parse or insert failures are only written to the console, so that payload is
                    // dropped.
                    Console.WriteLine("Exception Notification: " +  ex.Message);
                }
            });

            // The same message name with a Notification payload is only forwarded for fixed
            // display and is not inserted into the list.
            MessagingCenter.Subscribe<Application, Notification>(this, Constants.SEND_NOTIFICATION_TO_VIEW, (sender, arg) =>
            {
                try
                {
                    MessagingCenter.Send<Application, Notification>(Application.Current, Constants.SHOW_FIXED_NOTIFICATION, arg);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception Notification: " +  ex.Message);
                }
            });

            // Pushed news JSON is parsed and, when it is not null, sent on under GO_TO_NEWS_PAGE.
            MessagingCenter.Subscribe<Application, string>(this, Constants.SEND_NEW_TO_VIEW, (sender, arg) =>
            {
                try
                {
                    News news = new News();
                    news = JsonConvert.DeserializeObject<News>(arg, new JsonSerializerSettings
                    {
                        ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                    });

                    if (news != null)
                    {
                        MessagingCenter.Send<Application, News>(Application.Current, Constants.GO_TO_NEWS_PAGE, news);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception Notification: " +  ex.Message);
                }
            });
        }

		/// <summary>
		/// Index 0 is the pinned slot. A new permanent notification replaces a permanent one
		/// already there, and other notifications go in below it, or first when none is pinned. An
		/// empty or missing list starts a new one.
		/// </summary>
		public void InsertRemoteNotification(Notification notification)
		{
            Notifications = Notifications ?? new List<Notification>();
            // A notification counts as pinned only when the list is not empty and its first item
            // is permanent.
            bool pinned = Notifications.Count > 0 && Notifications[0].Permanent;
            if (notification.Permanent)
            {
                if (pinned) {
                    Notifications.RemoveAt(0);
                }
                Notifications.Insert(0, notification);
            }
			else
			{		
                // E.g. with the list [P, A, B] and P permanent, a new N gives [P, N, A, B], while
                // a new permanent Q instead replaces P, giving [Q, A, B].
                Notifications.Insert(pinned ? 1 : 0, notification);
            }

            // Each insert adds at most one item, so removing the last one keeps the count at the
            // limit, e.g. with a limit of 20, a 21st item drops the item at the end.
            if (Notifications.Count > Configuration.Settings.LimitNotificationsToGet) 
            {
                Notifications.RemoveAt(Notifications.Count-1);
            }

            // Changing the list in place raises no change for the Notifications property, so the
            // view is told to redraw directly.
            notificationView.RefreshNotificationsList();
		}

		public void SetViewHeight(){
			// Same height as at start-up, less HomePage.navigationBarHeight.
			Heigth = Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Height / Xamarin.Essentials.DeviceDisplay.ScreenMetrics.Density - Fenmerio.Views.MainPage.heightComplementNotificationView - Fenmerio.Views.Home.HomePage.navigationBarHeight;
		}
	}
}
