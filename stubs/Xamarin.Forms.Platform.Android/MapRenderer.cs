// Stand-in for Xamarin.Forms.Maps.Android's MapRenderer (not served here): a marker on the Google map for each pin.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms.Platform.Android;
using AContext = Android.Content.Context;
using GoogleMap = Android.Gms.Maps.GoogleMap;
using LatLng = Android.Gms.Maps.Model.LatLng;
using MapView = Android.Gms.Maps.MapView;
using MarkerOptions = Android.Gms.Maps.Model.MarkerOptions;

namespace Xamarin.Forms.Maps.Android
{
    public class MapRenderer : ViewRenderer<Map, MapView>
    {
        Map observed;

        public MapRenderer(AContext context) : base(context)
        {
        }

        public GoogleMap NativeMap { get; private set; }

        // The map is ready once the element is set, as Google's callback comes after OnElementChanged.
        public override void SetElement(VisualElement element)
        {
            base.SetElement(element);
            if (NativeMap == null && Element != null)
            {
                NativeMap = new GoogleMap();
                OnMapReady(NativeMap);
            }
        }

        protected override MapView CreateNativeControl() => new MapView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);
            if (NativeMap != null)
            {
                ObservePins();
            }
        }

        protected virtual void OnMapReady(GoogleMap map)
        {
            ObservePins();
        }

        protected virtual MarkerOptions CreateMarker(Pin pin)
        {
            return new MarkerOptions()
                .SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude))
                .SetTitle(pin.Label)
                .SetSnippet(pin.Address);
        }

        void ObservePins()
        {
            if (observed != null)
            {
                observed.Pins.CollectionChanged -= OnPinsChanged;
            }
            observed = Element;
            if (observed != null)
            {
                observed.Pins.CollectionChanged += OnPinsChanged;
            }
            AddMarkers();
        }

        void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e) => AddMarkers();

        /// <summary>
        /// Every pin change clears the whole map and adds a marker for each pin again, where
        /// Xamarin.Forms.Maps adds and removes only the changed pins' markers.
        /// </summary>
        void AddMarkers()
        {
            NativeMap.Clear();
            foreach (var pin in observed?.Pins ?? new ObservableCollection<Pin>())
            {
                NativeMap.AddMarker(CreateMarker(pin));
            }
        }
    }
}
