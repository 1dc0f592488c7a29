/*
 * Follows the same cache-then-fetch flow as for regions, here for schools: fresh Settings data is
 * returned as is, and otherwise the server list replaces it and the fetch time is recorded.
 */
using System.Threading.Tasks;
using Fenmerio.Configuration;
using Fenmerio.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace Fenmerio.Services
{
    public class SchoolService : BaseService<Schools>
    {
        public async Task<List<Schools>> GetSchools()
        {

            if (!CacheExpirated(Settings.LastPetitionSchools))
            {
                return Settings.Schools.ToList();
            }

            try
            {

                // The filter asks the server to leave out schools whose geopoint matches the
                // pattern %:,%. A null response makes ToList throw ArgumentNullException, which is
                // rethrown rather than falling back to stored data.
                Settings.Schools = (await Get("filter={\"where\":{\"geopoint\":{\"nlike\":\"%:,%\"}}}")).ToList();
                Settings.LastPetitionSchools = System.DateTime.Now;

                return await GetSchools();

            }
            catch (System.Exception exc)
            {
                if (exc is WebException || exc is System.Threading.Tasks.TaskCanceledException ||
                    exc is HttpRequestException)
                {
                    if (Settings.Schools != null)
                    {
                        return Settings.Schools;
                    }
                }

                throw (exc);

            }
        }

    }
}
