/*
 * Configures the inherited directory-search view model for teacher entries: a purple theme colour
 * taken from application resources, a search placeholder, a category-style list and a teacher-type
 * filter.
 */
using Fenmerio.ViewModels.Directory;
using System.Drawing;
using Xamarin.Forms;

namespace Fenmerio.Views.Directory
{
    public partial class TeacherInformationPage : BaseDirectorySearchPage
    {
        public TeacherInformationPage()
        {
            viewModel.ViewColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Purple"];
            viewModel.SearchPlaceholder = "Buscar en Comunicaciones Oficiales";
            viewModel.ListType = ListType.CATEGORY;
            viewModel.FilterDirectoryType = DirectoryType.TEACHER;
        }
    }
}
