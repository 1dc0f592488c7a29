/*
 * A Xamarin.Forms page that loads directory entries once through its view model and lays them out
 * as groups in a grouped list. While the data loads, a loader popup covers the screen. The entries
 * are grouped alphabetically, by category, or, in the default mode, with main entries grouped by
 * category ahead of the rest grouped by letter. Typing regroups only the entries whose titles
 * match. Selecting an entry opens a detail page chosen by the entry's type, and header cells show
 * or hide a letter circle according to their group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Fenmerio.Models;
using Fenmerio.ViewModels.Directory;
using Fenmerio.Views.Commons;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Directory
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BaseDirectorySearchPage : BasePage
	{
		/// <summary>
		/// Created and bound before InitializeComponent, so the XAML bindings resolve against it
		/// from the start.
		/// </summary>
		protected readonly BaseDirectorySearchViewModel viewModel;

		public BaseDirectorySearchPage()
		{
			viewModel = new BaseDirectorySearchViewModel();
			BindingContext = viewModel;

			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
            await InitDirectoriesList();
		}

        async Task InitDirectoriesList()
        {
            // OnAppearing runs each time the page shows, so this null check stops a return from a
            // detail page from fetching the entries again.
            if (viewModel.ListSource == null)
            {
                try
                {
                    await Navigation.PushPopupAsync(new CustomLoaderPage());
                    await viewModel.ListDirectory();
                    List(viewModel.ListSource);
                    await Navigation.PopPopupAsync();
                }
                catch (WebException webEx)
                {
                    // The loader was pushed before the fetch, so each failure path pops it before
                    // showing the alert.
                    await Navigation.PopPopupAsync();
                    ShowAlert("No se pudieron obtener los datos, compruebe su conexión a internet", "Aceptar");
                    Console.WriteLine("Exception Directories: " + webEx.Message);
                }
                catch (Exception ex)
                {
                    await Navigation.PopPopupAsync();
                    ShowAlert("Ocurrió un problema al obtener los datos, intente nuevamente más tarde", "Aceptar");
                    Console.WriteLine("Exception Directories: " + ex.Message);
                }
            }
        }

		void List(IEnumerable<Models.Directories> directories)
		{
            IEnumerable<IGrouping<string, Models.Directories>> groups = null;
			var listSourceGroup = new List<DirectoryGroup>();
			// Every branch below sets this before the group loop reads its Value.
			bool? circleVisible = null;

			if (viewModel.ListType == ListType.ALPHABETIC)
			{
				circleVisible = true;
                groups = directories.OrderBy(g=> g.Letter).GroupBy(g => g.Letter);
			}
			else if (viewModel.ListType == ListType.CATEGORY)
			{
				circleVisible = false;
                // Entries with a null or empty category are dropped, and the groups keep their
                // order of first appearance rather than being sorted.
                groups = directories.Where(w => !string.IsNullOrEmpty(w.Category)).GroupBy(g => g.Category);
			}
			else
			{
				circleVisible = true;

				// Main entries without a category fall out of both queries. For example, a main
				// entry with category "Admin" and a non-main entry with letter "B" yield the group
				// "Admin" (no circle) followed by "B" (circle).
				var first = directories.Where(w => !string.IsNullOrEmpty(w.Category) && w.Main == true).GroupBy(g => g.Category);
				groups = directories.Where(w => w.Main == false || w.Main == null ).GroupBy(g => g.Letter);
				foreach (var item in first)
				{
					var dGroup = new DirectoryGroup() { LabelGroup = item.Key };
					dGroup.CircleVisible = false;

					foreach (var x in item)
					{
						dGroup.Add(x);
					}

					listSourceGroup.Add(dGroup);
				}
			}

			foreach (var item in groups)
			{
				var directoryGroup = new DirectoryGroup() { LabelGroup = item.Key };
				directoryGroup.CircleVisible = circleVisible.Value;

				foreach (var group in item)
				{
					directoryGroup.Add(group);
				}

				listSourceGroup.Add(directoryGroup);
			}

			// Handed to the list once it is filled: a plain List tells the ListView of no later additions.
			viewModel.ListSourceGroup = listSourceGroup;
        }

        void Handle_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.FooterVisible = false;
			// Contains is case-sensitive, and empty text matches every title. The footer is shown
			// only when at least one entry matches.
			var directories = viewModel.ListSource.Where(w => w.Title.Contains(e.NewTextValue)).ToList();
            List(directories);
            
            if (directories.Count > 0)
                viewModel.FooterVisible = true;
        }

        void Handle_BindingContextChanged(object sender, EventArgs e)
        {
            // Any exception, such as a null binding context, falls back to the circle layout at
            // height 65.
            ViewCell viewCell = (ViewCell)sender;

            try
            {
                DirectoryGroup directory = (DirectoryGroup)viewCell.BindingContext;
                viewCell.FindByName<Frame>("circleLetter").IsVisible = directory.CircleVisible;

                if (directory.CircleVisible)
                    viewCell.Height = 65;
                else
                    viewCell.Height = 50;
            }
            catch (Exception)
            {
                viewCell.Height = 65;
                viewCell.FindByName<Frame>("circleLetter").IsVisible = true;    
            }
        }

        void GotoDetailPage(Models.Directories directories)
        {
            try
            {
                Page page = null;

                // Every detail page takes this page's Title. TEACHER and EMERGENCY entries hide
                // the icon and center the title, and PARENT entries need a PdfUrl.
                switch (directories.Type)
                {
                    case DirectoryType.DIRECTORY:
                        page = new DirectoryDetailPage(directories) { Title = Title };
                        break;
                    case DirectoryType.PARENT:
                        if (directories.PdfUrl == null)
                        {
                            ShowAlert("La información no se encuentra disponible en estos momentos", "Aceptar");
                            return;
                        }

                        page = new ParentInformationDetailPage(directories) { Title = Title };
                        break;
                    case DirectoryType.TEACHER:
                        page = new DirectoryDetailPage(directories) { Title = Title, IconVisible = false, IsTitleCentered = true };
                        break; 
                    case DirectoryType.EMERGENCY:
                        page = new DirectoryDetailPage(directories) { Title = Title, IconVisible = false, IsTitleCentered = true };
                        break;     
                    default:
                        page = new DirectoryDetailPage(directories) { Title = Title };
                        break;
                }

                Navigation.PushAsync(page);
            }
            catch (Exception)
            {
                ShowAlert("La información no se encuentra disponible en estos momentos", "Aceptar");
            }
        }

        void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var directory = e.SelectedItem as Models.Directories;
            // Clearing the selection lets the same row be tapped again. The clear fires this
            // handler once more with a null item, which the check below ignores.
            listDirectory.SelectedItem = null;

            if (directory != null)
                GotoDetailPage(directory);
        }
	}
}
