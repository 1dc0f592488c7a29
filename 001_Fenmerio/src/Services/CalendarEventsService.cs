/*
 * Serves calendar events from the copy kept in Settings while it is fresh, and otherwise downloads
 * them, stores them with the fetch time and returns them. On network or timeout failures both
 * methods fall back to the stored list when one exists. GetCalendarEvents always yields a list,
 * while ReloadCalendarEvents can yield null.
 */
using Fenmerio.Configuration;
using Fenmerio.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fenmerio.Services
{
    public class CalendarEventsService : BaseService<Events>
    {
        public CalendarEventsService() { }

        public async Task<List<Events>> GetCalendarEvents()
        {
            if (!CacheExpirated(Settings.LastPetitionCalendarEvents)) {
                return Settings.CalendarEvents.ToList();
            }

            try {
                // If Get returns null after a non-network failure, ToList throws
                // ArgumentNullException, which the catch turns into an empty list.
                Settings.CalendarEvents = (await Get()).ToList();
                Settings.LastPetitionCalendarEvents = DateTime.Now;
                // With the timestamp just set, the repeated call normally takes the fresh branch
                // above and returns the stored list.
                return await GetCalendarEvents();
            } catch (Exception ex) {
                if (ex is System.Net.WebException || ex is TaskCanceledException || ex is System.Net.Http.HttpRequestException) {
                    if (Settings.CalendarEvents != null)
                        return Settings.CalendarEvents;
                }
                // Other failures, or a network failure with nothing stored, give an empty list
                // rather than null.
                return new List<Events>();
            }
        }

        /// <summary>
        /// Null means there is nothing new to show: either the stored data is still fresh, or a
        /// refresh failed with no stored list to fall back to.
        /// </summary>
        public async Task<List<Events>> ReloadCalendarEvents() {
            if (CacheExpirated(Settings.LastPetitionCalendarEvents)) {
                try
                {
                    Settings.CalendarEvents = (await Get()).ToList();
                    Settings.LastPetitionCalendarEvents = DateTime.Now;
                    return Settings.CalendarEvents;
                }
                catch (Exception ex)
                {
                    if (ex is System.Net.WebException || ex is TaskCanceledException || ex is System.Net.Http.HttpRequestException)
                    {
                        if (Settings.CalendarEvents != null)
                            return Settings.CalendarEvents;
                    }
                    return null;
                }  
            }
            return null;
        }
    }
}
