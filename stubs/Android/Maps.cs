// Stand-in for Google Play services maps (Xamarin.GooglePlayServices.Maps; not served here): a map that keeps its markers.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Views;

namespace Android.Gms.Maps
{
    public class MapView : View
    {
        public MapView(Context context) : base(context)
        {
        }
    }

    public class GoogleMap
    {
        public List<Marker> Markers { get; } = new List<Marker>();
        public IInfoWindowAdapter InfoWindowAdapter { get; private set; }
        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

        /// <summary>
        /// Only stores the marker in Markers; nothing is drawn, unlike on the Play services map.
        /// </summary>
        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options);
            Markers.Add(marker);
            return marker;
        }

        public void Clear() => Markers.Clear();
        public void SetInfoWindowAdapter(IInfoWindowAdapter adapter) => InfoWindowAdapter = adapter;
        /// <summary>
        /// No map taps happen in this stub; this raises InfoWindowClick for the given marker as a
        /// user's tap would.
        /// </summary>
        public void PerformInfoWindowClick(Marker marker) => InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(marker));

        public interface IInfoWindowAdapter
        {
            View GetInfoContents(Marker marker);
            View GetInfoWindow(Marker marker);
        }

        public class InfoWindowClickEventArgs : EventArgs
        {
            public InfoWindowClickEventArgs(Marker marker)
            {
                Marker = marker;
            }

            public Marker Marker { get; }
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class BitmapDescriptor
    {
        internal BitmapDescriptor(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }

    public class MarkerOptions
    {
        public LatLng Position { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }

        public MarkerOptions SetPosition(LatLng position)
        {
            Position = position;
            return this;
        }

        public MarkerOptions SetIcon(BitmapDescriptor icon)
        {
            Icon = icon;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public MarkerOptions SetSnippet(string snippet)
        {
            Snippet = snippet;
            return this;
        }
    }

    public class Marker
    {
        internal Marker(MarkerOptions options)
        {
            Position = options.Position;
            Title = options.Title;
            Snippet = options.Snippet;
            IconResourceId = options.Icon?.ResourceId ?? 0;
        }

        public LatLng Position { get; }
        public string Title { get; }
        public string Snippet { get; }
        public int IconResourceId { get; }
    }
}
