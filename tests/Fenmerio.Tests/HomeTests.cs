/*
 * Checks the home tab's news list, the ad popup, the notification panel behind the toolbar bell
 * and how push messages are handled, plus one direct NewsService call. Each test starts the app
 * through PhoneTest and may replace the API's JSON with Write before or between runs. It then
 * checks the rendered screen text and the app's Settings, read through Phone.Run. Asked searches
 * the request log the API prints; Requests.Clear() comes first wherever only later requests should
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using Fenmerio.Configuration;
using Fenmerio.Services;
using Xunit;

namespace Fenmerio.Tests
{
    public class HomeTests : PhoneTest
    {
        /// <summary>
        /// Sorts the texts by their first ordinal position on screen and expects the order to stay
        /// unchanged. For example, A, B and C found at 40, 10 and 90 sort to B, A, C, and the
        /// assertion fails. Presence is checked first, because a missing text has index -1 and
        /// would sort first.
        /// </summary>
        static void InOrder(string screen, params string[] texts)
        {
            Assert.All(texts, t => Assert.Contains(t, screen));
            Assert.Equal(texts.OrderBy(t => screen.IndexOf(t, System.StringComparison.Ordinal)), texts);
        }

        [Fact]
        public void NewsListRefreshesOnPullAndOpensANewsPage()
        {
            var screen = StartAtHome().WaitFor("Comienza la matrícula escolar");
            InOrder(screen, "Receso de Navidad", "16:45 13 Diciembre 2026", "Las clases se suspenden del 21 de diciembre al 8 de enero.", "[Leer más]", "Feria científica regional");
            // The first load asks for 15 news items, highest id first.
            Assert.True(Asked("\"order\": \"id DESC\", \"limit\":15"));

            Write("News", """[{ "id": 5, "title": "Nuevo calendario", "intro": "Aprobado el calendario.", "detail": "El calendario del próximo año ya está aprobado.", "date": "2026-12-12T10:00:00" }]""");
            // The notification limit is lowered here only to show that the news request below
            // still asks for 15.
            Phone.Run(() => Settings.LimitNotificationsToGet = 4);
            Requests.Clear();
            Phone.Pull();
            screen = Phone.WaitFor("Nuevo calendario");
            // A pull replaces the whole list with the server's current records; it doesn't merge
            // them.
            Assert.DoesNotContain("Receso de Navidad", screen);
            Assert.True(Asked("\"limit\":15"));

            Phone.Tap("Leer más");
            // The news page shows the time, then the day, the month name and the year.
            InOrder(Phone.WaitFor("← == Noticia =="), "Nuevo calendario", "10:00 12 Diciembre 2026", "El calendario del próximo año ya está aprobado.");
            Phone.Back();
            Phone.WaitFor("Aprobado el calendario.");
        }

        [Fact]
        public void AdPopupOpensItsNewsAndShowsOnlyForAnAdWithNews()
        {
            Start().WaitFor("[popup AdPopupPage]");
            // Tapping the ad image opens its news and closes the popup.
            Phone.Tap("http://localhost:5080/files/ad1.png");
            Assert.Contains("Más de cien proyectos participan en la feria científica.", Phone.WaitFor("← == Noticia =="));
            Assert.DoesNotContain("[popup", Phone.Screen());
            Phone.Dispose();

            // The ad now points to news id 99. Because no such news item is shown, the popup must
            // stay away.
            Write("AdNews", """[{ "id": 1, "image": "http://localhost:5080/files/ad1.png", "newsId": 99 }]""");
            Requests.Clear();
            Start().WaitFor("Comienza la matrícula escolar");
            // The test waits for the AdNews request so that the absence of a popup isn't judged
            // before the ad data was fetched.
            Phone.WaitUntil(_ => Asked("GET /api/AdNews"));
            Assert.DoesNotContain("[popup", Phone.Settle());
        }

        [Fact]
        public void BellPanelOpensNewsMarksThemReadAndShowsOnDirectoryPages()
        {
            StartAtHome().Tap("icon_menu_notification_new");
            // The panel lists the notifications newest first. The "_new" bell icon marks unread
            // ones.
            InOrder(Phone.WaitFor("| Matrícula abierta"), "| Alerta de tormenta", "| Feria científica", "| Comedores renovados", "| Matrícula abierta");
            Phone.Tap("[barra] icon_menu_notification_new");
            Phone.WaitUntil(s => !s.Contains("Notificaciones"));

            foreach (var (title, detail) in new[] { ("Feria científica", "Más de cien proyectos"), ("Comedores renovados", "comedores"), ("Matrícula abierta", "matrícula") })
            {
                Phone.Tap("[barra] icon_menu_notification");
                Phone.WaitFor("| " + title);
                Phone.Tap("| " + title);
                Assert.DoesNotContain("Notificaciones", Phone.WaitFor("← == Noticia =="));
                Phone.Back();
                Phone.WaitFor("== Noticias ==");
                // Lets the screen settle before the next bell tap.
                Phone.Settle(600);
            }
            // Once the listed notifications are opened, the bell shows its plain icon. The newline
            // right after the name rules out the "_new" variant, and stripping "\r" evens out line
            // endings.
            Assert.Contains("[barra] icon_menu_notification\n", Phone.Screen().Replace("\r", ""));
            // Checks the read flags stored in Settings as well as the icon.
            Assert.True(Phone.Run(() => Settings.Notifications.TrueForAll(n => n.WasItRead)));

            Phone.Tab(4);
            Phone.Tap("Directorio de Oficinas");
            Phone.WaitFor("== Directorio de Oficinas ==");
            Phone.Tap("[barra] icon_menu_notification");
            // The bell on a directory page opens the same panel.
            Phone.WaitFor("| Alerta de tormenta");
        }

        [Fact]
        public void PushesFixTheBannerFillThePanelAndOpenNews()
        {
            StartAtHome();
            // With a limit of 4, older notifications drop out of the panel as pushes arrive.
            Phone.Run(() => Settings.LimitNotificationsToGet = 4);
            const string permanent = """{"id":9,"permanent":true,"title":"Cierre por lluvia","date":"2026-12-14T08:00:00","newsId":1}""";
            // A permanent notification becomes the banner under the toolbar and is stored as
            // Settings.FixedNotification.
            Phone.Push(new Dictionary<string, string> { ["isNotification"] = "true", ["notification"] = permanent });
            var banner = "\n(imagen) icon_notification_white   14/12/2026 | Cierre por lluvia";
            Phone.WaitUntil(s => s.Replace("\r", "").Contains(banner));
            Assert.Equal(9, Phone.Run(() => Settings.FixedNotification.Id));

            Phone.Tap("14/12/2026 | Cierre por lluvia");
            // Tapping the banner opens its news, and the banner is gone afterwards.
            Phone.WaitUntil(s => !s.Replace("\r", "").Contains(banner));

            Phone.Push(new Dictionary<string, string> { ["isNotification"] = "true", ["notification"] = """{"id":10,"title":"Nueva ruta escolar","date":"2026-12-14T09:00:00","newsId":2}""" });
            Phone.Tap("[barra] icon_menu_notification_new");
            var screen = Phone.WaitFor("| Nueva ruta escolar");
            // Four entries remain: both pushed ones and the two newest sample ones; the two oldest
            // fall off.
            InOrder(screen, "| Cierre por lluvia", "| Nueva ruta escolar", "| Feria científica", "| Comedores renovados");
            Assert.DoesNotContain("| Alerta de tormenta", screen);
            Assert.DoesNotContain("| Matrícula abierta", screen);
            Phone.Tap("[barra] icon_menu_notification_new");
            Phone.WaitUntil(s => !s.Contains("Notificaciones"));

            var before = Phone.Settle();
            // A payload without the isNotification key leaves the screen unchanged.
            Phone.Push(new Dictionary<string, string> { ["news"] = """{"id":3,"title":"Sin clave"}""" });
            Assert.Equal(before, Phone.Settle());

            // A news push with isNotification "false" updates the stored news item; leaving the
            // tab and coming back shows the new detail text.
            Phone.Push(new Dictionary<string, string> { ["isNotification"] = "false", ["news"] = """{"id":3,"title":"Feria científica regional","detail":"Detalle enviado"}""" });
            Phone.Tab(2);
            Phone.Tab(1);
            Phone.WaitFor("Detalle enviado");
            Phone.Dispose();

            // With no notification yet, pushes fill the panel newest first.
            Write("Notification", "[]");
            StartAtHome();
            Phone.Push(new Dictionary<string, string> { ["isNotification"] = "true", ["notification"] = """{"id":11,"title":"Primer aviso","date":"2026-12-14T08:00:00"}""" });
            Phone.Push(new Dictionary<string, string> { ["isNotification"] = "true", ["notification"] = """{"id":12,"title":"Segundo aviso","date":"2026-12-14T09:00:00"}""" });
            Phone.Tap("[barra] icon_menu_notification_new");
            InOrder(Phone.WaitFor("| Primer aviso"), "| Segundo aviso", "| Primer aviso");
        }

        [Fact]
        public void EachNewsQueryKeepsItsOwnList()
        {
            StartAtHome();
            var service = new NewsService();
            // Each query keeps its own result: fetching all four items after the first two doesn't
            // change what GetFirstTwoNews returns.
            Assert.Equal(2, service.GetFirstTwoNews(true).Result.Count);
            Assert.Equal(2, service.GetRestOfNews(true).Result.Count);
            Assert.Equal(4, service.Get().Result.Count);
            Assert.Equal(2, service.GetFirstTwoNews().Result.Count);
        }
    }
}
