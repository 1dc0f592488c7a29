/*
 * A map subclass that holds a list of custom pins, plus BigPin and IsBusySchoolDetailView flags
 * that both start false.
 */
using System.Collections.Generic;
using Xamarin.Forms.Maps;

namespace Fenmerio.Views.Map
{
    public class CustomMap : Xamarin.Forms.Maps.Map
    {
        public bool BigPin { get; set; } 
        public List<CustomPin> CustomPins = new List<CustomPin>();
        public bool IsBusySchoolDetailView = false;
    }
}
