/*
 * Shows a month grid of day cells and turns taps on days, weeks and the month arrows into filtered
 * event lists for the host page. When the view gets a parent, the shared view model loads events
 * and the grid is built. Building a month runs in three steps: SetCalendarDays fills a flat list
 * of cells, the six week rows are cleared when a month is redrawn, and DrawCalendar deals the
 * cells into rows seven at a time. ReferenceDate sets which month is shown, and SelectedDate
 * records the last chosen day cell.
 */
using Fenmerio.Models;
using Fenmerio.ViewModels.Calendar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Calendar.ComponentView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : StackLayout, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 240 and is changed from code only through the IsVisible6thWeek setter.
        /// </summary>
        public static readonly BindableProperty CalendarHeightProperty = BindableProperty.Create(nameof(CalendarHeight), typeof(double), typeof(CalendarView), 240d, BindingMode.TwoWay, null);
        public double CalendarHeight
        {
            get => (double)GetValue(CalendarHeightProperty);
            set => SetValue(CalendarHeightProperty, value);
        }

        public static readonly BindableProperty CurrentMonthLabelProperty = BindableProperty.Create(nameof(CurrentMonthLabel), typeof(string), typeof(CalendarView), string.Empty, BindingMode.TwoWay, null);
        public string CurrentMonthLabel
        {
            get => (string)GetValue(CurrentMonthLabelProperty);
            set => SetValue(CurrentMonthLabelProperty, value);
        }

        public static readonly BindableProperty IsVisible6thWeekProperty = BindableProperty.Create(nameof(IsVisible6thWeek), typeof(bool), typeof(CalendarView), false, BindingMode.TwoWay, null);
        public bool IsVisible6thWeek
        {
            get => (bool)GetValue(IsVisible6thWeekProperty);
            set
            {
                SetValue(IsVisible6thWeekProperty, value);
                // The height follows the row count: 280 when the sixth week is shown, 240 when
                // only five rows are used.
                CalendarHeight = (value ? 280d : 240d);
            }
        }

        /// <summary>
        /// Set on each measure pass in OnMeasure from the width available, not by callers.
        /// </summary>
        public static readonly BindableProperty SpacingCalendarDaysProperty = BindableProperty.Create(nameof(SpacingCalendarDays), typeof(double), typeof(CalendarView), 0.00, BindingMode.TwoWay, null);
        public double SpacingCalendarDays
        {
            get => (double)GetValue(SpacingCalendarDaysProperty);
            set => SetValue(SpacingCalendarDaysProperty, value);
        }

        public static readonly BindableProperty WeekMarkerColorProperty = BindableProperty.Create(nameof(WeekMarkerColor), typeof(Color), typeof(CalendarView), Color.Blue, BindingMode.TwoWay, null);
        public Color WeekMarkerColor
        {
            get => (Color)GetValue(WeekMarkerColorProperty);
            set => SetValue(WeekMarkerColorProperty, value);
        }

        /// <summary>
        /// A static field, so every CalendarView shares one view model and one event list.
        /// </summary>
        public static CalendarViewModel calendarViewModel = new CalendarViewModel(null);
        DateTime ReferenceDate = DateTime.Today;
        /// <summary>
        /// Must be set by the hosting page before any tap or month arrow, because each handler
        /// calls ReloadCalendarEventsGrid on it.
        /// </summary>
        public ICalendarPage calendarPage;
        List<CalendarCell> CalendarMonthDays;
        List<StackLayout> CalendarWeeks;
        /// <summary>
        /// The last chosen day cell. It starts as today's cell, and ShowEventsOnDay unselects it
        /// before replacing it.
        /// </summary>
        CalendarCell SelectedDate;

        public CalendarView()
        {
            // The view binds to itself, so the XAML reaches the bindable properties above
            // directly.
            BindingContext = this;
            InitializeComponent();
        }

        /// <summary>
        /// Events are awaited before any cell is built, because each cell's IsEventDay is read from
        /// calendarViewModel.Events when the cell is created.
        /// </summary>
        protected override async void OnParentSet()
        {
            await calendarViewModel.LoadCalendarEvents();
            base.OnParentSet();
            InitObjects();
            SetCalendarDaysName();
            SetCalendarDays();
            SetCalendarWeeks();
            DrawCalendar();
        }

        void InitObjects()
        {
            CalendarMonthDays = new List<CalendarCell>();
            CalendarWeeks = new List<StackLayout>();
        }

        void SetCalendarDaysName()
        {
            stackWeekDayLabel.Children.Add(new CalendarCell("S") { TextCellColor = Color.FromHex("#9dd6d3"), IsDayNameCell = true });
            stackWeekDayLabel.Children.Add(new CalendarCell("M") { TextCellColor = Color.FromHex("#9dd6d3"), IsDayNameCell = true });
            stackWeekDayLabel.Children.Add(new CalendarCell("T") { TextCellColor = Color.FromHex("#9dd6d3"), IsDayNameCell = true });
            stackWeekDayLabel.Children.Add(new CalendarCell("W") { TextCellColor = Color.FromHex("#9dd6d3"), IsDayNameCell = true });
            stackWeekDayLabel.Children.Add(new CalendarCell("T") { TextCellColor = Color.FromHex("#9dd6d3"), IsDayNameCell = true });
            stackWeekDayLabel.Children.Add(new CalendarCell("F") { TextCellColor = Color.FromHex("#9dd6d3"), IsDayNameCell = true });
            stackWeekDayLabel.Children.Add(new CalendarCell("S") { TextCellColor = Color.FromHex("#9dd6d3"), IsDayNameCell = true });
        }

        void SetCalendarDays()
        {
            CalendarMonthDays.Clear();

            // Primer día de mes de referencia
            DateTime firstDayOfMonth = ReferenceDate.AddDays(-(ReferenceDate.Day - 1));

            // Días en el mes de referencia
            int daysInMonth = DateTime.DaysInMonth(firstDayOfMonth.Year, firstDayOfMonth.Month);

            // Num. Día de la semana (primer día del mes)
            int num_firstDayOfWeek = (int)firstDayOfMonth.DayOfWeek;

            // Num. Día de la semana (último día del mes)
            int num_lastDayOfWeek = (int)(firstDayOfMonth.AddDays(daysInMonth - 1)).DayOfWeek;

            // Calcular días mes anterior
            for (int i = num_firstDayOfWeek; i > 0; i--)
            {
                // Leading cells belong to the previous month. January wraps back to December of
                // the prior year.
                int prevMonth = (ReferenceDate.Month == 1 ? 12 : ReferenceDate.Month - 1);
                int year = (prevMonth == 12 ? ReferenceDate.Year - 1 : ReferenceDate.Year);

                // Counts down so the cells come out in date order. With a first-of-month on
                // Wednesday (DayOfWeek 3), it adds the days at −3, −2 and −1.
                CalendarMonthDays.Add(new CalendarCell(firstDayOfMonth.AddDays(-i).Day.ToString())
                {
                    Month = prevMonth,
                    Year = year,
                    IsEventDay = calendarViewModel.Events.Exists(p => p.Date.Date == firstDayOfMonth.AddDays(-i).Date),
                    IsCurrentMonth = false,
                    TextCellColor = Color.FromHex("#acacac")
                });
            }

            // Calcular días mes actual
            for (int j = 1; j <= daysInMonth; j++)
            {
                // Only current-month cells receive ShowEventsOnDay as their callback. The leading
                // and trailing cells are built without it.
                CalendarCell Day = new CalendarCell(j.ToString(), ShowEventsOnDay) {
                    Month = ReferenceDate.Month,
                    Year = ReferenceDate.Year,
                    IsEventDay = calendarViewModel.Events.Exists(p => p.Date.Date == new DateTime(ReferenceDate.Year, ReferenceDate.Month, j).Date),
                    IsToday = (DateTime.Today.Day == j && DateTime.Today.Month == ReferenceDate.Month && DateTime.Today.Year == ReferenceDate.Year)
                };
                if (Day.IsToday)
                    SelectedDate = Day;
                CalendarMonthDays.Add(Day);
            }

            // Calcular días mes posterior
            for (int k = 1; k <= (6 - num_lastDayOfWeek); k++)
            {
                // Trailing cells fill the last row out to Saturday. December wraps forward to
                // January of the next year.
                int nextMonth = ReferenceDate.Month == 12 ? 1 : ReferenceDate.Month + 1;
                int year = nextMonth == 1 ? ReferenceDate.Year + 1 : ReferenceDate.Year;

                CalendarMonthDays.Add(new CalendarCell(k.ToString())
                {
                    Month = nextMonth,
                    Year = year,
                    IsEventDay = calendarViewModel.Events.Exists(p => p.Date.Date == new DateTime(year, nextMonth, k).Date),
                    IsCurrentMonth = false,
                    TextCellColor = Color.FromHex("#acacac")
                });
            }

        }

        void SetCalendarWeeks()
        {
            CalendarWeeks.Add(stack1stWeek);
            CalendarWeeks.Add(stack2ndWeek);
            CalendarWeeks.Add(stack3rdWeek);
            CalendarWeeks.Add(stack4thWeek);
            CalendarWeeks.Add(stack5thWeek);
            CalendarWeeks.Add(stack6thWeek);
        }

        void DrawCalendar()
        {
            // The cell total is always a whole number of weeks. A 31-day month starting on
            // Saturday gives 6 leading + 31 + 5 trailing = 42 cells, so the sixth row shows and
            // the height becomes 280.
            IsVisible6thWeek = CalendarMonthDays.Count == 42;
            // The month name is always formatted in Spanish, then title-cased with the device
            // culture, so "enero" becomes "Enero".
            CurrentMonthLabel = ReferenceDate.ToString("MMMM yyyy", new System.Globalization.CultureInfo("es-ES"));
            CurrentMonthLabel = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(CurrentMonthLabel);

            for (int i = 0; i < CalendarMonthDays.Count; i++)
            {
                // i / 7 picks the row. Cells 0–6 go to the first week, and cell 41 goes to the
                // sixth.
                CalendarWeeks[i / 7].Children.Add(CalendarMonthDays[i]);
            }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Takes 280 and the day-name row's horizontal margin away from the width, then splits
            // what is left into six gaps. For example, a width of 400 with a margin of 20 gives
            // (400 − 280 − 20) / 6 ≈ 16.7.
            SpacingCalendarDays = (widthConstraint - 280 - stackWeekDayLabel.Margin.HorizontalThickness) / 6;
            return base.OnMeasure(widthConstraint, heightConstraint);
        }

        void ShowEventsOnDay(CalendarCell cell)
        {
            // Null is possible when the shown month does not contain today, because no cell was
            // marked as selected then.
            if(SelectedDate != null)
                SelectedDate.SetUnselectedCell();
            SelectedDate = cell;
            calendarPage.ReloadCalendarEventsGrid(calendarViewModel.GetEventsFiltered(cell.GetDate, cell.GetDate));
        }

        void ClearStacksWeekChildren()
        {
            stack1stWeek.Children.Clear();
            stack2ndWeek.Children.Clear();
            stack3rdWeek.Children.Clear();
            stack4thWeek.Children.Clear();
            stack5thWeek.Children.Clear();
            stack6thWeek.Children.Clear();
        }

		void Handle_Tapped(object sender, EventArgs e)
		{
			StackLayout stackContainerWeek = (StackLayout)sender;
			// Tapping the week that is already marked hides the marker and switches the list back
			// to the next ten events from today.
			if (weekMarker.TranslationY == stackContainerWeek.Y && weekMarker.IsVisible)
			{
				weekMarker.IsVisible = false;
				calendarPage.ReloadCalendarEventsGrid(calendarViewModel.GetEventsFiltered(DateTime.Today.Date, DateTime.MaxValue.Date).Take(10).ToList());
			}
			else
			{
				weekMarker.IsVisible = true;
				weekMarker.TranslationY = stackContainerWeek.Y;
				// The first and last children of a row are its Sunday and Saturday cells, so the
				// filter covers that whole week, including days that fall in a neighbouring month.
				DateTime startDate = ((CalendarCell)stackContainerWeek.Children[0]).GetDate;
				DateTime endDate = ((CalendarCell)stackContainerWeek.Children[stackContainerWeek.Children.Count - 1]).GetDate;
				calendarPage.ReloadCalendarEventsGrid(calendarViewModel.GetEventsFiltered(startDate, endDate));
			}
		}

        void OnClicPreviousMonth(object sender, EventArgs e)
        {
            // AddMonths keeps the day of month where it can, but SetCalendarDays only uses the
            // month and year.
            ReferenceDate = ReferenceDate.AddMonths(-1);
            weekMarker.IsVisible = false;
            SetCalendarDays();
            // Clearing has to come before DrawCalendar. Otherwise the new cells would be appended
            // after the old month's cells in each row.
            ClearStacksWeekChildren();
            DrawCalendar();
            calendarPage.ReloadCalendarEventsGrid(calendarViewModel.GetEventsFiltered(new DateTime(ReferenceDate.Year, ReferenceDate.Month, 1), DateTime.MaxValue.Date).Take(10).ToList());
        }

        void OnClicNextMonth(object sender, EventArgs e)
        {
            ReferenceDate = ReferenceDate.AddMonths(1);
            weekMarker.IsVisible = false;
            SetCalendarDays();
            ClearStacksWeekChildren();
            DrawCalendar();
            calendarPage.ReloadCalendarEventsGrid(calendarViewModel.GetEventsFiltered(new DateTime(ReferenceDate.Year, ReferenceDate.Month, 1), DateTime.MaxValue.Date).Take(10).ToList());
        }
    }
}
