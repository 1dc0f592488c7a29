/*
 * Sets up the shared directory search page to list emergency entries alphabetically, with the
 * emergencies color and a Spanish search hint.
 */
using Xamarin.Forms.Xaml;

using Fenmerio.ViewModels.Directory;

namespace Fenmerio.Views.Directory
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmergencyGuidePage : BaseDirectorySearchPage
	{
		public EmergencyGuidePage()
		{
			// InitialsVisible is not set here, unlike on the office directory page.
			viewModel.ViewColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ColorEmergencies"];
			viewModel.SearchPlaceholder = "Buscar en Manejo de Emergencias";
			viewModel.ListType = ListType.ALPHABETIC;
			viewModel.FilterDirectoryType = DirectoryType.EMERGENCY;
		}
	}
}
