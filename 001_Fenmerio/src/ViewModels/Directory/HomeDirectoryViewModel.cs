/*
 * Loads the directory entries matching FilterDirectoryType into a bindable list through
 * DirectoryService, without the search screen's extra display state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenmerio.Models;
using Fenmerio.Services;
using Xamarin.Forms;

namespace Fenmerio.ViewModels.Directory
{
    public class HomeDirectoryViewModel : BasePageViewModel
    {
        private IEnumerable<Directories> listSource;

        public IEnumerable<Directories> ListSource
        {
            get => listSource;
            set => SetProperty(ref listSource, value);
        }

        public string FilterDirectoryType { get; set; }

        readonly DirectoryService directoryService = new DirectoryService();

        public HomeDirectoryViewModel()
        {
            
        }

        public async Task ListDirectory()
        {
            // Failures that DirectoryService rethrows reach the caller, and ListSource keeps its
            // previous value.
            ListSource = await directoryService.GetDirectories(FilterDirectoryType);
        }
    }
}
