/*
 * Renders one square of the month grid, 40×36, as a frame with corner radius 18 around a centered
 * label. The selected look fills the frame with the GreenCalendarDay resource and turns the text
 * white, and SetUnselectedCell returns it to a transparent fill with TextCellColor text. The cell
 * keeps no selected flag, so whoever owns the cells must unselect the previous one. IsEventDay
 * draws a green ring, setting IsToday to true selects the cell, and GetDate reads the day back
 * from the label.
 */
using System;
using Xamarin.Forms;

namespace Fenmerio.Views.Calendar.ComponentView
{
    /// <summary>
    /// One cell of the month grid: a weekday name or a day number. A day built with an action
    /// calls it when tapped and then shows itself selected.
    /// </summary>
    public class CalendarCell : ContentView
    {
        readonly Label label;
        readonly Frame frame;
        readonly Action<CalendarCell> action;
        Color textCellColor = Color.FromHex("#4a4a4a");
        bool isEventDay;
        bool isToday;

        public Color TextCellColor
        {
            get => textCellColor;
            set { textCellColor = value; label.TextColor = value; }
        }

        public bool IsDayNameCell { get; set; }

        public bool IsEventDay
        {
            get => isEventDay;
            set { isEventDay = value; frame.BorderColor = value ? (Color)Application.Current.Resources["GreenCalendarDayCircle"] : Color.Transparent; }
        }

        public bool IsCurrentMonth { get; set; } = true;

        public bool IsToday
        {
            get => isToday;
            set { isToday = value; if (value) SetSelectedCell(); }
        }

        public int Month { get; set; }

        public int Year { get; set; }

        /// <summary>
        /// Parses the label text as the day. A weekday-name cell throws FormatException, and a cell
        /// whose Month or Year is still 0 throws ArgumentOutOfRangeException; for example, text
        /// "31" with Month 0 throws.
        /// </summary>
        public DateTime GetDate => new DateTime(Year, Month, int.Parse(label.Text));

        public CalendarCell(string text) : this(text, null)
        {
        }

        public CalendarCell(string text, Action<CalendarCell> action)
        {
            this.action = action;
            WidthRequest = 40;
            HeightRequest = 36;
            label = new Label { Text = text, TextColor = textCellColor, FontSize = 14, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            frame = new Frame { Content = label, Padding = 0, CornerRadius = 18, HasShadow = false, BorderColor = Color.Transparent, BackgroundColor = Color.Transparent };
            Content = frame;

            if (action != null)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) =>
                {
                    // The action runs first, so an owner that clears every cell inside it still
                    // leaves this one selected.
                    this.action(this);
                    SetSelectedCell();
                };
                GestureRecognizers.Add(tap);
            }
        }

        void SetSelectedCell()
        {
            frame.BackgroundColor = (Color)Application.Current.Resources["GreenCalendarDay"];
            label.TextColor = Color.White;
        }

        public void SetUnselectedCell()
        {
            frame.BackgroundColor = Color.Transparent;
            label.TextColor = textCellColor;
        }
    }
}
