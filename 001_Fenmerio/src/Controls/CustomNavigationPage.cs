/*
 * Extends NavigationPage with a bindable PageTitle string that defaults to empty and binds
 * one-way, so bindings carry values only from their source into the page.
 */
using Xamarin.Forms;

namespace Fenmerio.Controls
{
    public class CustomNavigationPage : NavigationPage
    {
        /// <summary>
        /// Because the default is string.Empty rather than null, the getter's cast returns an empty
        /// string until a value is set.
        /// </summary>
        public static readonly BindableProperty PageTitleProperty =
            BindableProperty.Create(
                nameof(PageTitle),
                typeof(string),
                typeof(CustomNavigationPage),
                string.Empty,
                defaultBindingMode: BindingMode.OneWay);

        public string PageTitle
        {
            get { return (string)GetValue(PageTitleProperty); }
            set { SetValue(PageTitleProperty, value); }
        }

        public CustomNavigationPage()
        {
        }
    }
}
