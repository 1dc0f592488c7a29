/*
 * Holds the bindable state of a directory search screen, such as colour, placeholder, list mode,
 * visibility flags and the loaded entries. Entries of FilterDirectoryType are loaded through
 * DirectoryService. DirectoryGroup is an observable collection of entries with a label and a
 * circle flag, and ListSourceGroup holds a list of these groups.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Fenmerio.Configuration;
using Fenmerio.Models;
using Fenmerio.Services;

namespace Fenmerio.ViewModels.Directory
{
    public class BaseDirectorySearchViewModel : BasePageViewModel
    {
        private Color viewColor;
        private IEnumerable<Directories> listSource;
        private List<DirectoryGroup> listSourceGroup;
        private string searchPlaceholder;
        private ListType listType;
        /// <summary>
        /// Writing these public fields directly bypasses the setters below and their SetProperty
        /// call.
        /// </summary>
        public bool circleVisible;
        public bool initialsVisible;
        public bool footerVisible;

        public Color ViewColor
        {
            get => viewColor;
            set => SetProperty(ref viewColor, value);
        }

        public IEnumerable<Directories> ListSource
        {
            get => listSource;
            set => SetProperty(ref listSource, value);
        }

        
        public List<DirectoryGroup> ListSourceGroup
        {
            get => listSourceGroup;
            set => SetProperty(ref listSourceGroup, value);
        }

        public string SearchPlaceholder
        {
            get => searchPlaceholder;
            set => SetProperty(ref searchPlaceholder, value);
        }

        public ListType ListType
        {
            get => listType;
            set => SetProperty(ref listType, value);
        }

        public bool CircleVisible
		{
			get => circleVisible;
			set => SetProperty(ref circleVisible, value);
		}        

		public bool InitialsVisible
		{
			get => initialsVisible;
			set => SetProperty(ref initialsVisible, value);
		}
        
        public bool FooterVisible
		{
			get => footerVisible;
			set => SetProperty(ref footerVisible, value);
		}
        /// <summary>
        /// Set before ListDirectory is called; it is matched exactly against each entry's Type.
        /// </summary>
        public string FilterDirectoryType { get; set; }

        readonly DirectoryService directoryService = new DirectoryService();

        public BaseDirectorySearchViewModel()
        {
            // New screens start in alphabetic mode.
            ListType = ListType.ALPHABETIC;
        }

        public async Task ListDirectory(){
            // Failures that DirectoryService rethrows reach the caller here, and ListSource keeps
            // its old value.
            ListSource = await directoryService.GetDirectories(FilterDirectoryType);
            // The footer is only switched on here; an empty result leaves it as it was.
            if (listSource.Count() > 0)
            {
                FooterVisible = true;
            }
        }
    }

    public class DirectoryGroup : ObservableCollection<Directories>
    {
        public string LabelGroup { get; set; }
        public bool CircleVisible { get; set; }

        public DirectoryGroup()
        {
            // Groups show their circle unless a caller turns it off.
            CircleVisible = true;
        }
    }

    

}
