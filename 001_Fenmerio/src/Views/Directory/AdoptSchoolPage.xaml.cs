/*
 * Code-behind for a compiled XAML page deriving from BasePage; its constructor only loads the
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Directory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdoptSchoolPage : BasePage
    {
        public AdoptSchoolPage()
        {
            InitializeComponent();
        }
    }
}
