using Xamarin.Forms;

namespace Fenmerio.Views.Home
{
    /// <summary>
    /// Footer shown below the lists: the department's logo.
    /// </summary>
    public class FooterListNewsView : ContentView
    {
        public FooterListNewsView()
        {
            Content = new Image { Source = "logo_footer", HeightRequest = 60, Margin = new Thickness(0, 20) };
        }
    }
}
