using Fenmerio.Models;
using Fenmerio.ViewModels.Base;
using Xamarin.Forms;

namespace Fenmerio.ViewModels.Home
{
    public class NewsPageViewModel : ViewModelBase
    {

        /// <summary>
        /// Fixed at construction with no change notification; bindings read it once.
        /// </summary>
        public News News { get; }

        public NewsPageViewModel(News news)
        {
            News = news;
        }
    }
}
