/*
 * Returns notifications from the Settings cache while it is fresh. Otherwise it fetches them with
 * their linked news, stores them and the fetch time in Settings, and reads them back through the
 * cache path.
 */
using System.Threading.Tasks;
using Fenmerio.Configuration;
using Fenmerio.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net;

namespace Fenmerio.Services
{
    public class NotificationService : BaseService<Notification>
    {

        public async Task<List<Notification>> GetNotifications()
        {

            if (!CacheExpirated(Settings.LastPetitionNotifications))
            {
                ICollection<Notification> notifications = Settings.Notifications.ToList();

                // The second OrderBy is stable, so permanent items come first and each group stays
                // newest first. For example, dates 3 (normal), 5 (permanent) and 4 (normal) sort
                // to 5, 4, 3.
                return notifications.OrderByDescending(p => p.Date).OrderBy(q => !q.Permanent).ToList();
            }

            try
            {
                // Doubled braces are literal, so a limit of 20 yields filter={"limit":
                // "20","include":"news"}.
                var param = $"filter={{\"limit\": \"{ Settings.LimitNotificationsToGet}\",\"include\":\"news\"}}";
                ICollection<Notification> listOfNotifications = await Get(param);

                if (listOfNotifications != null)
                {
                    Settings.Notifications = listOfNotifications.ToList();
                }

                Settings.LastPetitionNotifications = System.DateTime.Now;

                return await GetNotifications();

            }
            catch (System.Exception exc)
            {
                // Only network and timeout failures fall back to stored data, in the same order as
                // a cache hit. Any other exception is rethrown.
                if (exc is WebException || exc is System.Threading.Tasks.TaskCanceledException ||
                    exc is HttpRequestException)
                {
                    // With nothing stored, a network failure is rethrown as well.
                    if (Settings.Notifications != null)
                    {
                        return Settings.Notifications.OrderByDescending(p => p.Date).OrderBy(q => !q.Permanent).ToList();
                    }

                }

                throw (exc);

            }
       
            }

    }
}
