/*
 * Renders CustomMap on a Google map, drawing each pin with an icon chosen by its school type and
 * opening the pin's detail view when its info window is tapped. OnElementChanged stores the map's
 * CustomPins list, and both CreateMarker and the click handler look pins up in that list by
 * position. OnMapReady attaches the click handler and registers this class as the info-window
 * adapter. Both adapter methods return null, so Google Maps uses its default window, which shows
 * the marker's title and snippet.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using Android.Widget;
using Fenmerio.Droid.Renderers;
using Fenmerio.Views.Map;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomMap), typeof(CustomMapRenderer))]
namespace Fenmerio.Droid.Renderers
{
    public class CustomMapRenderer : MapRenderer, GoogleMap.IInfoWindowAdapter
    {
        private Context _context;
        private List<CustomPin> customPins;

        public CustomMapRenderer(Context context) : base(context)
        {
            _context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // Detaches the handler that OnMapReady attached, so the renderer stops reacting to
                // clicks for the replaced element.
                this.NativeMap.InfoWindowClick -= OnInfoWindowClick;
            }

            if (e.NewElement != null)
            {
                var customMap = (CustomMap)e.NewElement;
                customPins = customMap.CustomPins;
            }
        }

        protected override void OnMapReady(GoogleMap map)
        {
			// Exceptions from the base setup are only logged, so the click handler and the adapter
			// below are still attached.
			try
			{
                base.OnMapReady(map);
			}
			catch (Exception e)
            {
                Console.WriteLine("[ANDROID_MAP_EXCEPTION]: " + e.Message);
			}
			
            this.NativeMap.InfoWindowClick += OnInfoWindowClick;
            this.NativeMap.SetInfoWindowAdapter(this);
        }

        protected override MarkerOptions CreateMarker(Pin pin)
        {
            MarkerOptions marker = new MarkerOptions();
            marker.SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude));

            // The Xamarin pin is matched to its CustomPin by latitude and longitude, which supply
            // the type, label and address.
            CustomPin customPin = GetCustomPin(pin.Position.Latitude, pin.Position.Longitude);

			if (customPin.TypeSchool == "Alianza")
			{
                // BigPin selects between two icon resources for each school type. Any TypeSchool
                // other than "Alianza" or "Refugio" falls through to the last branch.
                var iconId = ((CustomMap)Element).BigPin ? 2130837822 : 2130837821;
                marker.SetIcon(BitmapDescriptorFactory.FromResource(iconId));
            }else if (customPin.TypeSchool == "Refugio")
            {
                var iconId = ((CustomMap)Element).BigPin ? 2130837824 : 2130837823;
                marker.SetIcon(BitmapDescriptorFactory.FromResource(iconId));
            }
			else
			{
                var iconId = ((CustomMap)Element).BigPin ? 2130837820 : 2130837819;
                marker.SetIcon(BitmapDescriptorFactory.FromResource(iconId));
            }
           
            marker.SetTitle(customPin.Label);
            marker.SetSnippet(customPin.Address);
            return marker;
        }

        void OnInfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e)
        {
            var customMap = (CustomMap)Element;
            // Taps are ignored while the map's IsBusySchoolDetailView is true.
            if (customMap.IsBusySchoolDetailView == false)
            {
                var customPin = GetCustomPin(e.Marker.Position.Latitude, e.Marker.Position.Longitude);
                if (customPin == null)
                {
                    System.Console.WriteLine("Exception on map pin selected");
                    return;
                }
                customPin.showDetail(customPin);
            }

        }

        /// <summary>
        /// Linear search comparing Position values for equality, so a pin is found only when its
        /// coordinates equal the marker's exactly. No match, or any exception such as a null list,
        /// returns null.
        /// </summary>
        private CustomPin GetCustomPin(double lat, double lng)
        {
            try
            {
                var position = new Position(lat, lng);
                foreach (var pin in customPins)
                {
                    if (pin.Position == position)
                    {
                        return pin;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public Android.Views.View GetInfoContents(Marker marker)
        {
            return null;
        }

        public Android.Views.View GetInfoWindow(Marker marker)
        {
            return null;
        }
    }
}
