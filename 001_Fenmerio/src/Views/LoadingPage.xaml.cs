/*
 * Logs in and fetches news when the page appears, then replaces the app's main page with a new
 * MainPage, even if login failed.
 */
using System;
using Lottie.Forms;
using Fenmerio.ViewModels.Loading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : ContentPage
    {
        private LoadingViewModel loadingViewModel;


        public LoadingPage()
        {
            InitializeComponent();
            loadingViewModel = new LoadingViewModel();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // GetNews runs only if Login completes without throwing.
                await loadingViewModel.Login();
                loadingViewModel.GetNews();
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, and the switch below still happens.
                System.Console.WriteLine(ex.Message);
            }
            MainPage mainPage = new MainPage();
            Application.Current.MainPage = mainPage;

        }

        /// <summary>
        /// Returning false leaves the back press to the platform's default handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }


    }
}
