/*
 * Contract for a calendar page to redraw its events grid from a given event list.
 */
using System.Collections.Generic;

namespace Fenmerio.Views.Calendar
{
    public interface ICalendarPage
    {
        void ReloadCalendarEventsGrid(List<Models.Events> events);
    }
}
