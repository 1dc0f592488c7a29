/*
 * Builds one letter section of an alphabetic directory list: a letter header in a coloured circle,
 * then one tappable row per entry showing its title above a divider line. Tapping a row hands that
 * entry to the caller's callback. ShowItemMatchPattern filters the rows by title substring and
 * hides the whole section when no row matches.
 */
using Fenmerio.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Directory.Views
{
    public partial class AlphabeticListBaseViewItem : ContentView
    {
        public AlphabeticListBaseViewItem(string letter, List<Directories> itemsSource, Xamarin.Forms.Color viewColor, Action<Directories> callback)
        {
            InitializeComponent();

            lblLetterSeparator.Text = letter;
            circleLetter.BackgroundColor = viewColor;

            foreach (Directories c in itemsSource)
            {
                var stackItem = new Xamarin.Forms.StackLayout
                {
                    Spacing = 0,
                    MinimumHeightRequest = 65,
                    HorizontalOptions = LayoutOptions.Fill,
                };

                var labelName = new Label
                {
                    HeightRequest = 65,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(30, 0, 0, 0),
                    Text = c.Title,
                    FontSize = 17,
                    TextColor = Xamarin.Forms.Color.FromHex("#1E1E1E"),
                    FontAttributes = FontAttributes.None
                };

                var boxLine = new BoxView { HeightRequest = 1, Color = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["GrayFont"], HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.End };

                // Each recognizer carries its own entry as CommandParameter, so the one shared
                // callback learns which row was tapped.
                TapGestureRecognizer tapGestureRecognizerSrv = new TapGestureRecognizer
                {
                    NumberOfTapsRequired = 1,
                    CommandParameter = c,
                    Command = new Command<Directories>(callback)
                };

                stackItem.GestureRecognizers.Add(tapGestureRecognizerSrv);

                stackItem.Children.Add(labelName);
                stackItem.Children.Add(boxLine);

                stackItemsList.Children.Add(stackItem);
            }
        }

        public void ShowItemMatchPattern(string pattern)
        {
            var counter = 0;

            // The cast relies on every child being a StackLayout, which holds because the
            // constructor adds only those.
            foreach (StackLayout item in stackItemsList.Children)
            {
                if (string.IsNullOrEmpty(pattern))
                    item.IsVisible = true;
                else
                {
                    // Each row holds exactly one Label, so counter rises at most once per hidden
                    // row.
                    foreach (View v in item.Children)
                    {
                        if (v is Label label)
                        {
                            // Contains is ordinal and case-sensitive: the pattern "math" hides a
                            // row titled "Math Department".
                            item.IsVisible = label.Text.Contains(pattern);

                            if (!item.IsVisible)
                            {
                                counter++;
                            }
                        }
                    }
                }
            }

            // counter counts hidden rows, e.g. 3 rows with 3 hidden gives 3 < 3, false, so the
            // section hides. An empty pattern leaves counter at 0, so any section with rows shows.
            viewMain.IsVisible = counter < stackItemsList.Children.Count;
        }
    }
}
