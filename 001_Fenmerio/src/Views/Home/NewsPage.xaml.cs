/*
 * Displays a News item through a view model that serves as the page's binding context.
 */
using Xamarin.Forms;
using Fenmerio.Models;
using Fenmerio.ViewModels.Home;

namespace Fenmerio.Views.Home
{
    public partial class NewsPage : BasePage
    {
        private readonly NewsPageViewModel newsPageViewModel;
        public NewsPage(News news)
        {
            newsPageViewModel = new NewsPageViewModel(news);
            // Assigned before InitializeComponent, so XAML bindings have their source as soon as
            // they load.
            BindingContext = newsPageViewModel;
            InitializeComponent();
        }
    }
}
