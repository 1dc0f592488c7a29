/*
 * Shows a full-width notification banner bound to the home page view model. Show slides it to its
 * resting position and fades it in. Hide, which a tap also triggers, slides it up by its own
 * height and fades it out.
 */
using System;
using System.Threading.Tasks;
using Fenmerio.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeNotificationView : ContentView
    {

        public readonly HomePageViewModel homePageViewModel;

        public HomeNotificationView(HomePageViewModel viewModel)
        {
            homePageViewModel = viewModel;
            BindingContext = homePageViewModel;
            InitializeComponent();
            // Screen metrics are in pixels, so dividing by density gives device-independent units;
            // for example, 1080 / 2.75 gives about 393.
            WidthRequest = DeviceDisplay.ScreenMetrics.Width / DeviceDisplay.ScreenMetrics.Density;

        }

        public async Task Show()
        {
            await Task.WhenAll
            (
            this.TranslateTo(0, 0, 500, Easing.Linear),
           this.FadeTo(1, 400, Easing.Linear)
            );
        }

        public async Task Hide()
        {
            await Task.WhenAll(
            this.TranslateTo(0, -Height, 500, Easing.Linear),
            this.FadeTo(0, 400, Easing.Linear));
        }

        private async void Handle_Tapped(object sender, EventArgs e)
        {
            await Hide();
        }
    }
}
