/*
 * Returns cities from the Settings copy while it is fresh, and otherwise fetches, stores and
 * timestamps them before returning the stored list. A network or timeout failure falls back to the
 * stored copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Settings;
using Fenmerio.Configuration;
using Fenmerio.Models;

namespace Fenmerio.Services
{
    public class CityService : BaseService<City>
    {

        public CityService() { }

        public async Task<List<City>> GetCities() 
        {
            if (!CacheExpirated(Settings.LastPetitionCities)) {
                return Settings.Cities.ToList();
            }

            try {
                // A null Get result after a non-network failure makes ToList throw, and that
                // exception is passed on below.
                Settings.Cities = (await Get()).ToList();
                Settings.LastPetitionCities = DateTime.Now;
                return await GetCities();
            } catch (Exception ex)
            {
                if (ex is System.Net.WebException || ex is TaskCanceledException || ex is System.Net.Http.HttpRequestException)
                {
                    if (Settings.Cities != null)
                        return Settings.Cities;
                }
                // Non-network failures, or network failures with nothing stored, reach the caller.
                throw ex;
            }
        }
    }
}
