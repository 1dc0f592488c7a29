/*
 * Contract for a school map page: filter the map to a given school collection, show or hide search
 * and filters, clear filters, and open a pin's detail view.
 */
using System.Collections.Generic;
using Xamarin.Essentials;
using Fenmerio.Models;
using Fenmerio.Views.Map;
using Xamarin.Forms.Maps;

namespace Fenmerio.ViewModels.SchoolMap
{
    public interface ISchoolMapPage
    {
        void FilterMap(ICollection<Schools> schools);

        void ShowFilter();

        void ShowSearch();

        void HideSearch();

        void HideFilter();

        void ClearFilters();

        void GotoShowDetailView(CustomPin customPin);
    }
}
