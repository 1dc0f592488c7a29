/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Map
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchoolMapView : ContentView
    {
        public SchoolMapView()
        {
            // Builds the XAML-declared elements; named children stay null until this runs.
            InitializeComponent ();
        }
    }
}
