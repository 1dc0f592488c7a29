/*
 * Holds one build's settings as plain settable strings: API endpoint, per-platform app secrets,
 * Firebase sender id, username and password.
 */
namespace Fenmerio.Configuration
{
    public class Environment
    {
        public string ApiEndpoint { get; set; }

        public string AndroidAppSecret { get; set; }

        public string iOSAppSecret { get; set; }

        public string FirebaseSenderId { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
