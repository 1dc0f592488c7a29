using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using StandInPhone;

namespace Fenmerio.Tests
{
    /// <summary>
    /// A job's test: the API stand-in on the address of Environments.json, serving a data folder
    /// the test fills (the sample data, then what the test writes), and a fresh install started on
    /// the stand-in phone.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        static readonly string Repo = FindRepo();
        static readonly string DataDir = Path.Combine(Path.GetTempPath(), "fenmerio-api-" + Environment.ProcessId);
        static Process api;
        protected static readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
        protected Phone Phone;

        protected PhoneTest()
        {
            Directory.CreateDirectory(Path.Combine(DataDir, "files"));
            foreach (var file in Directory.GetFiles(Path.Combine(Repo, "stubs", "FenmerioApi", "data"), "*", SearchOption.AllDirectories))
            {
                File.Copy(file, Path.Combine(DataDir, Path.GetRelativePath(Path.Combine(Repo, "stubs", "FenmerioApi", "data"), file)), true);
            }
            StartApi();
            Requests.Clear();
        }

        static string FindRepo()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Fenmerio.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        static void StartApi()
        {
            if (api != null)
            {
                return;
            }
            var configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            var dll = Path.Combine(Repo, "stubs", "FenmerioApi", "bin", configuration, "net10.0", "FenmerioApi.dll");
            api = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" \"{DataDir}\"") { RedirectStandardOutput = true, UseShellExecute = false });
            api.OutputDataReceived += (sender, e) => { if (e.Data != null) Requests.Enqueue(e.Data); };
            api.BeginOutputReadLine();
            var started = api;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { started.Kill(); if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true); };
            for (var deadline = DateTime.UtcNow.AddSeconds(30); ; Thread.Sleep(100))
            {
                try
                {
                    using (new TcpClient("localhost", 5080))
                    {
                        return;
                    }
                }
                catch (SocketException) when (DateTime.UtcNow < deadline)
                {
                }
            }
        }

        /// <summary>Replaces the server's records of a model; the next request reads them.</summary>
        protected static void Write(string model, string json) => File.WriteAllText(Path.Combine(DataDir, model + ".json"), json);

        protected static string Read(string model) => File.ReadAllText(Path.Combine(DataDir, model + ".json"));

        /// <summary>The network goes down: the server stops, and the next test starts it again.</summary>
        protected static void StopApi()
        {
            api.Kill();
            api.WaitForExit();
            api = null;
        }

        /// <summary>Starts the app as a fresh install and answers the location prompt.</summary>
        protected Phone Start(bool allowLocation = true)
        {
            // A new process has no toolbar item yet; MainPage keeps it in a static field.
            Fenmerio.Views.MainPage.notificationToolBarItem = null;
            Phone = Phone.Start();
            Phone.WaitFor("[Permitir]");
            Phone.Tap(allowLocation ? "Permitir" : "Denegar");
            return Phone;
        }

        /// <summary>Starts the app and waits for the home tab, the ad popup closed.</summary>
        protected Phone StartAtHome()
        {
            Start();
            Phone.WaitFor("[popup AdPopupPage]");
            Phone.Tap("icon_close_circle_blue");
            Phone.WaitFor("== Noticias ==");
            return Phone;
        }

        protected static bool Asked(string text) => Requests.Any(r => r.Contains(text));

        public void Dispose()
        {
            Phone?.Dispose();
        }
    }
}
