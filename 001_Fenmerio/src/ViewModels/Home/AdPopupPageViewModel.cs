/*
 * Drives the ad popup. It exposes the ad item, a size derived from the screen width, and two
 * commands. Both commands dismiss every popup on the selected tab, and one then opens the linked
 * news page on that tab's navigation stack.
 */
using Fenmerio.Dependencies;
using Fenmerio.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace Fenmerio.ViewModels.Home
{
    public class AdPopupPageViewModel : BaseViewModel
    {
        private Command goToNewsCommand;
        private Command closeCommand;
        private AdNews adNews;

        public Command GoToNewsCommand
        {
            get => goToNewsCommand;
            set => SetProperty(ref goToNewsCommand, value);
        }

        public Command CloseCommand
        {
            get => closeCommand;
            set => SetProperty(ref closeCommand, value);
        }

        public AdNews AdNews
        {
            get => adNews;
            set => SetProperty(ref adNews, value);
        }
        /// <summary>
        /// Width is the screen width divided by 1.1, and height is 1.6 times that width, e.g. a
        /// screen width of 396 gives 360 by 576.
        /// </summary>
        public double Width => DependencyService.Get<IUtilsDependency>().GetScreenWidth() / 1.1;
        public double Height => DependencyService.Get<IUtilsDependency>().GetScreenWidth()/1.1 * 1.6;

        public AdPopupPageViewModel(AdNews adNews)
        {
            CloseCommand = new Command(CloseAction);
            GoToNewsCommand = new Command(GoToNewsAction);
            AdNews = adNews;
        }

        private void CloseAction(object obj)
        {
            // The main page is cast to TabbedPage, and popups are removed from the navigation of
            // its selected tab.
            MultiPage<Page> rootPage = Xamarin.Forms.Application.Current.MainPage as TabbedPage;
            Rg.Plugins.Popup.Extensions.NavigationExtension.PopAllPopupAsync(rootPage.CurrentPage.Navigation);
        }

        void GoToNewsAction(object obj) {
            MultiPage<Page> rootPage = Xamarin.Forms.Application.Current.MainPage as TabbedPage;
            var homePage = rootPage.CurrentPage;
            // The pop is not awaited, so the push below starts right after the pop is requested.
            Rg.Plugins.Popup.Extensions.NavigationExtension.PopAllPopupAsync(homePage.Navigation);
            homePage.Navigation.PushAsync(new Views.Home.NewsPage(AdNews.News));
        }

    }
}
