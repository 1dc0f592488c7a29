// Stand-in for Xamarin.Forms.Platform.Android's start-up (not served here): Forms.Init, ExportRenderer and the platform services.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AContext = Android.Content.Context;
using AResources = Android.Content.Res.Resources;
using Bundle = Android.OS.Bundle;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        public static void Init(AContext activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            // The idiom is always Phone in this stub, whereas Xamarin.Forms picks Tablet on
            // Android when the smallest screen width is 600 dp or more.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        /// <summary>True while an animation runs (the phone waits for it before the next input).</summary>
        public static bool IsAnimating => Ticker.Default is AndroidTicker ticker && ticker.Running;
    }
}

namespace Xamarin.Forms.Platform.Android
{
    sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !MainLooper.IsMainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light in this stub; Xamarin.Forms reads the device's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainLooper.Post(action);
        public Ticker CreateTicker() => new AndroidTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        /// <summary>
        /// Any name gives Color.Default in this stub; Xamarin.Forms on Android maps some named
        /// Android colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;
        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage();
        /// <summary>
        /// Only logs the URI in this stub; Xamarin.Forms starts an Android view intent for it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.Error.WriteLine("[open] " + uri);
        public void QuitApplication() => Console.Error.WriteLine("[quit]");

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainLooper.Post(() =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    timer.Dispose();
                }
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        // Leaves have no native views here, so their size is estimated from their text.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text;
            double fontSize;
            var wraps = true;
            switch (view)
            {
                case Label label:
                    text = label.Text ?? label.FormattedText?.ToString();
                    fontSize = label.FontSize;
                    wraps = label.LineBreakMode == LineBreakMode.WordWrap || label.LineBreakMode == LineBreakMode.CharacterWrap;
                    break;
                case Button button:
                    text = button.Text;
                    fontSize = button.FontSize;
                    break;
                case Entry entry:
                    text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
                    fontSize = entry.FontSize;
                    wraps = false;
                    break;
                default:
                    if (view is Image || view.GetType().Name == "CachedImage")
                    {
                        return new SizeRequest(new Size(view.WidthRequest >= 0 ? view.WidthRequest : 40, view.HeightRequest >= 0 ? view.HeightRequest : 40));
                    }
                    return new SizeRequest(Size.Zero);
            }
            double width = 0;
            var lines = 0;
            foreach (var line in (text ?? "").Split('\n'))
            {
                var lineWidth = line.Length * fontSize * 0.55;
                lines += wraps && widthConstraint > 0 && lineWidth > widthConstraint ? (int)Math.Ceiling(lineWidth / widthConstraint) : 1;
                width = Math.Max(width, Math.Min(lineWidth, widthConstraint));
            }
            return new SizeRequest(new Size(width, lines * fontSize * 1.3));
        }
    }

    // Animation frames: a timer every 16 ms signals the ticker on the main loop.
    sealed class AndroidTicker : Ticker
    {
        Timer timer;
        int signalPending;

        public bool Running => timer != null;

        protected override void EnableTimer()
        {
            timer?.Dispose();
            timer = new Timer(_ => Tick(), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }

        void Tick()
        {
            if (Interlocked.Exchange(ref signalPending, 1) == 0)
            {
                MainLooper.Post(() =>
                {
                    signalPending = 0;
                    SendSignals(-1);
                });
            }
        }
    }

    sealed class AndroidDeviceInfo : DeviceInfo
    {
        static global::Android.Util.DisplayMetrics Metrics => AResources.System.DisplayMetrics;

        public override Size PixelScreenSize => new Size(Metrics.WidthPixels, Metrics.HeightPixels);
        public override Size ScaledScreenSize => new Size(Metrics.WidthPixels / Metrics.Density, Metrics.HeightPixels / Metrics.Density);
        public override double ScalingFactor => Metrics.Density;
    }

    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary in this stub, so the Device.Styles keys such as TitleStyle do not
        /// resolve; Xamarin.Forms fills them in.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // The app's private storage: a folder of this process.
    sealed class FolderStorage : IIsolatedStorageFile
    {
        static readonly string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fenmerio-" + System.Diagnostics.Process.GetCurrentProcess().Id, "store");

        static string Full(string path) => System.IO.Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }
}
