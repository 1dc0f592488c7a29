/*
 * Backs the calendar page. Events are loaded through CalendarEventsService, filtered to a date
 * range in date order, and pushed to the page. A heading is also set that counts the matches and
 * names the week of the range's start. Events must be filled by LoadCalendarEvents or
 * RefreshCalendarEventsAsync before a range is filtered.
 */
using Fenmerio.Models;
using Fenmerio.Services;
using Fenmerio.Views.Calendar;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Fenmerio.ViewModels.Calendar
{
    public class CalendarViewModel : BasePageViewModel
    {
        private readonly CalendarEventsService calendarEventsService;
        private string labelResults;
        private List<Events> events;

        /// <summary>
        /// The page receives each filtered list through ReloadCalendarEventsGrid.
        /// </summary>
        public ICalendarPage calendarPage;

        public string LabelResults
        {
            get => labelResults;
            set => SetProperty(ref labelResults, value);
        }

        public List<Events> Events
        {
            get => events;
            set => SetProperty(ref events, value);
        }

        public CalendarViewModel(ICalendarPage page)
        {
            calendarPage = page;
            calendarEventsService = new CalendarEventsService();
            LabelResults = "Próximas fechas";
        }

        public async Task LoadCalendarEvents()
        {
            Events = await calendarEventsService.GetCalendarEvents();
        }

        public void SetEventsOnView(DateTime from, DateTime to)
        {
            calendarPage.ReloadCalendarEventsGrid(GetEventsFiltered(from, to));
        }

        internal List<Events> GetEventsFiltered(DateTime from, DateTime to)
        {
            // Only date parts are compared, so both ends are whole inclusive days, e.g. a range
            // from Monday 15:00 to Sunday 09:00 keeps events at any hour on Monday and on Sunday.
            List< Events > eventsFiltered = Events.FindAll(p => p.Date.Date >= from.Date && p.Date.Date <= to.Date).OrderBy(p => p.Date).ToList();

            //Set labelResults
            SetResultsLabelInView(from, to, eventsFiltered?.Count);

            return eventsFiltered;
        }

        public async Task<bool> RefreshCalendarEventsAsync()
        {
            
            // Null means the stored events are still fresh or none could be loaded; the current
            // list is kept and false is returned.
            var calendarEvents = await calendarEventsService.ReloadCalendarEvents();
            if (calendarEvents != null)
            {
                Events = calendarEvents;
                return true;
            }
            return false;
        }

        void SetResultsLabelInView(DateTime from, DateTime to, int? results = 0)
        {
            string finalLabel = "";
            var dfi = DateTimeFormatInfo.CurrentInfo;
            // The week number follows the current culture's week rule and first day of week, taken
            // from the range's start date.
            var weekNumber = dfi.Calendar.GetWeekOfYear(from, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);

            if (results == 0) 
            {
                finalLabel = string.Format("No hay resultados para la semana {0} del año", weekNumber);
            }
            else
            {
                // A plural suffix only when the count is not one, e.g. 1 resultado, 3 resultados.
                var resultsMessage = $"resultado{(results == 1 ? "" : "s")}"; 
                finalLabel = string.Format("{0} {1} para la semana {2} del año", results, resultsMessage, weekNumber);
            }
            // A range ending on DateTime.MaxValue's date is the open-ended upcoming view, and its
            // heading stays fixed whatever the count.
            if (to.Date == DateTime.MaxValue.Date ) LabelResults = "Próximas fechas";
            else LabelResults = finalLabel;
            
        }
    }
}
