// Stand-in for Xamarin.Firebase.Iid and Xamarin.Firebase.Messaging (not served here): a local token and topic list; the device delivers messages.
using System;
using System.Collections.Generic;

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        /// <summary>
        /// A random id made once per process, not a token issued by Firebase servers.
        /// </summary>
        public string Token { get; } = Guid.NewGuid().ToString("N");
    }

    public class FirebaseInstanceIdService
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();
        public ISet<string> Topics { get; } = new HashSet<string>();

        /// <summary>
        /// Only records the topic locally; nothing is sent to a server.
        /// </summary>
        public void SubscribeToTopic(string topic) => Topics.Add(topic);
    }

    public class FirebaseMessagingService
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class RemoteMessage
    {
        readonly Notification notification;

        public RemoteMessage(string from, IDictionary<string, string> data, string body)
        {
            From = from;
            Data = data ?? new Dictionary<string, string>();
            notification = body == null ? null : new Notification(body);
        }

        public string From { get; }
        public IDictionary<string, string> Data { get; }

        // Null for a data-only message, as in Firebase.
        public Notification GetNotification() => notification;

        public class Notification
        {
            internal Notification(string body)
            {
                Body = body;
            }

            public string Body { get; }
        }
    }
}
