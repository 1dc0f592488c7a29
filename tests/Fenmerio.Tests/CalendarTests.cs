/*
 * Checks the app's calendar tab against events served as JSON: the month grid with its marked
 * days, the upcoming list, what tapping a day, a week row or a month arrow lists, the event popup,
 * and reloading once the cache has expired. Event builds the JSON for one event; Row, Week and
 * Title rebuild the text the screen should print for a week row, a week number and a month header,
 * so expectations follow the current date. OpenCalendar serves the events through Write, starts
 * the app at home and opens tab 3 before any assertion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenmerio.Configuration;
using Fenmerio.Views.Calendar.ComponentView;
using Xamarin.Forms;
using Xunit;

namespace Fenmerio.Tests
{
    public class CalendarTests : PhoneTest
    {
        /// <summary>
        /// Spanish month names, as the app prints them in headers and dates.
        /// </summary>
        static readonly string[] Months = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };
        static readonly string NL = System.Environment.NewLine;
        /// <summary>
        /// First is the first of the current month: Today less Day - 1 days, so the 17th goes back
        /// 16 days.
        /// </summary>
        static readonly DateTime Today = DateTime.Today, First = Today.AddDays(1 - Today.Day);

        /// <summary>
        /// The date uses the sortable format yyyy-MM-ddTHH:mm:ss; title and description go in
        /// unescaped, so they must hold no quotes or backslashes.
        /// </summary>
        static string Event(int id, DateTime date, string title, string description = "") =>
            $"{{\"id\":{id},\"title\":\"{title}\",\"description\":\"{description}\",\"date\":\"{date:s}\",\"type\":\"Actividad\",\"icon\":null}}";

        /// <summary>
        /// Goes back DayOfWeek days with Sunday as 0, so a Wednesday goes back 3 days to its
        /// Sunday.
        /// </summary>
        static DateTime WeekStart(DateTime day) => day.AddDays(-(int)day.DayOfWeek);

        // A week row as the phone prints it, Sunday first.
        static string Row(DateTime day) => string.Join("   ", Enumerable.Range(0, 7).Select(i => WeekStart(day).AddDays(i).Day));

        static int Week(DateTime day)
        {
            var dfi = DateTimeFormatInfo.CurrentInfo;
            // Uses the current culture's week rule and first day, so the expected week numbers
            // match the app's only if it counts weeks the same way.
            return dfi.Calendar.GetWeekOfYear(day, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
        }

        static string Title(DateTime month) => $"{Months[month.Month - 1]} {month.Year}";

        /// <summary>
        /// Collects CalendarCells through logical children without descending into a cell once
        /// found.
        /// </summary>
        static IEnumerable<CalendarCell> Cells(Element e) => e is CalendarCell c ? new[] { c } : ((IElementController)e).LogicalChildren.SelectMany(Cells);

        // Serves these events, starts the app and opens the calendar tab until it shows the text.
        string OpenCalendar(string text, params string[] events)
        {
            Write("Events", "[" + string.Join(",", events) + "]");
            StartAtHome();
            Phone.Tab(3);
            return Phone.WaitFor(text);
        }

        [Fact]
        public void MonthShowsItsGridAndTheNextTenDates()
        {
            // Eleven events from today at 9:00, titled A to K, plus one yesterday; only the ten
            // from A to J are expected as upcoming.
            var events = Enumerable.Range(0, 11).Select(i => Event(i + 2, Today.AddDays(i).AddHours(9), "Fecha " + (char)('A' + i))).Prepend(Event(1, Today.AddDays(-1), "Fecha pasada"));
            var screen = OpenCalendar("Fecha A", events.ToArray());

            // Rows are the blank days before the 1st plus the month's days, rounded up to whole
            // weeks: a 31-day month starting on Friday (5) needs (5 + 31 + 6) / 7 = 6 rows.
            int weeks = ((int)First.DayOfWeek + DateTime.DaysInMonth(Today.Year, Today.Month) + 6) / 7;
            var grid = new[] { $"[icon_arrow_prev]   {Title(Today)}   [icon_arrow_next]", "S   M   T   W   T   F   S" }
                .Concat(Enumerable.Range(0, weeks).Select(w => Row(First.AddDays(7 * w))));
            var upcoming = Enumerable.Range(0, 10).Select(i => $"(imagen) file.png{NL}{Today.AddDays(i).Day} / {Months[Today.AddDays(i).Month - 1]}{NL}Fecha {(char)('A' + i)}");
            // Header, day names, grid rows, the upcoming list and the footer must appear together
            // and in this order.
            Assert.Contains(string.Join(NL, grid.Append("Próximas fechas").Concat(upcoming).Append("(imagen) logo_footer")), screen);

            var cells = Phone.Run(() => Cells(Application.Current.MainPage).Where(c => !c.IsDayNameCell).Select(c => (Frame)c.Content)
                .Select(f => (Date: ((CalendarCell)f.Parent).GetDate, Ring: f.BorderColor != Color.Transparent, Selected: f.BackgroundColor != Color.Transparent, Grey: ((Label)f.Content).TextColor == Color.FromHex("#acacac"))).ToList());
            // Cells run over whole weeks from the Sunday on or before the 1st, so days of the
            // neighbouring months are included.
            Assert.Equal(Enumerable.Range(0, 7 * weeks).Select(i => WeekStart(First).AddDays(i)), cells.Select(c => c.Date));
            // A ring marks the days with events, yesterday to ten days ahead; only today is
            // filled; days outside the current month are grey.
            Assert.All(cells, c => Assert.Equal((c.Date >= Today.AddDays(-1) && c.Date <= Today.AddDays(10), c.Date == Today, c.Date.Month != Today.Month), (c.Ring, c.Selected, c.Grey)));
            // IsCurrentMonth is true for today's month and false for the same month a year back.
            Assert.Equal((true, false), Phone.Run(() => (new CalendarMonthCell(Today, _ => { }).IsCurrentMonth, new CalendarMonthCell(Today.AddYears(-1), _ => { }).IsCurrentMonth)));
        }

        [Fact]
        public void DayWeekAndMonthArrowsListTheirEvents()
        {
            DateTime fifteenth = First.AddDays(14), eighth = First.AddDays(7);
            // One day before the 15th, or after it when the 15th is a Sunday, so both events fall
            // in the 15th's Sunday-first week but on different days.
            var sameWeek = fifteenth.DayOfWeek == DayOfWeek.Sunday ? fifteenth.AddDays(1) : fifteenth.AddDays(-1);
            // The event 60 days ahead is the one shown in the upcoming list; the one three days
            // before the 1st falls in the previous month.
            OpenCalendar("Día de campo", Event(1, fifteenth.AddHours(10), "Feria de ciencias"), Event(2, sameWeek, "Visita al museo"),
                Event(3, Today.AddDays(60), "Día de campo"), Event(4, First.AddDays(-3), "Fecha anterior"));

            // Tapping a day lists only that day's events, under the number of its week.
            Phone.Tap("15");
            var screen = Phone.WaitFor($"1 resultado para la semana {Week(fifteenth)} del año");
            Assert.Contains("Feria de ciencias", screen);
            Assert.DoesNotContain("Visita al museo", screen);

            // Tapping the day's week row lists every event of that week.
            Phone.Tap(Row(fifteenth));
            screen = Phone.WaitFor($"2 resultados para la semana {Week(WeekStart(fifteenth))} del año");
            Assert.Contains("Visita al museo", screen);

            Phone.Tap(Row(eighth));
            screen = Phone.WaitFor($"No hay resultados para la semana {Week(WeekStart(eighth))} del año");
            Assert.DoesNotContain("Feria de ciencias", screen);
            // Tapping the same row again brings back the upcoming list.
            Phone.Tap(Row(eighth));
            Assert.Contains("Día de campo", Phone.WaitFor("Próximas fechas"));

            Phone.Tap("icon_arrow_prev");
            screen = Phone.WaitFor(Title(First.AddMonths(-1)));
            Assert.All(new[] { "Fecha anterior", "Feria de ciencias", "Visita al museo", "Día de campo" }, t => Assert.Contains(t, screen));
            Phone.Tap("icon_arrow_next");
            // Two taps from the previous month reach the next one.
            Phone.Tap("icon_arrow_next");
            screen = Phone.WaitFor(Title(First.AddMonths(1)));
            Assert.Contains("Día de campo", screen);
            Assert.DoesNotContain("Feria de ciencias", screen);
        }

        [Fact]
        public void EventRowOpensItsPopupAndTheIconClosesIt()
        {
            var day = Today.AddDays(2);
            OpenCalendar("Excursión al museo", Event(1, day.AddHours(8), "Excursión al museo", "Salida a las ocho desde la escuela."));

            Phone.Tap("Excursión al museo");
            var screen = Phone.WaitFor("[popup EventModalPopUp]");
            // The popup shows day and month, title and description, each indented by two spaces.
            Assert.Contains($"  {day.Day} / {Months[day.Month - 1]}{NL}  Excursión al museo{NL}  Salida a las ocho desde la escuela.", screen);

            Phone.Tap("icon_close_circle_blue");
            Phone.WaitUntil(s => !s.Contains("[popup"), what: "the popup closed");
        }

        [Fact]
        public void ComingBackAfterTheCacheExpiredReloadsTheEvents()
        {
            OpenCalendar("Primera fecha", Event(1, Today.AddDays(1), "Primera fecha"));
            Write("Events", "[" + Event(2, Today.AddDays(3), "Fecha nueva") + "]");
            // Counts the event requests made so far, to tell later whether coming back fetched
            // again.
            int asked = Requests.Count(r => r.StartsWith("GET /api/Events"));

            // Still fresh: coming back keeps the cached events.
            Phone.Tab(1);
            Phone.Tab(3);
            Assert.Contains("Primera fecha", Phone.Settle());
            Assert.Equal(asked, Requests.Count(r => r.StartsWith("GET /api/Events")));

            // The last fetch set to MinValue makes the cached events count as expired.
            Phone.Run(() => Settings.LastPetitionCalendarEvents = DateTime.MinValue);
            Phone.Tab(1);
            Phone.Tab(3);
            Assert.DoesNotContain("Primera fecha", Phone.WaitFor("Fecha nueva"));

            // Offline once the cache has expired, a new start shows the stored events.
            Phone.Dispose();
            StopApi();
            Settings.LastPetitionCalendarEvents = DateTime.MinValue;
            // The restart keeps the stored state, so the events fetched before the API stopped are
            // still there.
            Phone = StandInPhone.Phone.Start(freshInstall: false);
            Phone.WaitFor("== Noticias ==");
            Phone.Tab(3);
            Phone.WaitFor("Fecha nueva");
        }
    }
}
