// Stand-in for the Microsoft.AppCenter packages (not served here): Start records the secret and services it was given.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string StartedSecret { get; private set; }

        public static IReadOnlyList<Type> StartedServices { get; private set; } = new Type[0];

        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            StartedSecret = appSecret;
            StartedServices = (Type[])(services ?? new Type[0]).Clone();
            Configured = true;
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
