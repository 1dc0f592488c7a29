/*
 * A menu page whose button handlers each push a page. Four of them push a fresh page with a fixed
 * title. The fifth loads adopt-school directory entries through the view model the first time it
 * is needed, with a loader popup shown while loading. It then opens a detail page for the first
 * entry, uses built-in sample data if the list is still null, or shows an alert.
 */
using System;
using System.Linq;
using Fenmerio.ViewModels.Directory;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Extensions;
using Fenmerio.Views.Commons;
using Fenmerio.Models;
using Xamarin.Essentials;

namespace Fenmerio.Views.Directory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeDirectoryPage : BasePage
    {
        /// <summary>
        /// Created once in the constructor and kept for the page's lifetime, so a loaded ListSource
        /// is reused on later taps instead of being fetched again.
        /// </summary>
        private HomeDirectoryViewModel homeDirectoryViewModel;

        public HomeDirectoryPage()
        {
            InitializeComponent();
            homeDirectoryViewModel = new HomeDirectoryViewModel();
        }

        /// <summary>
        /// The returned navigation task is not awaited, so the handler returns before the push
        /// completes.
        /// </summary>
        void Handle_Clicked(object sender, EventArgs e)
        {
           Navigation.PushAsync(new DirectoryPage { Title = "Directorio de Oficinas"});
        }

        void Handle_Clicked_1(object sender, EventArgs e)
        {
            Navigation.PushAsync(new EmergencyGuidePage { Title = "Manejo de Emergencias"});
        }

        void Handle_Clicked_2(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ParentInformationPage { Title = "Estudiantes y Comunidad"});
        }

        void Handle_Clicked_3(object sender, EventArgs e)
        {
            Navigation.PushAsync(new TeacherInformationPage { Title = "Comunicaciones Oficiales"});
        }

        async void Handle_Clicked_4(object sender, EventArgs e)
        {
            // Loading runs only while ListSource is null, so a load that leaves it null is retried
            // on the next tap.
            if (homeDirectoryViewModel.ListSource == null)
            {
                await Navigation.PushPopupAsync(new CustomLoaderPage());
                // The filter must be set before ListDirectory runs so the load is limited to adopt
                // entries.
                homeDirectoryViewModel.FilterDirectoryType = DirectoryType.ADOPT;
                await homeDirectoryViewModel.ListDirectory();
                await Navigation.PopPopupAsync();
            }

            var directories = homeDirectoryViewModel.ListSource;
            // Null list gives sample data and opens the page; an empty list makes FirstOrDefault
            // return null and leads to the alert; otherwise the first entry is used.
            var adoptSchool = (directories != null) ? directories.FirstOrDefault() : GetDummyDataAdoptSchool();
             
            if (adoptSchool != null)
            {
                await Navigation.PushAsync(new DirectoryDetailPage(adoptSchool) { Title = "Adopta una escuela", BackgroundImageVisible = true, IconVisible = false, TitleVisible = false, IsDirectoryDetail = false, LinkTextColor = (Color)Application.Current.Resources["YellowLink"] });
            }
            else
            {
                ShowAlert("Por el momento no se encuentra disponible", "Aceptar", null);
                Console.WriteLine("[Directorios]No se encuentra datos sobre escuelas para adoptar entre los directorios");
            }
        }

        /// <summary>
        /// Builds a new fixed entry with Type "adopt" on each call, and RevisionDate set to the
        /// current day.
        /// </summary>
        private Directories GetDummyDataAdoptSchool()
        {
            var directory = new Models.Directories()
            {
                Title = "",
                Address = "100 Calle Principal, Suite 800 \nCiudad Ejemplo",
                WebSite = "www.adopt-school.example",
                Description = "Adopta una Escuea A.C. nace por acuerdo de un grupo de empresarios que sin ningún interés político o personal deciden participar en el desarrollo de su país dedicando todos sus esfuerzos y recursos a mejorar las condiciones y dignificar los espacios educativos en donde hoy se forman nuestros niños.",
                Icon = null,
                Boss = "Pedro Ramos",
                PostalCode = "4444",
                PhoneNumber = "+1 555 0100 100",
                FaxNumber = "+1 555 0100 100",
                RouteAma = null,
                RevisionDate = DateTime.Today,
                RevisionText = null,
                PdfUrl = null,
                Type = "adopt",
                Category = null,
                Main = false,
                Image = "https://app-assets.example/api/Assets/images/download/school.png",
                Initials = ""
            };

            return directory;
        }
    }
}
