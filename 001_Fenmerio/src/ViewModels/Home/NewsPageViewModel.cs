/*
 * Holds one News item for a page, passing each new value through the inherited SetProperty.
 */
using Fenmerio.Models;

namespace Fenmerio.ViewModels.Home
{
    public class NewsPageViewModel : BasePageViewModel
    {
        private News news;

        public News News { 
            get => news;
            set => SetProperty(ref news, value);
        }

        public NewsPageViewModel(News news)
        {
            News = news;
        }
    }
}
