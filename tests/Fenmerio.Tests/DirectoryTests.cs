/*
 * Drives the app's directory tab and checks the screen text the phone renders. Each test opens the
 * directory home, taps into a list or a detail page and reads the result; colours, alignment and
 * group headers come from the live Xamarin.Forms page tree through Phone.Run, which runs on the UI
 * thread. Tests that need their own records call Write before opening the tab, because Write
 * replaces the JSON the local API serves for the Directories model. The tests cover letter and
 * category grouping, search, detail layout, web links, the PDF download and the alert for an empty
 * "Apoya el DE" list.
 */
using System;
using System.IO;
using System.Linq;
using Fenmerio.Views.Commons;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Fenmerio.Tests
{
    public class DirectoryTests : PhoneTest
    {
        // The page shown in the directory tab.
        static Page Top => ((NavigationPage)((TabbedPage)Application.Current.MainPage).CurrentPage).CurrentPage;

        /// <summary>
        /// Asserts against the app's own palette entries rather than literal colours, so a palette
        /// change doesn't break the comparison.
        /// </summary>
        static Color Resource(string key) => (Color)Application.Current.Resources[key];

        /// <summary>
        /// Tab 4 is the directory. Waiting for the "Apoya el DE" label means the returned screen
        /// text already holds the directory home buttons.
        /// </summary>
        string OpenDirectory()
        {
            StartAtHome();
            Phone.Tab(4);
            return Phone.WaitFor("Apoya el DE");
        }

        /// <summary>
        /// A list page shows its title as "== title ==". The marker only proves the page was
        /// pushed, so callers wait for a specific entry themselves when they need one.
        /// </summary>
        void OpenList(string button)
        {
            OpenDirectory();
            Phone.Tap(button);
            Phone.WaitFor("== " + button + " ==");
        }

        [Fact]
        public void ListsGroupTheirOwnTypeByLetterOrCategoryAndSearchRebuildsTheGroups()
        {
            var home = OpenDirectory();
            foreach (var button in new[] { "Directorio de Oficinas", "Manejo de Emergencias", "Estudiantes y Comunidad", "Comunicaciones Oficiales", "Apoya el DE" })
            {
                // Each button row is rendered as its text, three spaces, then its arrow image.
                Assert.Contains(button + "   (imagen) icon_arrow_next", home);
            }

            Phone.Tap("Directorio de Oficinas");
            var offices = Phone.WaitFor("Oficina Regional de Ponce   ORP");
            // Headers and entries are both bullet rows. Office headers hold only an initial, so
            // "B" comes before its entry and the "O" group follows. The emergency entry must not
            // appear because it is of another type.
            Assert.Contains("•\n  B\n•\n  Biblioteca Central   BC\n•\n  O\n", offices);
            Assert.DoesNotContain("Huracanes", offices);
            // Group 0 is the first letter group. Its circle colour can only be reached through the
            // ListView's templated group header cell.
            var circle = Phone.Run(() => ((ViewCell)((ITemplatedItemsView<Cell>)Top.FindByName<ListView>("listDirectory")).TemplatedItems.GetGroup(0).HeaderContent).FindByName<Frame>("circleLetter").BackgroundColor);
            Assert.Equal(Resource("Blue"), circle);

            // The search rebuilds the groups from the matches, so the "O" header goes away
            // together with its entry instead of staying empty.
            Phone.Type("Bib");
            var found = Phone.WaitUntil(s => !s.Contains("Oficina Regional"));
            Assert.Contains("•\n  B\n•\n  Biblioteca Central   BC\n", found);
            Assert.DoesNotContain("  O\n", found);
            // After typing "bib" the list no longer holds the entry.
            Phone.Type("bib");
            Phone.WaitUntil(s => !s.Contains("Biblioteca Central"));

            Phone.Back();
            Phone.Tap("Comunicaciones Oficiales");
            var memos = Phone.WaitFor("Carta circular de evaluación");
            // Official communications are grouped by their category names instead of by letter.
            Assert.Contains("•\n  Memorandos\n•\n  Memorando de calendario\n•\n  Memorando de transporte\n•\n  Cartas circulares\n", memos);
        }

        [Fact]
        public void DetailPagesShowTheEntryOpenItsWebSiteAndGoBack()
        {
            // These records replace the sample directory data before the app starts. Entry 1 fills
            // every detail field. Entry 2 has a web site that is not a URL. Entries 3 and 4 have
            // no icon.
            Write("Directories", @"[
 {""id"":1,""type"":""Directorio de Oficinas"",""title"":""Oficina de Asuntos Académicos"",""webSite"":""https://academicos.example.com"",""description"":""Coordina los programas."",""icon"":""http://localhost:5080/files/icon_office.png"",""boss"":""Elena Marrero"",""address"":""Calle Principal 100"",""phoneNumber"":""787-555-0201"",""faxNumber"":""787-555-0202"",""routeAma"":""Ruta T3"",""revisionDate"":""2026-11-02T00:00:00""},
 {""id"":2,""type"":""Directorio de Oficinas"",""title"":""Oficina sin web"",""webSite"":""oficina punto example""},
 {""id"":3,""type"":""Manejo de Emergencias"",""title"":""Huracanes"",""description"":""Qué hacer.""},
 {""id"":4,""type"":""Comunicaciones Oficiales"",""title"":""Memorando"",""category"":""Memorandos""}]");
            OpenList("Directorio de Oficinas");
            Phone.Tap("Oficina de Asuntos Académicos");
            var detail = Phone.WaitFor("[Volver al directorio]");
            // The page reads top to bottom, and the one address appears under both the postal and
            // the physical heading. The date part comes from DateTime's default ToString, so it
            // follows the test machine's culture.
            Assert.Contains("(imagen) http://localhost:5080/files/icon_office.png\nOficina de Asuntos Académicos\nCoordina los programas.\nJefe\nElena Marrero\n"
                + "Dirección Postal\nCalle Principal 100\nDirección Física\nCalle Principal 100\nCuadro Telefónico\n787-555-0201\nFax\n787-555-0202\n"
                + "Sitio web\nhttps://academicos.example.com\nRutas de la AMA\nRuta T3\nRevisado por última vez:    " + new DateTime(2026, 11, 2), detail);
            // An entry with an icon keeps its title left-aligned; the loop below expects centred
            // titles for entries without one.
            Assert.Equal(TextAlignment.Start, Phone.Run(() => Top.FindByName<Label>("lblFullName").HorizontalTextAlignment));
            Phone.Tap("https://academicos.example.com");
            Phone.WaitFor("[sistema] navegador: https://academicos.example.com");

            Phone.Tap("Volver al directorio");
            Phone.WaitFor("Oficina sin web");
            Phone.Tap("Oficina sin web");
            Phone.WaitFor("[Volver al directorio]");
            Phone.Tap("oficina punto example");
            // A web site that isn't a valid URL produces this alert instead of a browser launch.
            Phone.WaitFor("[alerta] En estos momentos no se puede acceder a la página web solicitada");
            Phone.Tap("Aceptar");

            foreach (var (list, title) in new[] { ("Manejo de Emergencias", "Huracanes"), ("Comunicaciones Oficiales", "Memorando") })
            {
                // Two Backs are needed: the first leaves the detail page and the second leaves the
                // list.
                Phone.Back();
                Phone.Back();
                Phone.WaitFor("Apoya el DE");
                Phone.Tap(list);
                Phone.WaitFor("== " + list + " ==");
                Phone.Tap(title);
                var page = Phone.WaitFor("[Volver al directorio]");
                // Only the text above the title is searched, so an image lower on the page doesn't
                // count.
                Assert.DoesNotContain("(imagen)", page.Substring(0, page.IndexOf(title + "\n")));
                Assert.Equal(TextAlignment.Center, Phone.Run(() => Top.FindByName<Label>("lblFullName").HorizontalTextAlignment));
            }
        }

        [Fact]
        public void StudentEntryDownloadsItsPdfIntoTheViewerUnderTheLoader()
        {
            OpenList("Estudiantes y Comunidad");
            Phone.WaitFor("Guía de matrícula");
            var loaderShown = false;
            // The loader can open and close between screen reads, so the Changed handler latches
            // whether a CustomLoaderPage was ever on the stack.
            EventHandler changed = (sender, e) => loaderShown |= PopupNavigation.PopupStack.Any(p => p is CustomLoaderPage);
            PopupNavigation.Changed += changed;
            // Records how many errors are already logged so that only errors raised after this tap
            // are checked.
            var errors = Xamarin.Forms.Platform.Android.MainLooper.Errors.Count;
            try
            {
                Phone.Tap("Calendario escolar");
                const string viewer = "(web) file:///android_asset/pdfjs/web/viewer.html?file=";
                // Waits until the viewer is shown and no popup is left, meaning the download
                // finished and the loader closed.
                var screen = Phone.WaitUntil(s => s.Contains(viewer) && !s.Contains("[popup"));
                Assert.True(loaderShown);
                Assert.DoesNotContain("[alerta]", screen);
                var line = screen.Split('\n').First(l => l.StartsWith(viewer));
                // The local file path follows the viewer prefix; reading that file confirms what
                // was downloaded.
                var pdf = line.Substring(viewer.Length);
                Assert.EndsWith("Download/pred.pdf", pdf);
                Assert.Contains("Calendario escolar 2026-2027 - documento de prueba", File.ReadAllText(pdf));
                Assert.DoesNotContain(Xamarin.Forms.Platform.Android.MainLooper.Errors.Skip(errors), e => e is InvalidOperationException);
            }
            finally
            {
                // PopupNavigation is static, so the handler would keep firing in later tests if it
                // weren't removed here.
                PopupNavigation.Changed -= changed;
            }

            Phone.Tap("Volver al directorio");
            Phone.Tap("Guía de matrícula");
            // "Guía de matrícula" gets the unavailable alert instead of the viewer.
            Phone.WaitFor("[alerta] La información no se encuentra disponible en estos momentos");
        }

        [Fact]
        public void ApoyaElDeShowsTheFirstEntryOrTheAlertWhenThereIsNone()
        {
            OpenDirectory();
            Phone.Tap("Apoya el DE");
            var adopt = Phone.WaitFor("== Adopta una escuela ==");
            // "Apoya el DE" skips the list and opens its first entry directly.
            Assert.Contains("(imagen) http://localhost:5080/files/school.png\nEmpresas y ciudadanos apoyan a las escuelas del distrito.\n", adopt);
            Assert.Equal(Resource("YellowLink"), Phone.Run(() => Top.FindByName<Label>("lblWebSite").TextColor));
            // Ends this run so the next Start is a fresh install that reads the new records.
            Phone.Dispose();

            // Only an office entry remains, so "Apoya el DE" has no entry to open.
            Write("Directories", @"[{""id"":1,""type"":""Directorio de Oficinas"",""title"":""Biblioteca Central""}]");
            OpenDirectory();
            Phone.Tap("Apoya el DE");
            Phone.WaitFor("[alerta] Por el momento no se encuentra disponible");
        }
    }
}
