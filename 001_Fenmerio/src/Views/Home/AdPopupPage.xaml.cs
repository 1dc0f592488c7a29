/*
 * Displays a popup page whose binding context is a new AdPopupPageViewModel built from the AdNews
 * passed to the constructor.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Fenmerio.Models;
using Fenmerio.ViewModels.Home;

namespace Fenmerio.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdPopupPage : PopupPage
    {
        private readonly AdPopupPageViewModel adPopupPageViewModel;

        public AdPopupPage(AdNews adNews)
        {
            // The context is set before InitializeComponent, so the XAML bindings pick up this
            // view model as they are created.
            BindingContext = new AdPopupPageViewModel(adNews);

            InitializeComponent();
        }
    }
}
