/*
 * Shows schools as pins on a map. Cities, regions and schools are loaded once, when the page first
 * appears, behind a loader popup, and then one pin is built per school. The page hands itself to
 * its view model as ISchoolMapPage, and its public methods redraw pins, slide panels in and out,
 * and clear filters. Filter, search and detail panels are added to MainLayout below the screen,
 * slid up over 400 ms, then slid back down and removed. The filter and search views are created
 * once and reused, so the same instance is re-added on every show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fenmerio.ViewModels.SchoolMap;
using Fenmerio.Views.Commons;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Fenmerio.Models;

namespace Fenmerio.Views.Map
{
    public partial class SchoolMapPage : BasePage, ISchoolMapPage
    {
        #region Attributes
        private readonly SchoolMapPageViewModel schoolMapPageViewModel;
        /// <summary>
        /// Guards the one-time load. It is set before the awaits so that another appearance during
        /// loading does not start a second load, and it is reset on failure so the next appearance
        /// retries.
        /// </summary>
        private bool mapInit;
        private SchoolFilterView filterSchoolsView;
        private SearchSchoolsView searchSchoolsView;
        #endregion

        #region Constructor
        public SchoolMapPage()
        {
            schoolMapPageViewModel = new SchoolMapPageViewModel(this);
            BindingContext = schoolMapPageViewModel;
            // Both panels share the page's view model, so their bindings see the same state as the
            // page.
            filterSchoolsView = new SchoolFilterView(schoolMapPageViewModel);
            searchSchoolsView = new SearchSchoolsView(schoolMapPageViewModel);
            InitializeComponent();
            // Sets a starting viewport with a 30 km radius before any pins exist.
            Map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(18.250332, -66.463336), Distance.FromKilometers(30)));
        }
        #endregion

        #region Lifecycle
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (!mapInit)
            {
                mapInit = true;
                // A fresh loader is created for each load attempt.
                CustomLoaderPage popUpPage = new CustomLoaderPage();
                try
                {
                    await Navigation.PushPopupAsync(popUpPage);
                    // The three loads run concurrently, so one failure faults the whole await and
                    // lands in the catch; the popup is pushed first so the catch can remove it when
                    // it is still shown.
                    await Task.WhenAll(schoolMapPageViewModel.GetCities(), schoolMapPageViewModel.GetRegions(), schoolMapPageViewModel.SearchSchools());
                    // Pins are built only after all three loads have succeeded and the loader is
                    // gone.
                    await Navigation.RemovePopupPageAsync(popUpPage);
                    InitMap(schoolMapPageViewModel.Schools);
                }
                catch (Exception ex)
                {
                    // The loader may be missing from the stack if the push itself failed, or if it
                    // was already removed before InitMap threw.
                    if (PopupNavigation.PopupStack.Contains(popUpPage))
                        await Navigation.RemovePopupPageAsync(popUpPage);
                    // An HttpRequestException gets a connectivity message; any other failure gets
                    // a generic retry-later message.
                    string message;
                    if (ex is HttpRequestException)
                        message = "No se pudieron obtener los datos, compruebe su conexión a internet";
                    else
                        message = "No se pudieron obtener los datos, intente nuevamente más tarde";
                    Console.WriteLine("[SCHOOL_MAP_PAGE]: " + ex.Message);
                    mapInit = false;
                    ShowAlert(message, "Aceptar", null);
                }
            }
        }
        #endregion

        #region MapPins
        /**
         * <summary>InitMap</summary>
         * <param name="schools">List of the schools (Allowed null)</param>
       */
        private void InitMap(ICollection<Models.Schools> schools)
        {
            // A null collection leaves the map empty without error.
            if (schools != null)
            {
                foreach (Models.Schools school in schools)
                {
                    // ShowDetail is passed to the pin. The pin joins CustomPins before its
                    // properties are set, and joins Pins only once Label, Id and Position are
                    // filled.
                    CustomPin pin = new CustomPin(school, ShowDetail);
                    this.Map.CustomPins.Add(pin);
                    pin.Label = school.Name;
                    pin.TypeSchool = school.Type;
                    pin.Id = school.Id.ToString();
                    pin.Position = new Position(school.Geopoint.Lat, school.Geopoint.Lng);
                    pin.Type = PinType.Place;
                    this.Map.Pins.Add(pin);
                }
            }
        }

        public void GotoShowDetailView(CustomPin customPin)
        {
            ShowDetail(customPin);
        }

        private async void ShowDetail(CustomPin customPin)
        {
            // The close callback receives the detail view, slides it down by the screen height,
            // removes it and clears the map's busy flag.
            SchoolMapDetailView schoolMapDetailView = new SchoolMapDetailView(async (obj) =>
            {
                await obj.TranslateTo(0, DeviceDisplay.ScreenMetrics.Height, 400, Easing.Linear);
                MainLayout.Children.Remove(obj);
                Map.IsBusySchoolDetailView = false;
            }, customPin, this);
            AbsoluteLayout.SetLayoutFlags(schoolMapDetailView, AbsoluteLayoutFlags.None);
            schoolMapDetailView.HeightRequest = this.Height;
            schoolMapDetailView.WidthRequest = this.Width;
            // Offsetting by the screen height parks the view below the visible area, so the
            // animation to 0 slides it up.
            schoolMapDetailView.TranslationY = DeviceDisplay.ScreenMetrics.Height;
            MainLayout.Children.Add(schoolMapDetailView);
            await schoolMapDetailView.TranslateTo(0, 0, 400, Easing.Linear);
        }

        public void FilterMap(ICollection<Models.Schools> schools)
        {
            // Both collections are cleared together so that no custom pin is left without its
            // matching map pin.
            Map.Pins.Clear();
            Map.CustomPins.Clear();
            InitMap(schools);
        }

        public async void HideFilter()
        {
            // The panel is removed only after its 400 ms slide-down finishes; callers of this
            // async void method cannot await it.
            await filterSchoolsView.TranslateTo(0, DeviceDisplay.ScreenMetrics.Height, 400, Easing.Linear);
            MainLayout.Children.Remove(filterSchoolsView);
        }

        public async void HideSearch()
        {
            await searchSchoolsView.TranslateTo(0, DeviceDisplay.ScreenMetrics.Height, 400, Easing.Linear);
            MainLayout.Children.Remove(searchSchoolsView);
        }

        public void ShowFilter()
        {
            AbsoluteLayout.SetLayoutFlags(filterSchoolsView, AbsoluteLayoutFlags.None);
            filterSchoolsView.HeightRequest = this.Height;
            filterSchoolsView.WidthRequest = this.Width;
            filterSchoolsView.TranslationY = DeviceDisplay.ScreenMetrics.Height;
            MainLayout.Children.Add(filterSchoolsView);
            // The animation is not awaited, so ShowFilter returns while the panel is still sliding
            // up.
            _ = filterSchoolsView.TranslateTo(0, 0, 400, Easing.Linear);
        }

        public void ShowSearch()
        {
            AbsoluteLayout.SetLayoutFlags(searchSchoolsView, AbsoluteLayoutFlags.None);
            searchSchoolsView.HeightRequest = this.Height;
            searchSchoolsView.WidthRequest = this.Width;
            searchSchoolsView.TranslationY = DeviceDisplay.ScreenMetrics.Height;
            MainLayout.Children.Add(searchSchoolsView);
            _ = searchSchoolsView.TranslateTo(0, 0, 400, Easing.Linear);
            // Each time search opens, its result list is reset to the full school list.
            schoolMapPageViewModel.SchoolsSearches = schoolMapPageViewModel.Schools;
        }

        public void ClearFilters()
        {
            filterSchoolsView.ClearFilter();
        }

        #endregion
    }
}
