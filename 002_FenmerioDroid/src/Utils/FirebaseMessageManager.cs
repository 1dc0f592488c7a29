/*
 * Relays incoming JSON payloads to Xamarin.Forms subscribers through MessagingCenter under two
 * message keys, with Application.Current as sender. A notification payload is first deserialized
 * and, if marked permanent, stored in settings before it is broadcast; the other payload kind is
 * broadcast unchanged.
 */
using Fenmerio.Commons;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace Fenmerio.Droid.Utils
{
    public class FirebaseMessageManager
    {
        public static void SendNotificationToView(String json)
        {
            // Saving runs first, so subscribers already find a permanent notification in settings;
            // a deserialization exception stops the send.
            SaveNotification(json);
            MessagingCenter.Send(Application.Current, Constants.SEND_NOTIFICATION_TO_VIEW, json);
        }

        public static void SendNewtoView(String json)
        {
            MessagingCenter.Send(Application.Current, Constants.SEND_NEW_TO_VIEW, json);
        }

        public static void SaveNotification(String json)
        {
            Fenmerio.Models.Notification notification = JsonConvert.DeserializeObject<Fenmerio.Models.Notification>(json);
            // A JSON "null" payload yields null and stores nothing.
            if (notification != null)
            {
                if (notification.Permanent)
                {
                    Configuration.Settings.FixedNotification = notification;
                    Configuration.Settings.DateReceivedFixedNotification = DateTime.Today;
                }
            }
        }
    }
}
