/*
 * Exercises the map tab: one marker per school, the school detail panel, the type chips, the
 * filter panel and the search list. Markers are counted from the "(marcador)" rows in the screen
 * text, while layout and animation state come from walking the Xamarin.Forms logical tree inside
 * Phone.Run. The panels slide with TranslateTo, so Shows and several waits also require that no
 * such animation is running; otherwise the next tap could land on a moving panel. The sample data
 * gives six markers, and tests that change the data call Write before opening the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenmerio.Controls;
using Fenmerio.Views.Map;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace Fenmerio.Tests
{
    public class MapTests : PhoneTest
    {
        /// <summary>
        /// Each marker is rendered as one "(marcador)" row, so this count is the number of markers
        /// drawn.
        /// </summary>
        static int Markers(string screen) => Regex.Matches(screen, @"\(marcador\)").Count;

        /// <summary>
        /// Depth-first walk that yields an element and then all of its logical descendants. It
        /// reaches views that FindByName on a single page doesn't.
        /// </summary>
        static IEnumerable<Element> Tree(Element e) => new[] { e }.Concat(e.LogicalChildren.SelectMany(Tree));

        /// <summary>
        /// Throws through First when nothing matches, so a missing view fails at the lookup. It
        /// walks live UI objects and is called inside Phone.Run.
        /// </summary>
        T Find<T>(Func<T, bool> match) where T : Element => Tree(Application.Current.MainPage).OfType<T>().First(match);

        /// <summary>Waits for the text once the panels have slid into place.</summary>
        string Shows(string text) => Phone.WaitUntil(s => s.Contains(text)
            && !Phone.Run(() => Tree(Application.Current.MainPage).OfType<View>().Any(v => v.AnimationIsRunning("TranslateTo"))), what: text);

        string OpenMap()
        {
            StartAtHome();
            Phone.Tab(2);
            // Six is the number of markers for the sample schools.
            return Phone.WaitUntil(s => Markers(s) == 6, what: "six markers");
        }

        [Fact]
        public void MapShowsOneMarkerPerSchoolWithItsTypeIconAndAlertsWhenLoadingFails()
        {
            // A records file the server cannot serve: one of the three loads fails.
            Write("Regions", "{}");
            // Keeps the original records so they can be restored once the failure cases are
            // checked.
            var schools = Read("Schools");
            // Adds a school with no location in front of the existing records.
            Write("Schools", schools.Replace("[", "[{\"id\":9,\"name\":\"Escuela sin ubicación\",\"type\":\"Alianza\"},"));
            StartAtHome();
            var popups = new List<string>();
            // Logs the popup stack's type names at each change. An empty string means the stack
            // emptied.
            EventHandler seen = (s, e) => popups.Add(string.Join(",", PopupNavigation.PopupStack.Select(p => p.GetType().Name)));
            PopupNavigation.Changed += seen;
            Phone.Tab(2);
            Phone.WaitFor("[alerta] No se pudieron obtener los datos, intente nuevamente más tarde");
            Phone.Tap("Aceptar");
            // After the failed load, no marker is drawn.
            Assert.Equal(0, Markers(Phone.Screen()));

            // Back on the tab after the failure, the page loads again: a school with no place fails it.
            Write("Regions", "[{\"id\":1,\"name\":\"Arecibo\",\"row\":0,\"column\":0,\"colSpan\":1}]");
            Phone.Tab(1);
            // Leaving the tab and returning makes the page load again after a failure.
            Phone.Tab(2);
            Phone.WaitFor("[alerta] No se pudieron obtener los datos, intente nuevamente más tarde");
            Phone.Tap("Aceptar");
            Write("Schools", schools);
            // A last-request time of MinValue always counts as expired, so the next visit fetches
            // schools again instead of reusing the stored list.
            Phone.Run(() => Fenmerio.Configuration.Settings.LastPetitionSchools = DateTime.MinValue);
            Phone.Tab(1);
            Phone.Tab(2);
            var screen = Phone.WaitUntil(s => Markers(s) == 6, what: "six markers");
            PopupNavigation.Changed -= seen;

            // Three loads happen here, two failures and one success, and each opens the loader and
            // then empties the stack.
            Assert.Equal(new[] { "CustomLoaderPage", "", "CustomLoaderPage", "", "CustomLoaderPage", "" }, popups);
            Assert.DoesNotContain("[popup", screen);
            Assert.Contains("(marcador) Escuela Luis Muñoz Rivera [icono 2130837821]", screen);
            Assert.Contains("(marcador) Escuela Ramón Power [icono 2130837823]", screen);
            Assert.Contains("(marcador) Escuela Julia de Burgos [icono 2130837819]", screen);
            Assert.DoesNotContain("Segundo Ruiz Belvis", screen);
        }

        [Fact]
        public void MarkerOpensSchoolDetailThatDialsAlertsAndCloses()
        {
            OpenMap();
            Phone.Marker("Escuela Betances");
            // The detail panel slides in, and Shows waits until the slide has ended.
            var screen = Shows("http://escuela betances");
            foreach (var line in new[] { "(marcador) Escuela Betances [icono 2130837824]", "(imagen) icon_point_purple_big   Escuela Refugio", "\nEscuela Betances", "Rector:", "\nPonce", "\nJuana Díaz", "787-555-0105", "http://escuela betances" })
            {
                Assert.Contains(line, screen);
            }

            Phone.Tap("787-555-0105");
            Phone.WaitFor("[sistema] llamada: 787-555-0105");
            Phone.Tap("http://escuela betances");
            // The web value is not a valid URL, so the unavailable alert appears.
            Phone.WaitFor("[alerta] En estos momentos no se puede acceder a la página web solicitada");
            Phone.Tap("Aceptar");
            Phone.Tap("icon_close_circle_turquoise");
            // The name shown in the detail stands in as proof that the panel closed.
            Phone.WaitUntil(s => !s.Contains("María Santiago"), what: "the detail closed");

            // An empty phone shows no text; a tap on its place still reaches the dialer.
            Phone.Marker("Escuela Julia de Burgos");
            Assert.Contains("(imagen) icon_point_gray_big   Otras Escuelas", Shows("https://juliadeburgos.example.com"));
            Phone.Run(() =>
            {
                // With no phone text there is nothing for Phone.Tap to find, so the label's
                // recognizer is fired directly on the UI thread; the error alert then shows that
                // the empty number reaches the dialer.
                var phone = Find<SchoolMapDetailView>(v => v.SchoolName == "Escuela Julia de Burgos").FindByName<Label>("lblSchoolPhone");
                ((TapGestureRecognizer)phone.GestureRecognizers[0]).SendTapped(phone);
            });
            Phone.WaitFor("[alerta] Ocurrió un error, intente nuevamente");
        }

        [Fact]
        public void TypeChipAndFilterPanelNarrowTheMarkers()
        {
            // Removes every Camuy city field from the school records before the map opens.
            Write("Schools", Read("Schools").Replace("\"city\": \"Camuy\", ", ""));
            OpenMap();
            Phone.Tap("Filtros");
            Shows("[Aplicar filtros en mapa]");
            var panel = Phone.Run(() => Find<SchoolFilterView>(_ => true));
            // Bounds are read on the UI thread after the panel has finished sliding in, so the
            // layout is final.
            var bounds = Phone.Run(() => new[] { "Arecibo", "Ponce", "Hatillo", "Camuy", "Juana Díaz" }
                .Select(name => Find<ButtonToogle>(b => b.Text == name).Bounds).ToArray());
            // The first two toggles share a row, left to right. "Juana Díaz" sits on a lower row
            // and is more than one and a half times as wide as the others.
            Assert.Equal(bounds[0].Y, bounds[1].Y);
            Assert.True(bounds[1].X > bounds[0].X);
            Assert.Equal(bounds[2].Y, bounds[3].Y);
            Assert.True(bounds[4].Y > bounds[2].Y && bounds[4].Width > 1.5 * bounds[2].Width);

            Phone.Tap("Camuy");
            Phone.WaitFor("[Camuy] ✓");
            Phone.Tap("Reiniciar filtros");
            // Resetting clears every check mark.
            Phone.WaitUntil(s => !s.Contains("✓"), what: "the toggles cleared");
            Phone.Tap("Hatillo");
            Phone.Tap("Ponce");
            Phone.Tap("Aplicar filtros en mapa");
            // Hatillo and Ponce together leave five markers, and the panel closes when the filters
            // are applied.
            var screen = Phone.WaitUntil(s => Markers(s) == 5 && !s.Contains("[Aplicar"), what: "five markers, panel closed");
            Assert.DoesNotContain("Ramón Power", screen);

            // Every type tap also slides the panel away; the next "Filtros" waits for that.
            Phone.Tap("Escuelas Alianza");
            // The captured panel's own animation is also watched, because the next "Filtros" tap
            // needs the panel at rest.
            Phone.WaitUntil(s => Markers(s) == 2 && !Phone.Run(() => panel.AnimationIsRunning("TranslateTo")), what: "two markers");
            Phone.Tap("Filtros");
            Shows("[Aplicar filtros en mapa]");
            Phone.Tap("icon_close_white");
            // Closing the panel with its X shows all six markers again, and no type stays chosen.
            screen = Phone.WaitUntil(s => Markers(s) == 6 && !s.Contains("[Aplicar"), what: "six markers, panel closed");
            Assert.DoesNotContain("icon_close_blue", screen);

            Phone.Tap("Escuelas Alianza");
            screen = Phone.WaitUntil(s => Markers(s) == 2, what: "two markers");
            // A chosen type shows its close icon on the chip.
            Assert.Contains("(imagen) icon_close_blue", screen);
            // Both remaining markers share the Alianza icon.
            Assert.Equal(2, Regex.Matches(screen, @"\[icono 2130837821\]").Count);
            Phone.Tap("icon_close_blue");
            // Tapping the chip's close icon removes the type filter.
            Assert.DoesNotContain("icon_close_blue", Phone.WaitUntil(s => Markers(s) == 6, what: "six markers"));
        }

        [Fact]
        public void SearchFiltersByLabelCountsAndOpensTheSelectedSchool()
        {
            OpenMap();
            Phone.Tap("Buscar");
            var all = Shows("[entrada] (Buscar)");
            Assert.Contains("Escuela Lola Rodríguez - Regular - Juana Díaz - Ponce", all);
            // Each row reads name - type - city - region, and with no search text all six are
            // listed without a count label.
            Assert.Equal(6, Regex.Matches(all, "•").Count);

            // Matching ignores case: the upper-case query still finds two schools.
            Phone.Type("ESCUELA R");
            var screen = Phone.WaitFor("2 resultados");
            Assert.Equal(2, Regex.Matches(screen, "•").Count);
            Assert.Contains("Escuela Ramón Power - Refugio - Camuy - Arecibo", screen);
            Assert.Contains("Escuela Rafael Hernández - Alianza - Juana Díaz - Ponce", screen);
            Phone.Type("");
            // Clearing the text restores the full list and removes the count label.
            Assert.DoesNotContain("resultado", Phone.WaitUntil(s => Regex.Matches(s, "•").Count == 6, what: "the full list"));
            Phone.Type("betances");
            // The count label uses the singular form for one match.
            Assert.DoesNotContain("1 resultados", Phone.WaitFor("1 resultado"));

            Phone.Tap("Escuela Betances - Refugio - Juana Díaz - Ponce");
            // Choosing a result closes the search and opens that school's detail.
            screen = Phone.WaitUntil(s => s.Contains("María Santiago") && !s.Contains("[entrada]"), what: "the detail, search closed");
            Assert.Contains("Escuela Refugio", screen);
        }
    }
}
