/*
 * Shows the upcoming calendar events, up to ten from today onward, as rows in a grid. The
 * constructor wires one view model into the page, the static calendar view slot and the XAML
 * calendar control. On its first appearance the page loads all events behind a loader popup. Later
 * appearances rebuild the rows only when the view model reports that a refresh found changes.
 * ReloadCalendarEventsGrid keeps one grid row per event by reusing, adding or removing rows.
 */
using Plugin.Settings;
using Fenmerio.ViewModels.Calendar;
using Fenmerio.Views.Calendar.ComponentView;
using Fenmerio.Views.Commons;
using Fenmerio.Views.Home;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Fenmerio.Models;

namespace Fenmerio.Views.Calendar
{
    public partial class CalendarPage : BasePage, ICalendarPage
    {

        private readonly CalendarViewModel calendarViewModel;

        public CalendarPage()
        {
            calendarViewModel = new CalendarViewModel(this);
            BindingContext = calendarViewModel;
            // Assigned before InitializeComponent builds the XAML controls.
            CalendarView.calendarViewModel = calendarViewModel;

            InitializeComponent();

            // The named calendar control exists only after InitializeComponent, so this must
            // follow it.
            calendar.calendarPage = this;
        }

        private bool firstLoad = true;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (firstLoad)
            {
                var popUpPage = new CustomLoaderPage();
                await Navigation.PushPopupAsync(popUpPage, true);

                await calendarViewModel.LoadCalendarEvents();

                ReloadCalendarEventsGrid(calendarViewModel.GetEventsFiltered(DateTime.Today, DateTime.MaxValue)?.Take(10).ToList());

                await Navigation.RemovePopupPageAsync(popUpPage, true);
            }
            else
            {
                bool refreshNeeded = await calendarViewModel.RefreshCalendarEventsAsync();

                if (refreshNeeded)
                {
                    var popUpPage = new CustomLoaderPage();
                    await Navigation.PushPopupAsync(popUpPage, true);

                    ReloadCalendarEventsGrid(calendarViewModel.GetEventsFiltered(DateTime.Today, DateTime.MaxValue)?.Take(10).ToList());

                    await Navigation.RemovePopupPageAsync(popUpPage, true);
                }
            }
            
            // Cleared only after the awaited loading finishes.
            firstLoad = false;
        }

        /// <summary>
        /// Example: with 3 rows and 5 events, rows 0–2 are refreshed in place and rows 3–4 are
        /// appended. With 5 rows and 2 events, rows 0–1 are refreshed and rows 4, 3 and 2 are
        /// removed.
        /// </summary>
        public void ReloadCalendarEventsGrid(List<Events> events)
        {
            int rowsNumber = gridNotifications.RowDefinitions.Count;
            int eventsNumber = events.Count;

            try
            {

                // Assumes child i is the CalendarPageEventRow placed in row i.
                for (int i = 0; i < Math.Min(rowsNumber, eventsNumber); i++)
                {
                    CalendarPageEventRow eventRow = (CalendarPageEventRow)gridNotifications.Children[i];
                    eventRow.IsNotLastEvent = !(i == eventsNumber - 1);
                    eventRow.RefreshCalendarPageEventRow(events[i]);
                }

                for (int i = rowsNumber; i < eventsNumber; ++i)
                {
                    CalendarPageEventRow eventRow = new CalendarPageEventRow(events[i])
                    {
                        IsNotFirstEvent = i != 0,
                        IsNotLastEvent = !(i == eventsNumber - 1)
                    };

                    gridNotifications.RowDefinitions.Add(new RowDefinition() { Height = 80 });
                    gridNotifications.Children.Add(eventRow, 0, i);
                }

                // Removes from the end so that removing a row does not shift the indexes of rows
                // still to be visited.
                for (int i = rowsNumber - 1; i >= eventsNumber; --i)
                {
                    gridNotifications.Children.RemoveAt(i);
                    gridNotifications.RowDefinitions.RemoveAt(i);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[CALENDAR EVENTS DETAILS] " + ex.Message);
            }
        }

    }
}
