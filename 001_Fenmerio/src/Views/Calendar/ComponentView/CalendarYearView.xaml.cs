/*
 * Lays out the twelve months of the reference date's year as selectable cells in a grid. When a
 * month is chosen, every cell is unselected and the calendar page redraws its events for that
 * whole month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenmerio.ViewModels.Calendar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Calendar.ComponentView
{
    public partial class CalendarYearView : Grid
    {
        private DateTime ReferenceDate;
        private CalendarViewModel calendarViewModel;

        private List<CalendarMonthCell> calendarMonthCells;


        public CalendarYearView(DateTime referenceDate, CalendarViewModel viewModel)
        {
            InitializeComponent();

            calendarViewModel = viewModel;

            ReferenceDate = referenceDate;

            calendarMonthCells = new List<CalendarMonthCell>();

            for(var i = 1; i <= 12; i++)
            {
                calendarMonthCells.Add(new CalendarMonthCell(new DateTime(ReferenceDate.Year, i, 1), 
                    (DateTime arg) => OnSelectMonth(arg)));

                // Column (i-1)%3 and row (i-1)/3 give 3 columns and 4 rows, so May (i=5) lands at
                // column 1, row 1.
                this.Children.Add(calendarMonthCells.Last(), (i - 1) % 3, (i - 1) / 3);
            }

        }


        private void OnSelectMonth(DateTime date)
        {
            foreach (var cell in calendarMonthCells)
            {
                cell.UnselectMonth();
            }

            Console.WriteLine($"{date.Month}/{date.Year}");
            // The range runs from day 1 to DaysInMonth, for example 1 to 29 for February in a leap
            // year.
            calendarViewModel.calendarPage.ReloadCalendarEventsGrid(
                calendarViewModel.GetEventsFiltered(new DateTime(date.Year, date.Month, 1), new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month))));
 
        }
    }
}
