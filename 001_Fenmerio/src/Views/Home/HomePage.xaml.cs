/*
 * The home screen binds one view model, listens on the messaging center for fixed-notification
 * show/hide and news-navigation messages, and does its work each time it appears. On the first
 * appearance it initializes the view model behind a loader popup and then searches for an ad. On
 * every appearance it re-sends a stored recent fixed notification and opens any pending news page.
 * The notification view's TranslationY serves as its shown/hidden state.
 */
using Fenmerio.Commons;
using Fenmerio.Configuration;
using Fenmerio.Controls;
using Fenmerio.Models;
using Fenmerio.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : BasePage
    {
        /// <summary>
        /// Shared with FixedNotificationView, so the page and the notification view read and write
        /// the same state.
        /// </summary>
        readonly HomePageViewModel homePageViewModel = new HomePageViewModel();
        
        public static double navigationBarHeight;

        public HomeNotificationView FixedNotificationView;
        
        public HomePage()
        {
            // Built before InitializeComponent but kept out of the layout until ShowNotification
            // adds it to MainContent.
            FixedNotificationView = new HomeNotificationView(homePageViewModel);
            BindingContext = homePageViewModel;
            
            InitializeComponent();

            SubscribeToMessages();            
        }

        void SubscribeToMessages()
        {   
            MessagingCenter.Subscribe<Xamarin.Forms.Application, Fenmerio.Models.Notification>(this, Constants.SHOW_FIXED_NOTIFICATION, async (sender, arg) =>
             {
                 await ShowNotification(arg);
             });
            
            MessagingCenter.Subscribe<Xamarin.Forms.Application>(this, Constants.HIDE_FIXED_NOTIFICATION, async (sender) =>
            {
                await HideNotification();
            });
            
            // Only stores the news; the page is pushed the next time OnAppearing runs.
            MessagingCenter.Subscribe<Xamarin.Forms.Application, Fenmerio.Models.News>(this, Constants.GO_TO_NEWS_PAGE, (sender, arg) =>
             {
                 try
                 {
                     Settings.NewsToShow = arg;
                 }
                 catch (Exception ex)
                 {
                     Console.WriteLine($"[Exception abriendo noticia desde push]: {ex.Message}");
                 }
             });
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // HomeInit is set before Initialize is awaited, so an appearance during that await
            // skips this block instead of initializing again.
            if (!homePageViewModel.HomeInit)
            {
                await Navigation.PushPopupAsync(new Commons.CustomLoaderPage());

                homePageViewModel.HomeInit = true;

                await homePageViewModel.Initialize();

                await Navigation.PopPopupAsync();

                homePageViewModel.SearchAd();
            }

            if(Settings.FixedNotification != null)
            {
                // DateTime.Today already has a zero time part; both sides are whole dates and
                // diff is a whole number of days.
                DateTime nowDate = DateTime.Today;
                
                DateTime receivedDate = Settings.DateReceivedFixedNotification.Date;
                TimeSpan diff = nowDate.Subtract(receivedDate);

                // A notification received yesterday gives exactly 24 hours and is still sent; one
                // from two days ago gives 48 and is not.
                if (diff.TotalHours <= 24)
                {
                    MessagingCenter.Send(Xamarin.Forms.Application.Current, Constants.SEND_NOTIFICATION_TO_VIEW, Settings.FixedNotification);
                }
            }

            MainPage.notificationView.viewModel.SetViewHeight();

            if (Settings.NewsToShow != null)
            {
                await Navigation.PushAsync(new NewsPage(Settings.NewsToShow));

                // Cleared after the push so that coming back from NewsPage does not open the same
                // news again.
                Settings.NewsToShow = null;
            }
        }

        public async Task ShowNotification(Models.Notification notification)
        {
            // A TranslationY of 0 means fully shown, so a repeated show message while visible does
            // nothing.
            if (FixedNotificationView.TranslationY != 0)
            {
                Device.BeginInvokeOnMainThread(() => MainContent.Children.Add(FixedNotificationView));
                FixedNotificationView.homePageViewModel.FixedNotification = notification;
                await FixedNotificationView.Show();
            }
        }

        public async Task HideNotification()
        {
            // The hidden position is the view's own height above the top; the view is removed only
            // after the hide animation finishes.
            if (FixedNotificationView.TranslationY != (FixedNotificationView.Height * -1))
            {
                await FixedNotificationView.Hide();

                Device.BeginInvokeOnMainThread(() => MainContent.Children.Remove(FixedNotificationView));
            }
        }
    }
}
