/*
 * Launches the app on a simulated phone, closes the startup ad popup and waits for the main
 * screen, then checks the app and AppCenter setup, the login and news requests, the news tabs and
 * headline order, and that tab 2 opens the school map screen.
 */
using System.Linq;
using Fenmerio.Dependencies;
using Microsoft.AppCenter;
using Xamarin.Forms;
using Xunit;

namespace Fenmerio.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void StartLogsInPreloadsNewsAndOpensTheFourTabs()
        {
            Start();
            Phone.WaitFor("[popup AdPopupPage]");
            Phone.Tap("icon_close_circle_blue");
            // WaitFor returns the screen text, which the later asserts search.
            var screen = Phone.WaitFor("[barra] icon_menu_notification_new");

            Assert.IsType<App>(Phone.Run(() => Application.Current));
            Assert.Equal(360, Phone.Run(() => DependencyService.Get<IUtilsDependency>().GetScreenWidth()));
            Assert.Equal("android-app-secret-release", AppCenter.StartedSecret);
            Assert.Equal(new[] { "Analytics", "Crashes" }, AppCenter.StartedServices.Select(t => t.Name));
            Assert.True(Asked("POST /api/CustomUsers/login -> 200"));
            Assert.True(Asked("GET /api/News?access_token="));

            Assert.Contains("== Noticias ==", screen);
            Assert.Contains("[pestañas] *1 icon_menu_home | 2 icon_menu_map | 3 icon_menu_calendar | 4 icon_menu_directory.png", screen);
            var titles = new[] { "Receso de Navidad", "Feria científica regional", "Nuevos comedores escolares", "Comienza la matrícula escolar" };
            // Sorting titles by their position in the screen gives back the listed order only when
            // they are shown in that order.
            Assert.Equal(titles.OrderBy(t => screen.IndexOf(t, System.StringComparison.Ordinal)), titles);

            Phone.Tab(2);
            Phone.WaitFor("== Localización de Escuelas ==");
        }
    }
}
