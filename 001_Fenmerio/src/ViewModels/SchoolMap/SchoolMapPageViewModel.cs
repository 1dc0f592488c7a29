/*
 * Backs the school map page. It loads schools, regions and cities from their services and keeps
 * the user's type choice and selected region and city names. These become a filtered school list
 * that is handed to the page through ISchoolMapPage. Each UI action is a Command that either
 * toggles page panels through that interface or leads to ApplyFilterAction. ApplyFilterAction
 * reads Schools, the two type flags and the two filter collections, then calls FilterMap and
 * HideFilter. SearchSchools must have filled Schools before a filter runs, or the page receives
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fenmerio.Controls;
using Fenmerio.Models;
using Fenmerio.Services;
using Fenmerio.Views.Map;
using Xamarin.Forms;

namespace Fenmerio.ViewModels.SchoolMap
{
    public class SchoolMapPageViewModel : BasePageViewModel
    {
        private Command<string> selectSchoolType;
        public Command<string> SelectSchoolType 
        {
            get => selectSchoolType;
            set { SetProperty(ref selectSchoolType, value); }
        }

        private Command showSearchCommand;
        public Command ShowSearchCommand
        {
            get => showSearchCommand;
            set { SetProperty(ref showSearchCommand, value); }
        }

        private Command showFilterCommand;
        public Command ShowFilterCommand
        {
            get => showFilterCommand;
            set { SetProperty(ref showFilterCommand, value); }
        }

        private Command hideSchoolFilterCommand;
        public Command HideSchoolFilterCommand
        {
            get => hideSchoolFilterCommand;
            set { SetProperty(ref hideSchoolFilterCommand, value); }
        }

        private Command hideSchoolSearchCommand;
        public Command HideSchoolSearchCommand
        {
            get => hideSchoolSearchCommand;
            set { SetProperty(ref hideSchoolSearchCommand, value); }
        }

        private Command clearFiltersCommand;
        public Command ClearFiltersCommand
        {
            get => clearFiltersCommand;
            set { SetProperty(ref clearFiltersCommand, value); }
        }

        private Command applyFilterCommand;
        public Command ApplyFilterCommand
        {
            get => applyFilterCommand;
            set { SetProperty(ref applyFilterCommand, value); }
        }

        private Command<ButtonToogle> selectCityCommand;
        public Command<ButtonToogle> SelectCityCommand
        {
            get => selectCityCommand;
            set { SetProperty(ref selectCityCommand, value); }
        }

        private Command<ButtonToogle> selectRegionCommand;
        public Command<ButtonToogle> SelectRegionCommand
        {
            get => selectRegionCommand;
            set { SetProperty(ref selectRegionCommand, value); }
        }

        /// <summary>
        /// Both type flags start true, so all schools show until a type is chosen.
        /// </summary>
        private bool alianzaVisible = true;
        public bool AlianzaVisible
        {
            get => alianzaVisible;
            set { SetProperty(ref alianzaVisible, value); }
        }

        private bool refugioVisible = true;
        public bool RefugioVisible
        {
            get => refugioVisible;
            set { SetProperty(ref refugioVisible, value); }
        }

        /// <summary>
        /// True while one of the two types is hidden, meaning a type filter is active.
        /// </summary>
        private bool closeTypeSchoolVisible;
        public bool CloseTypeSchoolVisible
        {
            get => closeTypeSchoolVisible;
            set { SetProperty(ref closeTypeSchoolVisible, value); }
        }

        private ICollection<Schools> schools;
        public ICollection<Schools> Schools
        {
            get => schools;
            set { SetProperty(ref schools, value); }
        }

        private ICollection<Schools> schoolsSearches;
        public ICollection<Schools> SchoolsSearches
        {
            get => schoolsSearches;
            set { SetProperty(ref schoolsSearches, value); }
        }

        private ICollection<Regions> regions;
        public ICollection<Regions> Regions
        {
            get => regions;
            set { SetProperty(ref regions, value); }
        }

        private ICollection<City> cities;
        public ICollection<City> Cities
        {
            get => cities;
            set { SetProperty(ref cities, value); }
        }

        /// <summary>
        /// Holds the Text of region buttons that are toggled on; ApplyFilterAction compares these
        /// entries against each school's Region.
        /// </summary>
        private ICollection<string> regionsSelectedFilters;
        public ICollection<string> RegionsSelectedFilters
        {
            get => regionsSelectedFilters;

            set { SetProperty(ref regionsSelectedFilters, value); }
        }

        private ICollection<string> citiesSelectedFilters;
        public ICollection<string> CitiesSelectedFilters
        {
            get => citiesSelectedFilters;
            set { SetProperty(ref citiesSelectedFilters, value); }
        }

        private readonly SchoolService schoolService = new SchoolService();
        private readonly RegionService regionService = new RegionService();
        private readonly CityService cityService = new CityService();

        private readonly ISchoolMapPage schoolMapPage;

        public SchoolMapPageViewModel(ISchoolMapPage schoolMapPage)
        {
            // Created once here as ObservableCollection so that Add, Remove and Clear from the
            // toggle commands notify bindings; the commands change these instances in place.
            RegionsSelectedFilters = new System.Collections.ObjectModel.ObservableCollection<string>();
            CitiesSelectedFilters = new System.Collections.ObjectModel.ObservableCollection<string>();
            SelectSchoolType = new Command<string>(SelectSchoolTypeAction);
            ShowSearchCommand = new Command(ShowSearchAction);
            ShowFilterCommand = new Command(ShowFilterAction);
            HideSchoolFilterCommand = new Command(HideSchoolFilterAction);
            HideSchoolSearchCommand = new Command(HideSchoolSearchAction);

            SelectCityCommand = new Command<ButtonToogle>(SetCitySelectedFilter);
            SelectRegionCommand = new Command<ButtonToogle>(SetRegionSelectedFilter);
            ClearFiltersCommand = new Command(ClearFiltersAction);
            ApplyFilterCommand = new Command(ApplyFilterAction);
            this.schoolMapPage = schoolMapPage;
        }

        /// <summary>
        /// Replaces Schools, which every later filter reads, so call this before the filter
        /// commands are used.
        /// </summary>
        public async Task SearchSchools()
        {
            Schools = await schoolService.GetSchools();

        }

        public async Task GetRegions()
        {
            Regions = await regionService.GetRegions();
        }

        public async Task GetCities()
        {
            Cities = await cityService.GetCities();
        }

        private void ClearFiltersAction()
        {
            // Clears only the region and city selections and leaves the type choice as it is.
            RegionsSelectedFilters.Clear();
            CitiesSelectedFilters.Clear();

            schoolMapPage.ClearFilters();
        }

        private void HideSchoolFilterAction(object obj)
        {
            // The order matters. Selections are reset first. Resetting the type to both then runs
            // ApplyFilterAction, which filters and hides once. Finally the full schools list is
            // shown and the filter hidden again, so the map ends unfiltered.
            ClearFiltersAction();
            SelectSchoolTypeAction(null);

            schoolMapPage.FilterMap(schools);

            schoolMapPage.HideFilter();
        }



        private void HideSchoolSearchAction(object obj)
        {
            schoolMapPage.HideSearch();

          
        }

        private void ShowSearchAction(object obj)
        {
            schoolMapPage.ShowSearch();
           

        }

        private void ShowFilterAction(object obj)
        {
            schoolMapPage.ShowFilter();
        }

        /// <summary>
        /// Passes a tapped map pin straight to the page for navigation.
        /// </summary>
        public void GotoSchoolDetailPage(CustomPin customPin)
        {
            schoolMapPage.GotoShowDetailView(customPin);
        }

        private void SelectSchoolTypeAction(string schoolType)
        {
            // null resets to both types; a string other than "Alianza" or "Refugio" leaves both
            // flags unchanged but still reapplies the filter.
            if (schoolType == null)
            {
                RefugioVisible = true;
                AlianzaVisible = true;
            }
            else
            if (schoolType == "Alianza")
            {
                AlianzaVisible = true;
                RefugioVisible = false;
            }
            else
            if (schoolType == "Refugio")
            {
                AlianzaVisible = false;
                RefugioVisible = true;
            }

            // Reapplying also hides the filter panel. For example, "Alianza" sets Alianza true and
            // Refugio false, the list narrows to type "Alianza", and CloseTypeSchoolVisible
            // becomes true.
            ApplyFilterAction(null);

            CloseTypeSchoolVisible = (!AlianzaVisible || !RefugioVisible);
        }

        public void SetRegionSelectedFilter(ButtonToogle region)
        {
            // Toggle-on adds and toggle-off removes, keyed by the button's Text. Add does not
            // check for an existing entry, and Remove drops only the first match.
            if (region.IsToogle)
            {
                RegionsSelectedFilters.Add(region.Text);
            }
            else
            {
                RegionsSelectedFilters.Remove(region.Text);
            }
        }

        public void SetCitySelectedFilter(ButtonToogle city)
        {
            // Uses the same add and remove rule as regions, keyed by the city button's Text.
            if (city.IsToogle)
            {
                CitiesSelectedFilters.Add(city.Text);
            }
            else
            {
                CitiesSelectedFilters.Remove(city.Text);
            }
        }

        private void ApplyFilterAction(object obj)
        {
            // Starts from the full list, which stays unchanged when both types are visible and
            // also when both are hidden.
            var schoolsSearch = Schools;

            // With only Alianza visible this narrows to type "Alianza"; the type comparison is
            // exact and case-sensitive.
            if (AlianzaVisible && !RefugioVisible)
            {
                schoolsSearch = Schools?.Where(w => w.Type == "Alianza").ToList();
            }

            if (RefugioVisible && !AlianzaVisible)
            {
                schoolsSearch = Schools?.Where(w => w.Type == "Refugio").ToList();
            }


            // Matches ignore case using ToLower; a school with no City or Region matches no such filter.
            if (CitiesSelectedFilters?.Count > 0 || RegionsSelectedFilters?.Count > 0)
            {
                // City and region selections combine with OR. With city filter {"A"} and no
                // regions, a school whose City is "a" is kept, and one whose City is "B" is
                // dropped.
                schoolsSearch = schoolsSearch?.Where(w =>
                                CitiesSelectedFilters.Any(a => a.ToLower() == w.City?.ToLower()) ||
                                RegionsSelectedFilters.Any(a => a.ToLower() == w.Region?.ToLower())).ToList();
            }


            
            // Sends the result to the page, which may be null when Schools is unset, then closes
            // the filter panel.
            schoolMapPage.FilterMap(schoolsSearch);

            schoolMapPage.HideFilter();
        }
    }
}
