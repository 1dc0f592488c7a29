/*
 * Sets up the shared directory search page to list parent entries alphabetically, with its own
 * color and placeholder.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Directory {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ParentInformationPage : BaseDirectorySearchPage {
		public ParentInformationPage () {
            viewModel.ViewColor = (Color) Application.Current.Resources["ColorInfoParents"];
			viewModel.SearchPlaceholder = "Buscar en Estudiantes y Comunidad";
            viewModel.ListType = ViewModels.Directory.ListType.ALPHABETIC;
            viewModel.FilterDirectoryType = DirectoryType.PARENT;

		}
	}
}
