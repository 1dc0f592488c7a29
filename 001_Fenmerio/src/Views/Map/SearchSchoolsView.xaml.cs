/*
 * Provides a school search view over the shared school map view model, which is also its binding
 * context. As the user types, the view model's search list is filtered from its full school list,
 * and a result count is shown. Picking a result hides the search, builds a map pin from the school
 * and passes it to the view model to open the detail page.
 */
using Fenmerio.Models;
using System;
using System.Linq;
using Xamarin.Forms.Maps;
using Fenmerio.ViewModels.SchoolMap;
using Xamarin.Forms;

namespace Fenmerio.Views.Map
{
    public partial class SearchSchoolsView
    {
        #region Variables

        SchoolMapPageViewModel schoolMapPageViewModel;

        #endregion

        #region Constructors

        public SearchSchoolsView(SchoolMapPageViewModel schoolMapPageViewModel)
        {
            this.schoolMapPageViewModel = schoolMapPageViewModel;
            // The binding context is set before InitializeComponent, so the XAML elements inherit
            // it as they are created.
            BindingContext = this.schoolMapPageViewModel;
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        void Handle_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Empty or cleared text restores the full school list and hides the count row.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                stackResultsCount.IsVisible = false;
                schoolMapPageViewModel.SchoolsSearches = schoolMapPageViewModel.Schools;
                return;
            } 
            stackResultsCount.IsVisible = true;
            // The match is a case-insensitive substring test on Label, so "oak" matches "Oakwood".
            schoolMapPageViewModel.SchoolsSearches = schoolMapPageViewModel.Schools.Where(w=>w.Label.ToLower().Contains(e.NewTextValue.ToLower())).ToList();
            txtResultsCount.Text = schoolMapPageViewModel.SchoolsSearches.Count.ToString();
            // With exactly one result the plural word turns transparent. With 0 or 2 or more
            // results it takes the GreenDark resource colour.
            txtPluralResultsWord.TextColor = schoolMapPageViewModel.SchoolsSearches.Count == 1 ? Color.Transparent : (Color)Application.Current.Resources["GreenDark"];
        }

        void Handle_ItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            var item = (Schools)e.SelectedItem;
            ((Xamarin.Forms.ListView)sender).SelectedItem = null;

            // Setting SelectedItem to null above raises this handler again with a null item, and
            // this check skips that second call.
            if (item != null)
            {
                schoolMapPageViewModel.HideSchoolSearchCommand.Execute(null);
                var pin = CreatePin(item);
                schoolMapPageViewModel.GotoSchoolDetailPage(pin);
            }
        }

        #endregion

        #region Private methods

        CustomPin CreatePin(Schools school)
        {
            // The pin's position comes from the school's Geopoint latitude and longitude, and its
            // Id is the school Id converted to a string.
            var pin = new CustomPin(school, null)
            {
                Position = new Position(school.Geopoint.Lat, school.Geopoint.Lng),
                Label = school.Name,
                TypeSchool = school.Type,
                Id = school.Id.ToString(),
                Type = PinType.Place,
            };

            return pin;
        }

        #endregion
    }
}
