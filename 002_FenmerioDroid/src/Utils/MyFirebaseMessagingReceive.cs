/*
 * Android service that receives Firebase messages and forwards their data payload to
 * FirebaseMessageManager. The notification body is only logged; routing depends on the data
 * entries alone.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Firebase.Messaging;
using Newtonsoft.Json;
using static Android.App.ActivityManager;

namespace Fenmerio.Droid.Utils
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingReceive : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        // GetNotification returns null for data-only messages, which carry no body.
        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(TAG, "From: " + message.From);
            Log.Debug(TAG, "Notification Message Body: " + message.GetNotification()?.Body);

            SendNotification(message.GetNotification()?.Body, message.Data);
        }

        void SendNotification(string messageBody, IDictionary<string, string> data)
        {
            // A message without an isNotification entry is dropped. The entry is parsed as JSON,
            // so "true" or "false" is expected, and other text makes DeserializeObject throw.
            var isNotification = data.ContainsKey("isNotification") ? data["isNotification"] : null;

            if (isNotification != null)
            {
                var value = JsonConvert.DeserializeObject<bool>(isNotification);

                // true forwards the notification entry through SendNotificationToView, and false
                // forwards the news entry through SendNewtoView. Either call is skipped when its
                // entry is absent.
                if (value)
                {
                    var notification = data.ContainsKey("notification") ? data["notification"] : null;

                    if (notification != null)
                    {
                        FirebaseMessageManager.SendNotificationToView(notification);
                    }
                }
                else
                {
                    var news = data.ContainsKey("news") ? data["news"] : null;
                    if (news != null)
                    {
                        FirebaseMessageManager.SendNewtoView(news);
                    }
                }
            }
        }
    }
}
