/*
 * Caches directories in Settings in the same fresh-or-fetch way, but every result is narrowed to
 * entries whose Type equals the filter.
 */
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
                // Exact equality, so a null filter matches only entries whose Type is null, not
                // every entry.
                return Settings.Directories.Where (x => x.Type == filter).ToList();
            }

            try {
                // The whole unfiltered list is stored, so one download serves every filter until
                // the data expires.
                Settings.Directories = (await Get()).ToList();
                Settings.LastPetitionDirectories = DateTime.Now;
                return await GetDirectories(filter);
            } catch (Exception ex)
            {
                if (ex is System.Net.WebException || ex is TaskCanceledException || ex is System.Net.Http.HttpRequestException)
                {
                    if (Settings.Directories != null)
                        return Settings.Directories.Where (x => x.Type == filter).ToList();
                }
                // Non-network failures, or network failures with nothing stored, are passed to the
                // caller.
                throw ex;
            }
        }
    }
}
