/*
 * Shows a detail card for one school map pin. The constructor copies the school's fields from the
 * pin into bindable properties and binds the view to itself. It then places the pin on the
 * embedded map, centers the map a little south of the pin, and picks a label style, caption and
 * icon from the pin's school type. Tap handlers open the phone dialer or the browser with the
 * copied phone and web page values, and they report failures through the page passed in. Closing
 * is left to the caller's action, which receives this view.
 */
using System;
using Plugin.Settings.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Map
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchoolMapDetailView : ContentView
    {
        /// <summary>
        /// The pin supplies both the school data and the map position. It is stored first, because
        /// every later step in the constructor reads from it.
        /// </summary>
        CustomPin customPin;

        Command closeCommand;
        /// <summary>
        /// The setter raises a change notification because the command is assigned after
        /// BindingContext is set, so the XAML binding must be told to pick it up.
        /// </summary>
        public Command CloseCommand
        {
            get => closeCommand;
            set
            {
                closeCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        string imageTypeSchool;
        public string ImageTypeSchool
        {
            get => imageTypeSchool;
            set
            {
                imageTypeSchool = value;
                OnPropertyChanged(nameof(ImageTypeSchool));
            }
        }

        string nameTypeSchool;
        public string NameTypeSchool
        {
            get => nameTypeSchool;
            set
            {
                nameTypeSchool = value;
                OnPropertyChanged(nameof(NameTypeSchool));
            }
        }

        string schoolName;
        public string SchoolName
        {
            get => schoolName;
            set
            {
                schoolName = value;
                OnPropertyChanged(nameof(SchoolName));
            }
        }

        string textRector;
        public string TextRector
        {
            get => textRector;
            set
            {
                textRector = value;
                OnPropertyChanged(nameof(TextRector));
            }
        }

        string rectorName;
        public string RectorName
        {
            get => rectorName;
            set
            {
                rectorName = value;
                OnPropertyChanged(nameof(RectorName));
            }
        }

        string schoolStreetAddress;
        public string SchoolStreetAddress
        {
            get => schoolStreetAddress;
            set
            {
                schoolStreetAddress = value;
                OnPropertyChanged(nameof(SchoolStreetAddress));
            }
        }

        string schoolCityAddress;
        public string SchoolCityAddress
        {
            get => schoolCityAddress;
            set
            {
                schoolCityAddress = value;
                OnPropertyChanged(nameof(SchoolCityAddress));
            }
        }

        string schoolPhone;
        public string SchoolPhone
        {
            get => schoolPhone;
            set
            {
                schoolPhone = value;
                OnPropertyChanged(nameof(SchoolPhone));
            }
        }

        string schoolWebPage;
        public string SchoolWebPage
        {
            get => schoolWebPage;
            set
            {
                schoolWebPage = value;
                OnPropertyChanged(nameof(SchoolWebPage));
            }
        }

        Style colorTypeSchool;
        public Style ColorTypeSchool
        {
            get => colorTypeSchool;
            set
            {
                colorTypeSchool = value;
                OnPropertyChanged(nameof(ColorTypeSchool));
            }
        }

        /// <summary>
        /// Used only to show alerts when a phone call or browser launch throws.
        /// </summary>
        IBasePage Page;

        public SchoolMapDetailView(Action<SchoolMapDetailView> closeAction, CustomPin customPin, IBasePage page)
        {
            this.customPin = customPin;

            // Set before InitializeComponent so XAML bindings resolve against this view's own
            // properties. Each setter below then raises a notification that refreshes the bound
            // controls.
            BindingContext = this;

            InitializeComponent();
            Page = page;

            SchoolName = this.customPin.schools.Name;
            SchoolStreetAddress = this.customPin.schools.Region;
            SchoolCityAddress = this.customPin.schools.City;
            // A null or empty phone, rector name or web page becomes "". Name, Region and City are
            // copied as they are, so they may stay null.
            SchoolPhone = (!string.IsNullOrEmpty(this.customPin.schools.Phone)) ? this.customPin.schools.Phone : "";
            RectorName = (!string.IsNullOrEmpty(this.customPin.schools.RectorName)) ? this.customPin.schools.RectorName : "";
            SchoolWebPage = (!string.IsNullOrEmpty(this.customPin.schools.WebPage)) ? this.customPin.schools.WebPage : "";

            this.BackgroundColor = Color.Transparent;

            // The command hands this view to the caller's action, and the caller decides how to
            // dismiss it.
            CloseCommand = new Command(() => closeAction(this));
            // The same pin is added to the control's custom pin list and to its standard Pins
            // list.
            Map.CustomPins.Add(customPin);
            Map.Pins.Add(customPin);

            // The visible radius is 1 km, or 1.5 km on Android.
            Distance distance = Distance.FromKilometers(1);
            if (Device.RuntimePlatform == Device.Android)
            {
                distance = Distance.FromKilometers(1.5);
            }
            // Moving the center 0.007 degrees of latitude south (about 0.78 km, at roughly 111 km
            // per degree) makes the pin appear above the middle of the map.
            Map.MoveToRegion(MapSpan.FromCenterAndRadius(
                new Position((customPin.Position.Latitude - 0.007), customPin.Position.Longitude), distance));

            // The school type is matched by exact, case-sensitive string comparison. Any other
            // value, including null, falls to the green style with the gray icon.
            if (this.customPin.TypeSchool == "Alianza")
            {
                ColorTypeSchool = (Style)Application.Current.Resources["LabelPink"];
                NameTypeSchool = "Escuela Alianza";
                ImageTypeSchool = "icon_point_pink_big";
            }
            else if (this.customPin.TypeSchool == "Refugio")
            {
                ColorTypeSchool = (Style)Application.Current.Resources["LabelPurple"];
                NameTypeSchool = "Escuela Refugio";
                ImageTypeSchool = "icon_point_purple_big";
            }
            else
            {
                ColorTypeSchool = (Style)Application.Current.Resources["LabelGreen"];
                NameTypeSchool = "Otras Escuelas";
                ImageTypeSchool = "icon_point_gray_big";
            }
        }

        void PhoneCall(System.Object sender, System.EventArgs e)
        {
            try
            {
                // When no phone was given, SchoolPhone is "" here. Any exception from the dialer
                // is turned into an alert instead of propagating.
                PhoneDialer.Open(SchoolPhone);
            }
            catch (Exception)
            {
                Page.ShowAlert("Ocurrió un error, intente nuevamente", "Aceptar", null);
            }
        }

        async void OpenBrowser(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The call is awaited inside the try, so a failure from the async browser launch
                // is caught here and shown as an alert rather than escaping this async void
                // handler.
                await Browser.OpenAsync(SchoolWebPage, BrowserLaunchType.SystemPreferred);
            }
            catch (Exception)
            {
                Page.ShowAlert("En estos momentos no se puede acceder a la página web solicitada", "Aceptar", null);
            }
        }
    }
}
