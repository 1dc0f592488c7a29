// Stand-in for Mono.Android's app, content, OS and runtime types (no Android SDK here), with a device-wide permission state.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        internal static readonly HashSet<string> Granted = new HashSet<string>();
        internal static readonly HashSet<string> Refused = new HashSet<string>();
        /// <summary>
        /// GetExternalFilesDir builds on this temp folder named by process id, so each run gets a
        /// fresh folder, unlike Android's per-app external folder, which persists between launches.
        /// </summary>
        internal static readonly string ProcessFolder = Path.Combine(Path.GetTempPath(), "fenmerio-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// Fixed package name in this stub; Android returns the installed app's own package name.
        /// </summary>
        public virtual string PackageName => "com.fenmerio.app";
        public virtual Resources Resources => Resources.System;

        public Permission CheckSelfPermission(string permission)
        {
            return Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        public Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = Path.Combine(ProcessFolder, "files", type ?? "");
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public static Resources System { get; } = new Resources();
        /// <summary>
        /// Fixed at 1080×1920 with density 3 here, whatever the machine; Android reports the real
        /// screen.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3 };

        // Every name has an id here (there is no R table): a stable FNV hash kept in the app's 0x7F range.
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (string.IsNullOrEmpty(name))
            {
                return 0;
            }
            // defPackage plays no part in the hash, so the same type and name give the same id for
            // any package.
            uint hash = 2166136261;
            foreach (var c in defType + "/" + name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return 0x7F000000 | (int)(hash & 0xFFFFFF);
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }
}

namespace Android.App
{
    public class Activity : Context
    {
        public static PermissionRequest PendingPermissionRequest { get; private set; }
        public static event Action<PermissionRequest> PermissionRequested;

        public Activity()
        {
            Window = new Window(this);
        }

        public Window Window { get; }
        public IWindowManager WindowManager { get; } = new DisplayWindowManager();

        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        /// <summary>
        /// No system dialog appears in this stub. The request stays pending until
        /// AnswerPermissionRequest gives the user's answer, and OnRequestPermissionsResult is
        /// called only then.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            PendingPermissionRequest = new PermissionRequest(this, permissions, requestCode);
            PermissionRequested?.Invoke(PendingPermissionRequest);
        }

        public bool ShouldShowRequestPermissionRationale(string permission)
        {
            return Refused.Contains(permission) && !Granted.Contains(permission);
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        // The user's answer to the system prompt of the pending request.
        public static void AnswerPermissionRequest(bool grant)
        {
            var request = PendingPermissionRequest;
            if (request == null)
            {
                return;
            }
            PendingPermissionRequest = null;
            foreach (var permission in request.Permissions)
            {
                (grant ? Granted : Refused).Add(permission);
                (grant ? Refused : Granted).Remove(permission);
            }
            var results = request.Permissions.Select(p => grant ? Permission.Granted : Permission.Denied).ToArray();
            request.Activity.OnRequestPermissionsResult(request.RequestCode, request.Permissions, results);
        }

        // A fresh install: nothing granted, refused or pending.
        public static void ResetDevicePermissions()
        {
            Granted.Clear();
            Refused.Clear();
            PendingPermissionRequest = null;
        }

        public class PermissionRequest
        {
            public PermissionRequest(Activity activity, string[] permissions, int requestCode)
            {
                Activity = activity;
                Permissions = permissions;
                RequestCode = requestCode;
            }

            public Activity Activity { get; }
            public string[] Permissions { get; }
            public int RequestCode { get; }
        }
    }

    public sealed class ActivityManager
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        // Resource ids are fixed numbers here, so there is nothing to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Android.App.Activity Activity { get; set; }
        void Init(Android.App.Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityHolder();

        sealed class CurrentActivityHolder : ICurrentActivity
        {
            public Android.App.Activity Activity { get; set; }

            /// <summary>
            /// Init only stores the activity. The Plugin.CurrentActivity library also tracks later
            /// activities through lifecycle callbacks, which this stub does not, so Activity stays
            /// the one passed here.
            /// </summary>
            public void Init(Android.App.Activity activity, Bundle bundle)
            {
                Activity = activity;
            }
        }
    }
}
