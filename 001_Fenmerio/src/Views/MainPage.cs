/*
 * Main tab page that colours its tabs and hosts one shared notification overlay. Creation runs in
 * a fixed order: the static toolbar item is built first, then the XAML, then the overlay and its
 * view model. The overlay draws on the current tab's root HomePage and shares its binding context
 * with the toolbar item. View models send show and hide messages, which add the overlay to or
 * remove it from the topmost BasePage. A tab change detaches it from the page it was last added
 * to.
 */
using BottomBar.XamarinForms;
using Fenmerio.ViewModels;
using Fenmerio.ViewModels.Notifications;
using Fenmerio.Views.Notifications;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BottomBar.XamarinForms.BottomBarPageExtensions;

namespace Fenmerio.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPage : Controls.BottomBarPage
	{
		public static NotificationView notificationView;
        public static ToolbarItem notificationToolBarItem;
		public static double heightComplementNotificationView;
		BasePage currentNotificationPage;
		
		public MainPage()
		{
			// Must run before SetNotificationView, which sets this item's BindingContext.
			SetToolBarItems();
			InitializeComponent();
			// Runs after InitializeComponent so the tabs exist and CurrentPage can be cast to
			// NavigationPage.
			SetNotificationView();

			MessagingCenter.Subscribe<Fenmerio.ViewModels.BaseViewModel>(this, BaseViewModel.SHOW_NOTIFICATIONS, async (obj) => {
				await ShowNotifications();
			});

			MessagingCenter.Subscribe<Fenmerio.ViewModels.BaseViewModel>(this, BaseViewModel.HIDE_NOTIFICATIONS, async (obj) => {
				await HideNotifications();
			});

            foreach (var child in Children)
            {
                child.SetBadgeColor(Color.FromHex("#189E9A"));
                child.SetTabColor(Color.FromHex("#1BB0A7"));
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        void SetNotificationView()
        {
            var notificationViewModel = new NotificationViewModel();
			notificationViewModel.GetNotificationsToInit();
            notificationView = new NotificationView(
                ((NavigationPage)CurrentPage).RootPage as Home.HomePage, notificationViewModel);
            notificationViewModel.notificationView = notificationView;
            // The toolbar item's icon and command bindings resolve against the overlay's binding
            // context.
            notificationToolBarItem.BindingContext = notificationView.BindingContext;
        }

        void SetToolBarItems()
        {
            // The item is static and built once, so later MainPage instances reuse it and its
            // bindings.
            if (notificationToolBarItem == null)
            {
                notificationToolBarItem = new ToolbarItem
                {
                    Text = ""
                };

                notificationToolBarItem.SetBinding(MenuItem.IconProperty, "IconMenuNotification");
                notificationToolBarItem.SetBinding(MenuItem.CommandProperty, "ShowNotifications");
            }
        }

        private async Task HideNotifications()
        {
            // Only BasePage has a MainContent that can host the overlay, so other top pages ignore
            // the message.
            if (CurrentPage.Navigation.NavigationStack.Last() is BasePage)
            {
                await notificationView.Hide();
                ((BasePage)CurrentPage.Navigation.NavigationStack.Last()).MainContent.Children.Remove(notificationView);
            }
        }

        private async Task ShowNotifications()
        {
            if (CurrentPage.Navigation.NavigationStack.Last() is BasePage)
            {
                // Normally already set in the constructor.
                if (notificationView == null)
                {
                    notificationView = new NotificationView(((NavigationPage)CurrentPage).RootPage as Home.HomePage);
                }

                // Kept so OnCurrentPageChanged can detach the overlay from this page.
                currentNotificationPage = (BasePage)CurrentPage.Navigation.NavigationStack.Last();
                currentNotificationPage.MainContent.Children.Add(notificationView);
				await notificationView.Show();
			}
        }
        
        protected override void OnCurrentPageChanged()
        {
            // Stays null until the overlay has been shown once.
            if(currentNotificationPage != null)
            {
                currentNotificationPage.MainContent.Children.Remove(notificationView);
            }
            base.OnCurrentPageChanged();
        }
    }
}
