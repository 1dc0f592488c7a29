/*
 * Draws one month as a compact calendar inside a grid. The month name sits in a rounded marker
 * spanning row 0, and each day number is placed by weekday column and week row. The marker's
 * background doubles as the selection state: it is filled when the month is the current month or
 * has been tapped, and cleared through UnselectMonth. A tap on an unfilled cell reports the cell's
 * date to the caller's callback and then fills the marker.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Calendar.ComponentView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarMonthCell : ContentView
    {
        /// <summary>
        /// Receives ReferenceDate when an unselected cell is tapped.
        /// </summary>
        Action<DateTime> Callback;
        public DateTime ReferenceDate;
        public Frame MonthMarker;
        /// <summary>
        /// Reads selection from the marker's color, so it depends on CalculateWeeks having created
        /// MonthMarker first.
        /// </summary>
        public bool IsCurrentMonth => MonthMarker.BackgroundColor != Color.Transparent;

        public CalendarMonthCell(DateTime referenceDate, Action<DateTime> action)
        {
            InitializeComponent();
            Callback = action;
            ReferenceDate = referenceDate;
            // Must run before anything reads IsCurrentMonth, because it creates MonthMarker.
            CalculateWeeks();
            CreateTapGestureRecognizer();
        }

        void CalculateWeeks()
        {
            DateTime dayDate;
            // The weekday of day 1 decides where week rows break.
            var firstDayOfWeek = new DateTime(ReferenceDate.Year, ReferenceDate.Month, 1).DayOfWeek;
            int weekRow;

            MonthMarker = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true,
                HasShadow = false,
                Padding = 0,
                CornerRadius = 15,
                BorderColor = Color.Transparent,
                BackgroundColor = ReferenceDate.Month == DateTime.Today.Month && ReferenceDate.Year == DateTime.Today.Year ? (Color)Application.Current.Resources["GreenLight"] : Color.Transparent,
                Content = new Label
                {
                    FontSize = 14,
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Text = ReferenceDate.ToString("MMMM").Substring(0, 3).ToUpper(),
                    TextColor = (Color)Application.Current.Resources["GreenCalendarMonth"]
                },
            };

            gridCalendarMonth.Children.Add(MonthMarker, 0, 0);
            // Spanning all seven weekday columns puts the header above the whole month.
            Grid.SetColumnSpan(MonthMarker, 7);

            int DaysInMonthCount = DateTime.DaysInMonth(ReferenceDate.Year, ReferenceDate.Month);
            for (int i = 0; i < DaysInMonthCount; i++)
            {
                int d = i + 1;
                dayDate = new DateTime(ReferenceDate.Year, ReferenceDate.Month, d);
                // Columns use DayOfWeek, so Sunday is column 0. A day before the first day's
                // weekday has wrapped into a later week and moves down one extra row. For a month
                // starting Wednesday, day 1 (i=0) goes to row 1, day 5, a Sunday (i=4), goes to
                // row 2, and day 12 (i=11) goes to 11/7+2 = row 3.
                weekRow = (int)dayDate.DayOfWeek >= (int)firstDayOfWeek ? (i / 7) + 1 : (i / 7) + 2;

                if (dayDate == DateTime.Today)
                {
                    // Added before the day label so the label draws on top of the today highlight.
                    gridCalendarMonth.Children.Add(new Frame
                    {
                        IsClippedToBounds = true,
                        Padding = 0,
                        HasShadow = false,
                        BorderColor = Color.Transparent,
                        BackgroundColor = (Color)Application.Current.Resources["GreenLight"],
                        HeightRequest = 14,
                        WidthRequest = 14,
                        CornerRadius = 7,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    }, (int)dayDate.DayOfWeek, weekRow);
                }

                gridCalendarMonth.Children.Add(new Label { 
                    Text = d.ToString(),
                    FontSize = 10,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                }, (int)dayDate.DayOfWeek, weekRow);
            }
        }

        void CreateTapGestureRecognizer()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Command = new Command(OnTapMonthCell);
            tapGestureRecognizer.NumberOfTapsRequired = 1;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        void OnTapMonthCell()
        {
            if (!IsCurrentMonth)
            {
                // The callback runs before the marker is filled, so the fill happens after any
                // change the callback makes to this cell.
                Callback.Invoke(ReferenceDate);
                SetCurrentMonth();
            }
        }

        void SetCurrentMonth()
        {
            MonthMarker.BackgroundColor = (Color)Application.Current.Resources["GreenLight"];
        }

        public void UnselectMonth()
        {
            // Clearing the color is what makes IsCurrentMonth false and lets a later tap fire the
            // callback again.
            MonthMarker.BackgroundColor = Color.Transparent;
        }
    }
}
