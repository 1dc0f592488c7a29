/*
 * Popup page whose layout comes only from its compiled XAML, which the constructor loads.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Commons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomLoaderPage : PopupPage
    {
        public CustomLoaderPage()
        {
            InitializeComponent();
        }
    }
}
