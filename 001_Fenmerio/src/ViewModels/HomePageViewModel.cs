/*
 * Drives the home page news feed. Initialize loads news through NewsService and then shows the
 * footer. RefreshCommand reloads with force set and hides the footer when nothing comes back.
 * SearchAd asks AdNewsService for ads and pushes a popup for the first one. Each load replaces
 * News with a new collection rather than changing its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Fenmerio.Models;
using Fenmerio.Services;
using Fenmerio.Views.Home;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace Fenmerio.ViewModels
{
    public class HomePageViewModel : BasePageViewModel
    {
        private ICollection<News> news;
        public ICollection<News> News
        {
            get => news;
            set { SetProperty(ref news, value); }
        }

        private double notificationTranslateY = -50d;
        public double NotificationTranslateY
        {
            get => notificationTranslateY;
            set { SetProperty(ref notificationTranslateY, value); }
        }

        private bool footerVisible;
        public bool FooterVisible
        {
            get => footerVisible;
            set { SetProperty(ref footerVisible, value); }
        }

        private Command refreshCommand;
        public Command RefreshCommand
        {
            get => refreshCommand;
            set { SetProperty(ref refreshCommand, value); }
        }

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set { SetProperty(ref isRefreshing, value); }
        }

        public bool HomeInit { get; set; }

        private readonly NewsService newsService = new NewsService();
        private readonly AdNewsService adNewsService = new AdNewsService();

        public HomePageViewModel()
        {
            FooterVisible = false;
            HomeInit = false;
            RefreshCommand = new Command(RefreshAction);
        }

        public async Task Initialize()
        {
            await List(false);
            FooterVisible = true;
        }

        public async Task SearchAd()
        {
            var newsSearched = await adNewsService.Get();

            // The popup opens only when the list is non-empty and its first item carries News; any
            // later ads in the list are not shown.
            if (newsSearched != null && newsSearched.Count > 0)
            {
                if (newsSearched?.FirstOrDefault().News != null)
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new AdPopupPage(newsSearched.FirstOrDefault()));
                }
                
            }
        }

        private async Task List(bool force)
        {
            // force is passed through to NewsService.Get: RefreshAction passes true and Initialize
            // passes false.
            News = await newsService.Get(force: force);
        }

        private async Task ListMoreNews()
        {
            var moreNews = await newsService.GetRestOfNews(true);
            // Appends into the existing News collection instead of replacing it, so News must
            // already be set.
            foreach (News news in moreNews)
            {
                News.Add(news);
            }
        }

        protected async void RefreshAction()
        {
            // IsRefreshing brackets the reload so a bound refresh indicator stays on until List
            // finishes. The footer is only hidden here and is shown again only by Initialize.
            this.IsRefreshing = true;

            await this.List(true);
            if (News?.Count == 0 || News == null)
            {
                FooterVisible = false;
            }

            this.IsRefreshing = false;
        }
    }
}
