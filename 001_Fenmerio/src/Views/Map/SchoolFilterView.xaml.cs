/*
 * Builds two grids of toggle buttons, one for regions and one for cities, from the view model's
 * lists, and passes each click on to that view model. The buttons are created once, when the view
 * first gets a parent while both grids are still empty. Each item gives its own row, column and
 * column span. ClearFilter turns every button's toggle off.
 */
using System;
using System.Linq;
using Fenmerio.ViewModels.SchoolMap;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Map
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SchoolFilterView : ContentView
    {
        SchoolMapPageViewModel schoolMapPageViewModel;
		public SchoolFilterView(SchoolMapPageViewModel schoolMapPageViewModel)
		{
            this.schoolMapPageViewModel = schoolMapPageViewModel;
            this.BindingContext = schoolMapPageViewModel;
			InitializeComponent();
		}

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // OnParentSet can run again when the view is moved to a new parent, so the empty check
            // stops a second set of buttons from being added.
            if(gridCitiesFilter.Children.Count == 0 && gridRegionFilters.Children.Count == 0)
            {
                SetRegionsFilterButtons();
                SetCitiesFilterButtons();
            }
        }

        void SetCitiesFilterButtons()
        {
            // The row count is the number of distinct Row values. For example, items in rows 0, 0
            // and 1 give two rows of height 40. If the view model or the list is null, rows is
            // null, and null > 0 is false, so nothing is built.
            int? rows = schoolMapPageViewModel?.Cities?.Select(p => p.Row).Distinct().Count();
            if (rows > 0)
            {
                for (int i= 0; i < rows; i++)
                    gridCitiesFilter.RowDefinitions.Add(new RowDefinition { Height = 40 });
                
                foreach (var city in schoolMapPageViewModel?.Cities)
                {
                    var button = new Fenmerio.Controls.ButtonToogle() { BackgroundColor = Color.White, Text = city.Name };
                    button.Clicked += OnClickCitiesFilter;
                    // The Grid Add overload takes the column first and then the row.
                    gridCitiesFilter.Children.Add(button, city.Column, city.Row);
                    Grid.SetColumnSpan(button, city.ColSpan);

                }
            }
        }

        void SetRegionsFilterButtons()
        {
            int? rows = schoolMapPageViewModel?.Regions?.Select(p => p.Row).Distinct().Count();
            if (rows > 0)
            {
                for (int i = 0; i < rows; i++)
                    gridRegionFilters.RowDefinitions.Add(new RowDefinition { Height = 40 });

                foreach (var region in schoolMapPageViewModel?.Regions)
                {
                    var button = new Fenmerio.Controls.ButtonToogle() { BackgroundColor = Color.White, Text = region.Name };
                    button.Clicked += OnClickRegionsFilter;
                    gridRegionFilters.Children.Add(button, region.Column, region.Row);
                    Grid.SetColumnSpan(button, region.ColSpan);

                }
            }
        }

        public void ClearFilter()
        {
            foreach(var c in gridRegionFilters.Children)
            {
                // The cast works only while the two Set methods are the only code that fills these
                // grids.
                var but = (Fenmerio.Controls.ButtonToogle)c;
                but.IsToogle = false;
            }

            foreach (var c in gridCitiesFilter.Children)
            {
                var but = (Fenmerio.Controls.ButtonToogle)c;
                but.IsToogle = false;
            }
        }

        void OnClickCitiesFilter(object sender, EventArgs e)
		{
            // The sender is the button that was clicked. The view model decides what the selection
            // means.
            schoolMapPageViewModel.SetCitySelectedFilter((Fenmerio.Controls.ButtonToogle)sender);
		}

        void OnClickRegionsFilter(object sender, EventArgs e)
        {
            schoolMapPageViewModel.SetRegionSelectedFilter((Fenmerio.Controls.ButtonToogle)sender);
        }
    }
}
