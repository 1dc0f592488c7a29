/*
 * Tests app rules directly against the project's own classes, with no phone involved. They cover
 * settings round trips and the expiry of the fixed notification, cache expiry, the services'
 * offline fallback, token lifetime, calendar filtering by day range and the news mask cycle. The
 * constructor runs before each test. Tests that change shared static state, such as
 * Environments.Current or News.Index, restore or reset it themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenmerio.Configuration;
using Fenmerio.Models;
using Fenmerio.Services;
using Fenmerio.ViewModels.Calendar;
using Plugin.Settings;
using Xunit;

namespace Fenmerio.Tests
{
    // Rules the jobs rest on, through the project's own classes; settings start empty as on a fresh install.
    public class RuleTests
    {
        public RuleTests()
        {
            CrossSettings.Current.Clear();
            // ??= sets an endpoint only when none is set, so an existing environment is left
            // alone.
            Environments.Current ??= new Configuration.Environment { ApiEndpoint = "http://localhost:5080/api/" };
        }

        /// <summary>
        /// Makes the protected CacheExpirated callable from a test; News only fills the type
        /// argument.
        /// </summary>
        class ProbeService : BaseService<News>
        {
            public bool Expired(DateTime last) => CacheExpirated(last);
        }

        [Fact]
        public void FixedNotificationShowsOnlyWithinTheLimitAndListsRoundTrip()
        {
            Settings.FixedNotification = new Notification { Id = 7, Permanent = true, Title = "Aviso" };
            Settings.DateReceivedFixedNotification = DateTime.Today;
            Assert.Equal(7, Settings.FixedNotification.Id);

            // Received yesterday, the notification reads back as null although it is still stored.
            Settings.DateReceivedFixedNotification = DateTime.Today.AddDays(-1);
            Assert.Null(Settings.FixedNotification);

            // Cleared settings give null, not an empty list.
            Assert.Null(Settings.Notifications);
            Settings.Notifications = new List<Notification> { new Notification { Id = 1 }, new Notification { Id = 2, WasItRead = true } };
            var read = Settings.Notifications;
            Assert.Equal(new[] { 1, 2 }, read.Select(n => n.Id));
            Assert.True(read[1].WasItRead);
            Settings.Notifications = new List<Notification>();
            Assert.Empty(Settings.Notifications);
        }

        [Fact]
        public void CacheCountsAsExpiredOnlyPastTheLimit()
        {
            Settings.LimitMinutesToReuseData = 10;
            var service = new ProbeService();
            // With a 10-minute limit, 9.9 minutes ago is still fresh, 10.1 minutes ago is expired,
            // and MinValue is always expired.
            Assert.False(service.Expired(DateTime.Now.AddMinutes(-9.9)));
            Assert.True(service.Expired(DateTime.Now.AddMinutes(-10.1)));
            Assert.True(service.Expired(DateTime.MinValue));

            // Fractional limits work the same way: 0.4 minutes is fresh and 0.6 minutes is expired
            // against 0.5.
            Settings.LimitMinutesToReuseData = 0.5;
            Assert.False(service.Expired(DateTime.Now.AddMinutes(-0.4)));
            Assert.True(service.Expired(DateTime.Now.AddMinutes(-0.6)));
        }

        [Fact]
        public void ServicesFallBackToTheirStoredListsWhenTheNetworkIsDown()
        {
            var online = Environments.Current;
            // No service answers at this endpoint, so every service has to fall back to its stored
            // list.
            Environments.Current = new Configuration.Environment { ApiEndpoint = "http://localhost:1/api/" };
            // Turns a hanging network call into a failure after ten seconds instead of blocking
            // the test run.
            T Within<T>(System.Threading.Tasks.Task<T> task) => task.Wait(TimeSpan.FromSeconds(10)) ? task.Result : throw new TimeoutException();
            try
            {
                Settings.Notifications = new List<Notification> { new Notification { Id = 1, Date = DateTime.Today }, new Notification { Id = 2, Permanent = true }, new Notification { Id = 3, Date = DateTime.Now } };
                Settings.Schools = new List<Schools> { new Schools { Id = 4 } };
                Settings.Regions = new List<Regions> { new Regions { Id = 5 } };
                Settings.Cities = new List<City> { new City { Id = 6 } };
                Settings.Directories = new List<Directories> { new Directories { Id = 7, Type = "A", Title = "Uno" }, new Directories { Id = 8, Type = "B", Title = "Dos" } };

                // The permanent notification comes first, then newest first: id 3 (now) before id
                // 1 (midnight today).
                Assert.Equal(new[] { 2, 3, 1 }, Within(new NotificationService().GetNotifications()).Select(n => n.Id));
                Assert.Equal(4, Within(new SchoolService().GetSchools()).Single().Id);
                Assert.Equal(5, Within(new RegionService().GetRegions()).Single().Id);
                Assert.Equal(6, Within(new CityService().GetCities()).Single().Id);
                // The stored directories are filtered by the requested type.
                Assert.Equal(8, Within(new DirectoryService().GetDirectories("B")).Single().Id);
            }
            finally
            {
                // Restores the endpoint so later tests reach the API again.
                Environments.Current = online;
            }
        }

        [Fact]
        public void TokenExpiresAfterItsTtl()
        {
            // Ttl is counted in seconds from Created: 3590 seconds old is valid and 3610 is
            // expired.
            Assert.False(new LoginResponse { Ttl = 3600, Created = DateTime.UtcNow.AddSeconds(-3590) }.TokenExpired);
            Assert.True(new LoginResponse { Ttl = 3600, Created = DateTime.UtcNow.AddSeconds(-3610) }.TokenExpired);
        }

        [Fact]
        public void EventsFilteredByDayRangeWithResultsLabel()
        {
            var today = DateTime.Today;
            var vm = new CalendarViewModel(null)
            {
                Events = new List<Events>
                {
                    new Events { Id = 1, Date = today.AddHours(18) },
                    new Events { Id = 2, Date = today.AddHours(9) },
                    new Events { Id = 3, Date = today.AddDays(1) },
                    new Events { Id = 4, Date = today.AddDays(-3) },
                }
            };
            var dfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            // The expected label uses the current culture's week rule and first day of the week.
            var week = dfi.Calendar.GetWeekOfYear(today, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);

            // Same-day events are sorted by time, 9:00 before 18:00; tomorrow's event and the one
            // three days earlier fall outside the range.
            Assert.Equal(new[] { 2, 1 }, vm.GetEventsFiltered(today, today).Select(e => e.Id));
            Assert.Equal($"2 resultados para la semana {week} del año", vm.LabelResults);

            Assert.Single(vm.GetEventsFiltered(today.AddDays(1), today.AddDays(1)));
            Assert.StartsWith("1 resultado para la semana", vm.LabelResults);

            Assert.Empty(vm.GetEventsFiltered(today.AddDays(30), today.AddDays(31)));
            Assert.StartsWith("No hay resultados para la semana", vm.LabelResults);

            // An open-ended range adds tomorrow's event and switches the label to upcoming dates.
            Assert.Equal(new[] { 2, 1, 3 }, vm.GetEventsFiltered(today, DateTime.MaxValue).Select(e => e.Id));
            Assert.Equal("Próximas fechas", vm.LabelResults);
        }

        [Fact]
        public void FirstNewsGetsTheSpecialMaskAndTheRestCycleWithTheirColours()
        {
            string[] masks = { "img_mask_blue_1", "img_mask_pink_1", "img_mask_purple_1", "img_mask_yellow_2" };
            string[] colors = { "#0098B2", "#EF476F", "#9652E9", "#FFD166" };
            // Index is static, so resetting it makes the first News built here start the cycle.
            News.Index = 0;
            var news = Enumerable.Range(0, 6).Select(_ => new News()).ToList();

            // The first item gets its own mask in blue. The next four cycle through four distinct
            // masks, so the sixth item repeats the second's mask.
            Assert.Equal("img_mask_2", news[0].ImageMask);
            Assert.Equal("#0098B2", news[0].Color);
            Assert.Equal(news[1].ImageMask, news[5].ImageMask);
            Assert.Equal(4, news.Skip(1).Take(4).Select(n => n.ImageMask).Distinct().Count());
            foreach (var n in news.Skip(1))
            {
                // Each mask pairs with the colour at the same position in the two arrays.
                Assert.Equal(colors[Array.IndexOf(masks, n.ImageMask)], n.Color);
            }
        }
    }
}
