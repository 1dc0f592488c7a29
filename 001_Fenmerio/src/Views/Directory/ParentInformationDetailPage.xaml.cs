/*
 * Displays one directory entry's PDF in a web view under its title, and covers the loading with a
 * popup loader page. The constructor sets the source and title. The loader is pushed from
 * OnAppearing on Android and from the first Navigating event elsewhere. It is removed in
 * Navigated: on Android only once a URL starting with "file" loads, and on other platforms after
 * any navigation.
 */
using System;
using System.Linq;
using Fenmerio.Dependencies;
using Fenmerio.Models;
using Fenmerio.Views.Commons;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Fenmerio.Views.Directory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParentInformationDetailPage : BasePage
    {
        readonly IUtilsDependency utilsDependency;
        readonly CustomLoaderPage popUpPage;
        public ParentInformationDetailPage(Models.Directories directory)
        {
            InitializeComponent();
            utilsDependency = DependencyService.Get<IUtilsDependency>();
            popUpPage = new CustomLoaderPage();
            webViewPDF.Source = new UrlWebViewSource{Url = directory.PdfUrl};
            // On iOS the web view's height is set to the screen height reported by the platform
            // utility dependency.
            if(Device.RuntimePlatform == "iOS")
                webViewPDF.HeightRequest = this.utilsDependency.GetScreenHeight();
            lblFullName.Text = directory.Title;

        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform == "Android")
                await Navigation.PushPopupAsync(popUpPage);
        }

        void Handle_Clicked(object sender, System.EventArgs e)
        {
            // Removes this page from the navigation stack directly instead of popping it.
            this.Navigation.RemovePage(this);
        }

        async void Handle_Navigating(object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            // On Android OnAppearing has shown the loader already; a page is pushed only once.
            if (!PopupNavigation.PopupStack.Contains(popUpPage))
                await Navigation.PushPopupAsync(popUpPage);
        }

        async void Handle_Navigated(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            // A failed load still goes on to remove the loader below, so the alert is not left
            // behind a spinner.
            if ((e.Result != WebNavigationResult.Success))
            {
                ShowAlert("No se pudieron obtener los datos, compruebe su conexión a internet", "Aceptar", null);
            }

            if (Device.RuntimePlatform == "Android") {
                // The cast assumes the source is a UrlWebViewSource. Navigations to other URLs
                // leave the Android loader showing.
                if (((UrlWebViewSource)e.Source).Url.StartsWith("file", StringComparison.Ordinal))
                    await Navigation.RemovePopupPageAsync(popUpPage);
            } else {
                await Navigation.RemovePopupPageAsync(popUpPage);
            }

        }
    }
}
