/*
 * Sets up the Xamarin.Forms app. The constructor reads environment settings from an embedded JSON
 * resource into Environments.Current and then shows a loading page. OnStart starts App Center
 * analytics and crash reporting with the key for the current platform, taken from those settings,
 * so SetEnvironment must run before OnStart.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Fenmerio.Configuration;
using System.IO;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            SetEnvironment();
            MainPage = new Fenmerio.Views.LoadingPage();

        }

        protected override async void OnStart()
        {
            // Every platform other than iOS gets the Android key.
            if (Device.RuntimePlatform == "iOS")
            {
                AppCenter.Start(Environments.Current.iOSAppSecret, typeof(Analytics), typeof(Crashes));
            }
            else
            {
               AppCenter.Start(Environments.Current.AndroidAppSecret, typeof(Analytics), typeof(Crashes));
            }
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        void SetEnvironment()
        {
            var assembly = typeof(App).GetTypeInfo().Assembly;
            // GetManifestResourceStream returns null when no embedded resource has this exact
            // name, and the StreamReader below then throws.
            Stream stream = assembly.GetManifestResourceStream("Fenmerio.Configuration.Environments.json");
            string text = "";
            using (var reader = new System.IO.StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }
            // Only the Release section of the deserialized settings is kept as the current
            // environment.
            Environments.Current = JsonConvert.DeserializeObject<Environments>(text).Release; 
          
        }
    }
}
