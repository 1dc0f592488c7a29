/*
 * Shows one calendar event as a popup page: the constructor copies the event's icon, date, title
 * and description into the XAML controls once, and ClosePopUp removes this page from the popup
 * stack with animation.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Fenmerio.Models;
using System.Globalization;

namespace Fenmerio.Views.Calendar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventModalPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        public EventModalPopUp(Events _event)
        {
            BindingContext = this;
            InitializeComponent();
            imageEvent.Source = !string.IsNullOrEmpty(_event.Icon) ? _event.Icon : "file";
            // Builds the day and the Spanish month name, e.g. day 5 of March gives "5 / marzo",
            // which the next line title-cases to "5 / Marzo".
            lblDate.Text = _event.Date.Day + " / " + _event.Date.ToString("MMMM", new CultureInfo("es-ES"));
            lblDate.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(lblDate.Text);
            lblTitle.Text = _event.Title;
            lblDescription.Text = _event.Description;
        }

        void ClosePopUp(object sender, EventArgs e)
        {
            Navigation.RemovePopupPageAsync(this, true);
        }
    }
}
