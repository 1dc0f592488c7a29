/*
 * Keeps the app's persistent state in the platform key-value store through Plugin.Settings: login
 * data, a news item to show, a fixed notification and cached lists of schools, notifications,
 * regions, cities, directories and calendar events, each list paired with a timestamp property,
 * plus tunable limits. Object values round-trip as JSON text under fixed string keys, so every get
 * deserializes a fresh copy and a change only persists when the whole value is assigned back. Only
 * the fixed notification getter applies an expiry, using its receipt date and the notifications
 * limit; the other timestamps are just stored and returned. Credentials come from the current
 * environment, not from storage.
 */
using Newtonsoft.Json;
using Fenmerio.Models;
using Fenmerio.Services;
using System;
using System.Collections.Generic;

namespace Fenmerio.Configuration
{
    public static class Settings
    {
        /// <summary>
        /// The app's own API account, read from the current environment's settings.
        /// </summary>
        public static string Username => Environments.Current.Username;
        /// <summary>
        /// Read through Environments.Current on every access, so it follows whichever environment
        /// is current at that moment.
        /// </summary>
        public static string Password => Environments.Current.Password;

        /// <summary>
        /// Resolved on each use rather than held in a field, and every stored property below reads
        /// and writes through it.
        /// </summary>
        static Plugin.Settings.Abstractions.ISettings AppSettings => Plugin.Settings.CrossSettings.Current;

        /// <summary>
        /// The key strings are what saved data is found by across app runs, so changing one makes
        /// earlier values unreachable and its getter falls back to the default.
        /// </summary>
        const string idLoginResponse = "idLoginResponse";
        /// <summary>
        /// Stored as JSON text, and a missing key reads as null. Assigning null writes the JSON
        /// literal null, which also reads back as null. Each get deserializes a new object, so
        /// edits to the returned instance are lost unless the property is assigned again.
        /// </summary>
        public static LoginResponse LoginResponse
        {
            get
            {
                var loginResponse = AppSettings.GetValueOrDefault(idLoginResponse, null);
                return loginResponse is null ? null : JsonConvert.DeserializeObject<LoginResponse>(loginResponse);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLoginResponse, JsonConvert.SerializeObject(value));
            }
        }

        const string idNewsToShow = "idNewsToShow";
        /// <summary>
        /// Same JSON round-trip as LoginResponse, so the returned News is a copy, not a shared
        /// instance.
        /// </summary>
        public static News NewsToShow {
            get
            {
                var news = AppSettings.GetValueOrDefault(idNewsToShow, null);
                return news is null ? null : JsonConvert.DeserializeObject<News>(news);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idNewsToShow, JsonConvert.SerializeObject(value));
            }
        }

        const string idDateReceivedFixedNotification = "idDateReceivedFixedNotification";
        /// <summary>
        /// Defaults to DateTime.MinValue when never written. It is the only date the
        /// FixedNotification getter checks, so an unset date makes the cached notification count as
        /// expired.
        /// </summary>
        public static DateTime DateReceivedFixedNotification
        {
            get
            {
                return AppSettings.GetValueOrDefault(idDateReceivedFixedNotification, DateTime.MinValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idDateReceivedFixedNotification, value);
            }
        }

        const string idNotification = "id_notification";
        public static Notification FixedNotification
        {
            get
            {
                //Se compara la fecha de recepción con la fecha de hoy. Si se superó el límite,
                //Se realiza petición, en caso contrario, se muestran los elementos almacenados en cache
                string notification;

                DateTime today = DateTime.Today;

                // Both sides are midnight dates, so TotalHours is a multiple of 24, and it is
                // compared with LimitNotificationsToGet. With the default of 10, a notification
                // received today gives 0 and is read from the cache. One received yesterday gives
                // 24 and yields null, as does an unset MinValue date.
                if(today.Subtract(DateReceivedFixedNotification.Date).TotalHours >= LimitNotificationsToGet)
                {
                    // Expiry only hides the stored JSON; nothing is removed from the store here.
                    notification = null;
                }
                else
                {
                    notification = AppSettings.GetValueOrDefault(idNotification, null);
                }

                return notification is null ? null : JsonConvert.DeserializeObject<Notification>(notification);
            }
            set
            {
                // Writes the notification only; the receipt date must be set separately through
                // DateReceivedFixedNotification for the getter to treat this value as current.
                AppSettings.AddOrUpdateValue(idNotification, JsonConvert.SerializeObject(value));
            }
        }

        const string idLastPetitionSchools = "idLastPetitionSchools";
        /// <summary>
        /// Like every LastPetition timestamp here, it returns DateTime.MinValue until written, so
        /// it reads as older than any real time, and this class never compares it to anything.
        /// </summary>
        public static DateTime LastPetitionSchools
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLastPetitionSchools, DateTime.MinValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLastPetitionSchools, value);
            }
        }

        const string idListOfSchools = "ListOfSchools";
        /// <summary>
        /// Null means nothing was stored, while a stored empty list reads back as an empty list, so
        /// callers can tell the two apart.
        /// </summary>
        public static List<Schools> Schools
        {
            get
            {
                var schools = AppSettings.GetValueOrDefault(idListOfSchools, null);
                return schools is null ? null : JsonConvert.DeserializeObject<List<Schools>>(schools);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idListOfSchools, JsonConvert.SerializeObject(value));
            }
        }

        const string idLastPetitionNotifications = "idLastPetitionNotifications";
        public static DateTime LastPetitionNotifications
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLastPetitionNotifications, DateTime.MinValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLastPetitionNotifications, value);
            }
        }

        const string idListOfNotifications = "idListOfNotifications";
        /// <summary>
        /// Unlike FixedNotification, this list has no expiry check and is returned for as long as
        /// it stays stored.
        /// </summary>
        public static List<Notification> Notifications
        {
            get
            {
                var notifications = AppSettings.GetValueOrDefault(idListOfNotifications, null);
                return notifications is null ? null : JsonConvert.DeserializeObject<List<Notification>>(notifications);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idListOfNotifications, JsonConvert.SerializeObject(value));
            }
        }

        const string idLastPetitionRegions = "idLastPetitionRegions";
        public static DateTime LastPetitionRegions
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLastPetitionRegions, DateTime.MinValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLastPetitionRegions, value);
            }
        }

        const string idListOfRegions = "idListOfRegions";
        public static List<Regions> Regions
        {
            get
            {
                var regions = AppSettings.GetValueOrDefault(idListOfRegions, null);
                return regions is null ? null : JsonConvert.DeserializeObject<List<Regions>>(regions);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idListOfRegions, JsonConvert.SerializeObject(value));
            }
        }

        const string idLastPetitionCities = "idLastPetitionCities";
        public static DateTime LastPetitionCities
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLastPetitionCities, DateTime.MinValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLastPetitionCities, value);
            }
        }

        const string idListOfCities = "idListOfCities";
        public static List<City> Cities
        {
            get
            {
                var cities = AppSettings.GetValueOrDefault(idListOfCities, null);
                return cities is null ? null : JsonConvert.DeserializeObject<List<City>>(cities);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idListOfCities, JsonConvert.SerializeObject(value));
            }
        }

        const string idLastPetitionDirectories = "idLastPetitionDirectories";
        public static DateTime LastPetitionDirectories
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLastPetitionDirectories, DateTime.MinValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLastPetitionDirectories, value);
            }
        }

        const string idListOfDirectories = "ListOfDirectories";
        public static List<Directories> Directories
        {
            get
            {
                var directories = AppSettings.GetValueOrDefault(idListOfDirectories, null);
                return directories is null ? null : JsonConvert.DeserializeObject<List<Directories>>(directories);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idListOfDirectories, JsonConvert.SerializeObject(value));
            }
        }

        const string idLastPetitionCalendarEvents = "idLastPetitionCalendarEvents";
        public static DateTime LastPetitionCalendarEvents
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLastPetitionCalendarEvents, DateTime.MinValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLastPetitionCalendarEvents, value);
            }
        }

        const string idListOfCalendarEvents = "idListOfCalendarEvents";
        /// <summary>
        /// As with the other cached lists, each read deserializes the whole stored list again, so
        /// repeated reads repeat that work.
        /// </summary>
        public static List<Events> CalendarEvents
        {
            get
            {
                var calendarEvents = AppSettings.GetValueOrDefault(idListOfCalendarEvents, null);
                return calendarEvents is null ? null : JsonConvert.DeserializeObject<List<Events>>(calendarEvents);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idListOfCalendarEvents, JsonConvert.SerializeObject(value));
            }
        }

        const string idLimitMinutesToReuseData = "idMaxHoursToReuseData";

        /// <summary>
        /// Returns 15.0 until a value is assigned. Existing saved values are found by the key
        /// string, not by the property name.
        /// </summary>
        public static double LimitMinutesToReuseData
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLimitMinutesToReuseData, 15.0);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLimitMinutesToReuseData, value);
            }
        }

        //Limites de consulta en server
        const string idLimitNotificationsToGet = "idLimitNotificationsToGet";
        const string idLimitNewsToGet = "idLimitNewsToGet";

        /// <summary>
        /// Besides serving as a query limit, this value is the hour threshold in the
        /// FixedNotification getter, so changing it also changes when the cached fixed notification
        /// expires.
        /// </summary>
        public static int LimitNotificationsToGet
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLimitNotificationsToGet, 10);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLimitNotificationsToGet, value);
            }
        }

        /// <summary>
        /// Returns 15 until a value is stored.
        /// </summary>
        public static int LimitNewsToGet
        {
            get
            {
                return AppSettings.GetValueOrDefault(idLimitNewsToGet, 15);
            }
            set
            {
                AppSettings.AddOrUpdateValue(idLimitNewsToGet, value);
            }
        }
    }
}
