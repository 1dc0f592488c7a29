/*
 * Shows one calendar event as a row with a date label, title, icon and connector lines above and
 * below. Rows are either built from an event or built empty and filled later through
 * RefreshCalendarPageEventRow. Each path stores the event so a tap can open a popup for it. The
 * two boolean properties paint the connectors green or transparent, depending on whether the row
 * is the first or last in the list.
 */
using Newtonsoft.Json.Linq;
using Fenmerio.Models;
using Fenmerio.Views.Calendar;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Calendar
{
    public partial class CalendarPageEventRow : StackLayout
    {
        /// <summary>
        /// Defaults to true, so the top connector counts as visible unless the row is marked first.
        /// </summary>
        public static readonly BindableProperty IsNotFirstEventProperty = BindableProperty.Create(
           "IsNotFirstEvent",
           typeof(bool),
           typeof(CalendarPageEventRow),
           true,
           BindingMode.TwoWay);

       

        public bool IsNotFirstEvent
        {
            get { return (bool)GetValue(IsNotFirstEventProperty); }
            // The connector colours change only through this C# setter; a binding writes through
            // SetValue directly and leaves topLine unchanged.
            set
            {
                SetValue(IsNotFirstEventProperty, value);
                // Both BackgroundColor and Color are set so the line is fully hidden when
                // transparent.
                topLine.BackgroundColor = value ?
                    (Color)Application.Current.Resources["GreenCalendarMonth"] :
                    Color.Transparent;
                topLine.Color = value ?
                    (Color)Application.Current.Resources["GreenCalendarMonth"] :
                    Color.Transparent;
            }
        }

        public static readonly BindableProperty IsNotLastEventProperty = BindableProperty.Create(
      "IsNotLastEvent",
      typeof(bool),
      typeof(CalendarPageEventRow),
      true,
      BindingMode.TwoWay);


        public bool IsNotLastEvent
        {
            get { return (bool)GetValue(IsNotLastEventProperty); }
            set
            {
                SetValue(IsNotLastEventProperty, value);
                bottomLine.BackgroundColor = value ?
                    (Color)Application.Current.Resources["GreenCalendarMonth"] :
                    Color.Transparent;
                bottomLine.Color = value ?
                    (Color)Application.Current.Resources["GreenCalendarMonth"] :
                    Color.Transparent;
            }
        }

        public string Description { get; private set; }

        private Models.Events Event { get; set; }

        public CalendarPageEventRow()
        {
            // Markup bindings on this row resolve against the row itself.
            BindingContext = this;

            InitializeComponent();
        }

        public CalendarPageEventRow(Models.Events _event)
        {
            BindingContext = this;
            Event = _event;

            InitializeComponent();

            // The month name always comes from es-ES, then is title-cased with the current
            // culture; day 5 in March gives "5 / marzo" and then "5 / Marzo".
            lblDate.Text = _event.Date.Day + " / " + _event.Date.ToString("MMMM", new CultureInfo("es-ES"));
            lblDate.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(lblDate.Text);
            lblTitle.Text = _event.Title;
            Description = _event.Description;

            // A null or empty icon falls back to "file.png".
            imageEvent.Source = (!string.IsNullOrEmpty(_event.Icon) ? _event.Icon : "file.png");
        }

        /// <summary>
        /// Repeats the constructor's filling so an existing row can show a different event; the
        /// connector properties are left as they are.
        /// </summary>
        public void RefreshCalendarPageEventRow(Models.Events _event)
        {
            Event = _event;
            lblDate.Text = _event.Date.Day + " / " + _event.Date.ToString("MMMM", new CultureInfo("es-ES"));
            lblDate.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(lblDate.Text);
            lblTitle.Text = _event.Title;
            Description = _event.Description;

            imageEvent.Source = (!string.IsNullOrEmpty(_event.Icon) ? _event.Icon : "file.png");
        }

        private void Handle_Tapped(object sender, EventArgs e)
        {
            // Passes the last stored event, which is null for a row made by the parameterless
            // constructor and never refreshed.
            Navigation.PushPopupAsync(new EventModalPopUp(Event));
        }
    }
}
