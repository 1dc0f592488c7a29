/*
 * A map pin that carries a Schools model and a callback taking a CustomPin. The constructor sets
 * both, and afterwards only the callback can be replaced.
 */
using System;
using Fenmerio.Models;

namespace Fenmerio.Views.Map
{
    public class CustomPin: Xamarin.Forms.Maps.Pin
    {
        public Fenmerio.Models.Schools schools { get; private set; }
        public Action<CustomPin> showDetail { get; set; }
        public string Id { get; set; }
        public string TypeSchool { get; set; }
        public CustomPin(Schools schools, Action<CustomPin> showDetail)
        {
            this.schools = schools;
            this.showDetail = showDetail;
        }
    }
}
