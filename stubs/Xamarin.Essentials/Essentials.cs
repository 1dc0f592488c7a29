// Stand-in for the old Xamarin.Essentials API (the served version lacks it): screen metrics set by the device; dialer and browser requests checked and announced.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public readonly struct ScreenMetrics
    {
        public ScreenMetrics(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static ScreenMetrics ScreenMetrics { get; set; }
    }

    public static class PhoneDialer
    {
        public static event Action<string> Opened;

        public static void Open(string number)
        {
            if (number == null)
            {
                throw new ArgumentNullException(nameof(number));
            }
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentException("The phone number is empty.", nameof(number));
            }
            // Only raises Opened; unlike Xamarin.Essentials, no dialer app is opened on the
            // device.
            Opened?.Invoke(number);
        }
    }

    public enum BrowserLaunchType
    {
        External,
        SystemPreferred
    }

    public static class Browser
    {
        public static event Action<string> Opened;

        public static Task OpenAsync(string uri, BrowserLaunchType launchType)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }
            if (!Uri.TryCreate(uri, UriKind.Absolute, out var address)
                || (address.Scheme != Uri.UriSchemeHttp && address.Scheme != Uri.UriSchemeHttps))
            {
                throw new UriFormatException("Not an absolute http or https address: '" + uri + "'.");
            }
            // Only raises Opened and completes at once; no browser is launched, as
            // Xamarin.Essentials would do.
            Opened?.Invoke(uri);
            return Task.CompletedTask;
        }
    }
}
