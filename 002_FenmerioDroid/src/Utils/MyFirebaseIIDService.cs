/*
 * Android service that receives Firebase instance-ID events. On each token refresh it reads the
 * new token, subscribes the device to the "all" topic, logs a debug line and passes the token to
 * SendRegistrationToServer.
 */
using Android.App;
using Firebase.Iid;
using Android.Util;
using Firebase.Messaging;
namespace Fenmerio.Droid.Utils
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "YOUR_SENDER_ID";
        public override void OnTokenRefresh()
        {
            base.OnTokenRefresh();

            var token = FirebaseInstanceId.Instance.Token;
            FirebaseMessaging.Instance.SubscribeToTopic("all");
            Log.Debug(TAG, "Refreshed token received");
            SendRegistrationToServer(token);
        }
        void SendRegistrationToServer(string token)
        {
        }
    }
}
