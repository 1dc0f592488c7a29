/*
 * Returns regions from the Settings cache while it is fresh. Otherwise it fetches them unfiltered,
 * stores them with the fetch time and reads them back through the cache path. Network failures
 * fall back to the stored list, unsorted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Fenmerio.Configuration;
using Fenmerio.Models;

namespace Fenmerio.Services
{
    public class RegionService : BaseService<Regions>
    {
        public async Task<List<Regions>> GetRegions()
        {

            if (!CacheExpirated(Settings.LastPetitionRegions))
            {
                return Settings.Regions.ToList();
            }

            try
            {
                Settings.Regions = (await Get(null)).ToList();
                // The timestamp is set only after the list is stored, so a failed fetch leaves the
                // cache expired and the next call tries again.
                Settings.LastPetitionRegions = System.DateTime.Now;

                return await GetRegions();

            }
            catch (System.Exception exc)
            {
                if (exc is WebException || exc is System.Threading.Tasks.TaskCanceledException ||
                    exc is HttpRequestException)
                {
                    if (Settings.Regions != null)
                    {
                        return Settings.Regions;
                    }

                }

                throw (exc);

            }
        }
    }
}
