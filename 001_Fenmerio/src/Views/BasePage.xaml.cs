/*
 * Provides a content page that other pages build on: callers place their view in a child
 * container, and MainContent exposes the outer absolute layout for overlays. Each instance adds
 * MainPage's static notification toolbar item to its own toolbar and binds to a new
 * BasePageViewModel. NavigateToNew moves the app's main tab page to its first tab, then pushes a
 * news page for the notification.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Fenmerio.ViewModels;
using Fenmerio.Models;
namespace Fenmerio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage, IBasePage
    {

        #region Properties
        private readonly BasePageViewModel basePageViewModel = new BasePageViewModel();
        public View ChildContent
        {
            get { return this.ChildContentContainer.Content; }
            set { this.ChildContentContainer.Content = value; }
        }

     
        public AbsoluteLayout MainContent
        {
            get { return this.MainContentContainer;  }
        }
        #endregion

        #region Methods

        public BasePage()
        {
            InitializeComponent();
            // The same shared toolbar item object is added to every BasePage instance.
            ToolbarItems.Add(MainPage.notificationToolBarItem);
            BindingContext = basePageViewModel;
            NavigationPage.SetBackButtonTitle(this, "");
        }


        public async Task NavigateToNew(Notification item)
        {
            // Throws InvalidCastException if the app's main page is not a MainPage.
            MainPage mainPage = (MainPage)Application.Current.MainPage;

            if (!(mainPage.CurrentPage is Home.HomePage))
            {
                // Selects the first tab by index, whatever page sits there.
                mainPage.CurrentPage = mainPage.Children[0];
            }
            await this.Navigation.PushAsync(new Home.NewsPage(item.News));
        }
        /// <summary>
        /// Being async void, callers cannot await the alert or catch its exceptions.
        /// </summary>
        public async void ShowAlert(string message, string cancel, string title = null)
        {
            await DisplayAlert(title, message, cancel);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
           
        }
        #endregion
    }
}
