using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Fenmerio.Configuration;
using Fenmerio.Models;

namespace Fenmerio.Services
{
    public class DirectoryService : BaseService<Directories>
    {
        public DirectoryService() { }

        public async Task<List<Directories>> GetDirectories(string filter = null)
        {
            if (!CacheExpirated(Settings.LastPetitionDirectories)) {
                // The cache holds every type, and the filter is applied on read, so one fetch
                // serves all directory types.
                return Settings.Directories.Where (x => x.Type == filter).ToList().ToList();
            }

            try {
                Settings.Directories = (await Get()).ToList();
                Settings.LastPetitionDirectories = DateTime.Now;
                return await GetDirectories(filter);
            } catch (Exception ex)
            {
                var webException = ex as System.Net.WebException;
                var timeOutException = ex as System.Threading.Tasks.TaskCanceledException;
                var httpRequestException = ex as System.Net.Http.HttpRequestException;

                if (webException != null || timeOutException != null || httpRequestException != null)
                {
                    // Network failures fall back to the cache; any other failure is passed on to
                    // the caller.
                    if (Settings.Directories != null)
                        return Settings.Directories.Where (x => x.Type == filter).ToList();
                }
                throw ex;
            }
        }
    }
}
