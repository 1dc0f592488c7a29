/*
 * Sets up the shared directory search page to list office directory entries alphabetically, with
 * initials shown, a blue accent and a Spanish search hint.
 */
using Xamarin.Forms.Xaml;

using Fenmerio.ViewModels.Directory;

namespace Fenmerio.Views.Directory
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DirectoryPage : BaseDirectorySearchPage
	{
		public DirectoryPage()
		{
			viewModel.InitialsVisible = true;
			// Needs a running Application.Current whose resources hold a Blue color.
			viewModel.ViewColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Blue"];
			viewModel.SearchPlaceholder = "Buscar en Directorio de Oficinas";
			viewModel.ListType = ListType.ALPHABETIC;
			viewModel.FilterDirectoryType = DirectoryType.DIRECTORY;
		}
	}
}
