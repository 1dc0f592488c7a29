// Stand-in for an Android phone (none exists here): starts MainActivity, shows the current screen as text and takes input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Support.Design.Widget;
using Fenmerio.Droid;
using Fenmerio.Droid.Utils;
using Firebase.Messaging;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;
using AndroidView = Android.Views.View;
using Timer = System.Threading.Timer;

namespace StandInPhone
{
    /// <summary>
    /// The phone: one main-thread loop runs the app; the screen is the shown page (and what lies on
    /// top of it) printed as text. Tests use the same calls as the console.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 pixels with density 3, which gives layout 360 by 640
        /// units; a real device reports its own metrics.
        /// </summary>
        public const int WidthPixels = 1080, HeightPixels = 1920;
        public const float Density = 3;
        public static double Width => WidthPixels / Density;
        public static double Height => HeightPixels / Density;

        public MainActivity Activity { get; private set; }
        readonly Dictionary<Element, IVisualElementRenderer> renderers = new Dictionary<Element, IVisualElementRenderer>();
        readonly List<string> requests = new List<string>();
        List<Page> shownChain = new List<Page>();
        AlertArguments alert;
        Entry focused;
        Timer refreshTimer;
        int refreshing;

        /// <summary>
        /// Sets the screen, then creates MainActivity and runs its start on the main loop, as a
        /// launcher does. A fresh install starts with empty settings and no permission granted.
        /// </summary>
        public static Phone Start(bool freshInstall = true)
        {
            var phone = new Phone();
            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            metrics.WidthPixels = WidthPixels;
            metrics.HeightPixels = HeightPixels;
            metrics.Density = Density;
            Xamarin.Essentials.DeviceDisplay.ScreenMetrics = new Xamarin.Essentials.ScreenMetrics(WidthPixels, HeightPixels, Density);
            if (freshInstall)
            {
                Plugin.Settings.CrossSettings.Current.Clear();
                Android.App.Activity.ResetDevicePermissions();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            phone.Run(() =>
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, args) => phone.alert = args);
                Xamarin.Essentials.PhoneDialer.Opened += phone.OnDialer;
                Xamarin.Essentials.Browser.Opened += phone.OnBrowser;
                phone.Activity = new MainActivity();
                phone.Activity.PerformCreate(null);
                // Rg.Plugins.Popup's Android part draws a popup with its own page renderer, not the app's.
                Registrar.Registered.Register(typeof(Rg.Plugins.Popup.Pages.PopupPage), typeof(PageRenderer));
                phone.Activity.PerformStart();
                phone.Activity.PerformResume();
                // Firebase refreshes the token of a new install and starts the service with it.
                new MyFirebaseIIDService().OnTokenRefresh();
            });
            // The window refreshes on a 50 ms timer. Android draws on each display frame, so
            // changes show here up to about one tick later than on a device.
            phone.refreshTimer = new Timer(_ => phone.Tick(), null, 0, 50);
            return phone;
        }

        void OnDialer(string number) => requests.Add("llamada: " + number);

        void OnBrowser(string uri) => requests.Add("navegador: " + uri);

        void Tick()
        {
            if (Interlocked.Exchange(ref refreshing, 1) == 0)
            {
                MainLooper.Post(() =>
                {
                    try
                    {
                        Refresh();
                    }
                    finally
                    {
                        refreshing = 0;
                    }
                });
            }
        }

        /// <summary>Runs on the main loop and waits for it.</summary>
        /// <summary>Waits for running animations to end, as a person waits for the screen to stop moving.</summary>
        void Idle()
        {
            // Animations are waited on for at most 3 seconds, after which input goes ahead even if
            // something is still moving.
            for (var deadline = DateTime.UtcNow.AddSeconds(3); Run(() => Xamarin.Forms.Forms.IsAnimating) && DateTime.UtcNow < deadline;)
            {
                Thread.Sleep(20);
            }
        }

        public T Run<T>(Func<T> func)
        {
            return MainLooper.InvokeAsync(func).GetAwaiter().GetResult();
        }

        public void Run(Action action)
        {
            MainLooper.InvokeAsync(action).GetAwaiter().GetResult();
        }

        static Page MainPage => Xamarin.Forms.Application.Current?.MainPage;

        /// <summary>
        /// What a phone's window does between frames: appearing/disappearing for the page shown,
        /// layout at the screen size, and a renderer for each shown element.
        /// </summary>
        void Refresh()
        {
            var root = MainPage;
            if (root == null)
            {
                return;
            }
            var chain = new List<Page>();
            for (Page page = root; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
            {
                chain.Add(page);
            }
            int same = 0;
            while (same < chain.Count && same < shownChain.Count && chain[same] == shownChain[same])
            {
                same++;
            }
            if (same < shownChain.Count)
            {
                shownChain[same].SendDisappearing();
            }
            var oldChain = shownChain;
            shownChain = chain;
            for (int i = same; i < chain.Count; i++)
            {
                chain[i].SendAppearing();
            }
            if (same < chain.Count || same < oldChain.Count)
            {
                focused = null;
            }

            var screen = new Rectangle(0, 0, Width, Height);
            var shown = new HashSet<Element>();
            var tops = new List<Page> { root };
            tops.AddRange(PopupNavigation.PopupStack);
            foreach (var page in tops)
            {
                if (page.Bounds != screen)
                {
                    page.Layout(screen);
                }
                Visit(page, shown);
            }
            // What left the screen is removed from the window before what came on it is added.
            foreach (var gone in renderers.Keys.Where(e => !shown.Contains(e)).ToList())
            {
                (renderers[gone] as AndroidView)?.DispatchDetachedFromWindow();
                renderers.Remove(gone);
            }
            foreach (var element in shown)
            {
                if (element is VisualElement visual && !renderers.ContainsKey(element))
                {
                    var renderer = Platform.CreateRendererWithContext(visual, Activity);
                    renderers[element] = renderer;
                    (renderer as AndroidView)?.DispatchAttachedToWindow();
                }
            }
        }

        /// <summary>
        /// Walks what the window shows: the visible elements of a page, the current child page of
        /// containers and each list's rows, which Forms leaves to the platform to lay out.
        /// </summary>
        void Visit(Element element, HashSet<Element> shown)
        {
            if (element is VisualElement visual)
            {
                if (!visual.IsPlatformEnabled)
                {
                    visual.IsPlatformEnabled = true;
                }
                if (!visual.IsVisible)
                {
                    return;
                }
            }
            shown.Add(element);
            if (element is ListView list)
            {
                LayoutRows(list);
            }
            foreach (var child in Children(element))
            {
                Visit(child, shown);
            }
        }

        static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case IPageContainer<Page> container:
                    return container.CurrentPage == null ? new Element[0] : new[] { container.CurrentPage };
                case ListView list:
                    return new[] { list.HeaderElement }.Concat(Rows(list).Select(r => r.Cell is ViewCell vc ? (Element)vc.View : r.Cell)).Concat(new[] { list.FooterElement }).Where(e => e != null);
                case ViewCell cell:
                    return cell.View == null ? new Element[0] : new[] { cell.View };
                default:
                    return element.LogicalChildren;
            }
        }

        /// <summary>The rows of a list in order, with their group index (-1 when not grouped).</summary>
        static List<(Cell Cell, int Group, int Index)> Rows(ListView list)
        {
            var rows = new List<(Cell Cell, int Group, int Index)>();
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int g = 0; g < items.Count; g++)
            {
                if (!list.IsGroupingEnabled)
                {
                    rows.Add((items[g], -1, g));
                    continue;
                }
                rows.Add((items[g], g, -1));
                var group = items.GetGroup(g);
                for (int i = 0; i < group.Count; i++)
                {
                    rows.Add((group[i], g, i));
                }
            }
            return rows;
        }

        /// <summary>
        /// Each row is measured to its own height and stacked from the top, whatever the list's
        /// HasUnevenRows and RowHeight say. Forms on Android gives every row the list's RowHeight
        /// when HasUnevenRows is false.
        /// </summary>
        static void LayoutRows(ListView list)
        {
            double width = list.Width > 0 ? list.Width : Width, y = 0;
            foreach (var view in Children(list).OfType<View>())
            {
                if (!view.IsPlatformEnabled)
                {
                    view.IsPlatformEnabled = true;
                }
                double height = view.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
                var bounds = new Rectangle(0, y, width, height);
                if (view.Bounds != bounds)
                {
                    view.Layout(bounds);
                }
                y += view.IsVisible ? height : 0;
            }
        }

        // ---- the screen as text ----

        /// <summary>The current screen: dialogs, popups (top first), the page with its title and toolbar, the tab bar.</summary>
        public string Screen() => Run(() =>
        {
            Refresh();
            var sb = new StringBuilder();
            foreach (var (text, _, _) in Lines())
            {
                if (text.StartsWith(Joined, StringComparison.Ordinal) && sb.Length > 0)
                {
                    sb.Length -= System.Environment.NewLine.Length;
                    sb.Append("   " + text.Substring(Joined.Length));
                }
                else
                {
                    sb.Append(text);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        });

        /// <summary>Each line of the screen with what a tap on it reaches.</summary>
        IEnumerable<(string Text, Action Tap, int Layer)> Lines()
        {
            rows.Clear();
            var request = Android.App.Activity.PendingPermissionRequest;
            if (request != null)
            {
                yield return ("[sistema] ¿Permitir a Fenmerio acceder a la ubicación de este dispositivo?", null, int.MaxValue);
                yield return ("  [Permitir]", () => Android.App.Activity.AnswerPermissionRequest(true), int.MaxValue);
                yield return ("  [Denegar]", () => Android.App.Activity.AnswerPermissionRequest(false), int.MaxValue);
                yield break;
            }
            if (alert != null)
            {
                var shownAlert = alert;
                yield return ("[alerta] " + (shownAlert.Title == null ? "" : shownAlert.Title + ": ") + shownAlert.Message, null, int.MaxValue);
                if (shownAlert.Accept != null)
                {
                    yield return ("  [" + shownAlert.Accept + "]", () => { alert = null; shownAlert.SetResult(true); }, int.MaxValue);
                }
                yield return ("  [" + shownAlert.Cancel + "]", () => { alert = null; shownAlert.SetResult(false); }, int.MaxValue);
                yield break;
            }
            foreach (var popup in PopupNavigation.PopupStack.Reverse())
            {
                yield return ("[popup " + popup.GetType().Name + "]", null, int.MaxValue);
                foreach (var line in ElementLines(popup, 1))
                {
                    yield return line;
                }
                yield break;
            }
            var leaf = shownChain.LastOrDefault();
            if (leaf == null)
            {
                yield break;
            }
            var nav = shownChain.OfType<NavigationPage>().LastOrDefault();
            var title = new StringBuilder();
            if (nav != null && nav.Navigation.NavigationStack.Count > 1)
            {
                title.Append("← ");
            }
            title.Append("== " + (leaf.Title ?? "") + " ==");
            yield return (title.ToString(), null, int.MaxValue);
            foreach (var item in leaf.ToolbarItems)
            {
                var toolbarItem = item;
                yield return ("  [barra] " + (string.IsNullOrEmpty(item.Text) ? ImageName(item.IconImageSource) : item.Text), () => ((IMenuItemController)toolbarItem).Activate(), int.MaxValue);
            }
            foreach (var line in ElementLines(leaf, 0))
            {
                yield return line;
            }
            foreach (var request2 in requests)
            {
                yield return ("[sistema] " + request2, null, int.MaxValue);
            }
            var snackbar = Snackbar.Current;
            if (snackbar != null)
            {
                yield return ("[snackbar] " + snackbar.Text, null, int.MaxValue);
                yield return ("  [" + snackbar.ActionText + "]", () => snackbar.PerformAction(), int.MaxValue);
            }
            if (MainPage is MultiPage<Page> tabs)
            {
                var bar = string.Join(" | ", tabs.Children.Select((p, i) => (p == tabs.CurrentPage ? "*" : "") + (i + 1) + " " + ImageName(p.IconImageSource)));
                yield return ("[pestañas] " + bar, null, int.MaxValue);
            }
        }

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                default:
                    return source?.ToString();
            }
        }

        IEnumerable<(string Text, Action Tap, int Layer)> ElementLines(Element root, int indent)
        {
            var lines = new List<(string, Action, int)>();
            layers = 0;
            Describe(root, indent, new Point(0, 0), false, 0, lines);
            return lines;
        }

        int layers;

        /// <summary>
        /// Adds the lines an element shows. Layer grows with each later child of an absolute layout,
        /// which is drawn over the ones before it, so a tap reaches the top one first.
        /// </summary>
        void Describe(Element element, int indent, Point origin, bool scrolling, int layer, List<(string, Action, int)> lines)
        {
            var pad = new string(' ', indent * 2);
            if (element is VisualElement visual)
            {
                if (!visual.IsVisible || visual.Opacity <= 0)
                {
                    return;
                }
                origin = new Point(origin.X + (element is Page ? 0 : visual.X) + visual.TranslationX, origin.Y + (element is Page ? 0 : visual.Y) + visual.TranslationY);
                // A scrolling container never hides children by vertical position, so its whole
                // content is printed as if scrolled into view. A real screen shows only the part
                // inside the viewport.
                bool outside = visual.Width > 0 && (origin.X >= Width || origin.X + visual.Width <= 0)
                    || !scrolling && visual.Height > 0 && (origin.Y >= Height || origin.Y + visual.Height <= 0);
                if (outside)
                {
                    return;
                }
            }
            string text = Text(element);
            if (text != null)
            {
                var target = element;
                lines.Add((pad + text, () => Tap(target), layer));
            }
            if (element is Xamarin.Forms.Maps.Map && renderers.TryGetValue(element, out var mapRenderer) && mapRenderer is MapRenderer map && map.NativeMap != null)
            {
                foreach (var marker in map.NativeMap.Markers)
                {
                    var shownMarker = marker;
                    lines.Add((pad + "(marcador) " + marker.Title + (string.IsNullOrEmpty(marker.Snippet) ? "" : " — " + marker.Snippet) + " [icono " + marker.IconResourceId + "]", () => map.NativeMap.PerformInfoWindowClick(shownMarker), layer));
                }
            }
            if (element is WebView && renderers.TryGetValue(element, out var webRenderer) && webRenderer is WebViewRenderer web)
            {
                lines.Add((pad + "(web) " + (web.Control?.Url ?? "cargando…"), null, layer));
            }
            if (element is ListView list)
            {
                foreach (var row in Rows(list))
                {
                    lines.Add((pad + "•", () => TapRow(list, row.Cell), layer));
                    var view = row.Cell is ViewCell vc ? (Element)vc.View : row.Cell;
                    if (view != null)
                    {
                        Describe(view, indent + 1, origin, true, layer, lines);
                    }
                }
                foreach (var extra in new[] { list.HeaderElement, list.FooterElement }.Where(e => e != null))
                {
                    Describe(extra, indent + 1, origin, true, layer, lines);
                }
                return;
            }
            bool scrollChildren = scrolling || element is ScrollView;
            var childLines = new List<(string, Action, int)>();
            bool first = true;
            foreach (var child in element is IPageContainer<Page> ? new Element[0] : Children(element))
            {
                Describe(child, indent, origin, scrollChildren, element is AbsoluteLayout && !first ? ++layers : layer, childLines);
                first = false;
            }
            // A horizontal row of single-line children reads as one line.
            if (element is StackLayout stack && stack.Orientation == StackOrientation.Horizontal && childLines.Count > 1 && childLines.Count <= stack.Children.Count)
            {
                for (int i = 1; i < childLines.Count; i++)
                {
                    childLines[i] = (Joined + childLines[i].Item1.Trim(), childLines[i].Item2, childLines[i].Item3);
                }
                rows.Add((string.Join("   ", childLines.Select(l => l.Item1.Replace(Joined, "").Trim())), () => Tap(stack), layer));
            }
            lines.AddRange(childLines);
        }

        /// <summary>The rows printed as one line: a tap on the whole line taps the row itself.</summary>
        readonly List<(string Text, Action Tap, int Layer)> rows = new List<(string Text, Action Tap, int Layer)>();

        /// <summary>Marks a line that the screen prints on the same row as the one before it.</summary>
        const string Joined = "\u0001";

        /// <summary>How an element reads on the screen, or null when it shows no text of its own.</summary>
        static string Text(Element element)
        {
            switch (element)
            {
                case Label label:
                    // A span coloured transparent shows nothing.
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Where(s => s.TextColor != Color.Transparent).Select(s => s.Text)) : label.Text;
                    return string.IsNullOrWhiteSpace(text) ? null : text;
                case Fenmerio.Controls.ButtonToogle toggle:
                    return "[" + toggle.Text + "]" + (toggle.IsToogle ? " ✓" : "");
                case Button button:
                    return "[" + (string.IsNullOrEmpty(button.Text) ? ImageName(button.ImageSource) : button.Text) + "]";
                case Entry entry:
                    return "[entrada] " + (string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.Text);
                case Image image:
                    return image.Source == null ? null : "(imagen) " + ImageName(image.Source);
                case FFImageLoading.Forms.CachedImage cached:
                    return cached.Source == null ? null : "(imagen) " + ImageName(cached.Source);
                case TextCell cell:
                    return cell.Text;
                default:
                    return null;
            }
        }

        // ---- input ----

        /// <summary>
        /// Taps the first thing on the screen that reads TEXT (exactly, else containing it),
        /// waiting a moment for it to show, as a person would.
        /// </summary>
        public void Tap(string text)
        {
            Idle();
            var deadline = DateTime.UtcNow.AddSeconds(3);
            while (!Run(() =>
            {
                Refresh();
                var lines = Lines().Where(l => l.Tap != null).OrderByDescending(l => l.Layer).ToList();
                var hit = lines.FirstOrDefault(l => Clean(l.Text) == text);
                if (hit.Tap == null)
                {
                    hit = rows.OrderByDescending(r => r.Layer).FirstOrDefault(r => r.Text == text);
                }
                if (hit.Tap == null)
                {
                    hit = lines.FirstOrDefault(l => l.Text.Replace(Joined, "").Contains(text));
                }
                if (hit.Tap == null)
                {
                    return false;
                }
                requests.Clear();
                hit.Tap();
                return true;
            }))
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new InvalidOperationException("Nothing on the screen reads \"" + text + "\".");
                }
                Thread.Sleep(50);
            }
        }

        static string Clean(string line)
        {
            var trimmed = line.Replace(Joined, "").Trim();
            var m = Regex.Match(trimmed, @"^(?:\[barra\] |\[entrada\] |\(imagen\) |\(marcador\) )?\[?(.*?)\]?(?: ✓)?$");
            return m.Success ? m.Groups[1].Value : trimmed;
        }

        /// <summary>
        /// A tap reaches the element and climbs to the first that handles it: a button, a tap
        /// gesture, an entry (focus) or a list row.
        /// </summary>
        void Tap(Element element)
        {
            // A tap goes to the element behind the chosen line and climbs its logical parents.
            // Android instead sends a touch to the views found under its coordinates, so anything
            // drawn over the element does not block it here.
            for (var e = element; e != null && !(e is Page); e = e.Parent)
            {
                switch (e)
                {
                    case Button button:
                        if (button.IsEnabled)
                        {
                            button.SendClicked();
                        }
                        return;
                    case Entry entry:
                        focused = entry;
                        return;
                    case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        {
                            tap.SendTapped(view);
                        }
                        return;
                    case Cell cell when cell.Parent is ListView list:
                        TapRow(list, cell);
                        return;
                }
            }
        }

        static void TapRow(ListView list, Cell cell)
        {
            var row = Rows(list).FirstOrDefault(r => r.Cell == cell);
            if (row.Index < 0)
            {
                return;
            }
            if (row.Group < 0)
            {
                list.NotifyRowTapped(row.Index, cell);
            }
            else
            {
                list.NotifyRowTapped(row.Group, row.Index, cell);
            }
        }

        /// <summary>Types into the entry last tapped, else the first entry on the screen (replacing its text).</summary>
        public void Type(string text)
        {
            Idle();
            Run(() =>
            {
                Refresh();
                var entry = focused ?? Shown().OfType<Entry>().FirstOrDefault();
                if (entry == null)
                {
                    throw new InvalidOperationException("No entry on the screen.");
                }
                // The entry's whole text is replaced in one assignment. A keyboard on Android
                // inserts characters at the cursor one key at a time, so text-change handlers run
                // once here rather than once per character.
                entry.Text = text;
            });
        }

        IEnumerable<Element> Shown()
        {
            var shown = new HashSet<Element>();
            var top = PopupNavigation.PopupStack.LastOrDefault() ?? (Element)shownChain.LastOrDefault();
            if (top != null)
            {
                Visit(top, shown);
            }
            return shown;
        }

        /// <summary>Selects tab N (from 1) of the tab bar.</summary>
        public void Tab(int number)
        {
            Idle();
            Run(() =>
            {
                var tabs = (MultiPage<Page>)MainPage;
                // The tab is switched by setting CurrentPage directly, not by a touch on the tab
                // bar.
                tabs.CurrentPage = tabs.Children[number - 1];
                Refresh();
            });
        }

        /// <summary>The back key: closes a dialog or popup, else goes back in the tab's navigation.</summary>
        public void Back()
        {
            Idle();
            Run(() =>
            {
                if (alert != null)
                {
                    var shownAlert = alert;
                    alert = null;
                    shownAlert.SetResult(false);
                    return;
                }
                var popup = PopupNavigation.PopupStack.LastOrDefault();
                if (popup != null)
                {
                    if (!popup.SendBackButtonPressed())
                    {
                        Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(popup.Navigation, popup);
                    }
                    return;
                }
                var nav = shownChain.OfType<NavigationPage>().LastOrDefault();
                if (nav != null && nav.Navigation.NavigationStack.Count > 1)
                {
                    nav.PopAsync();
                }
                else
                {
                    // The result of the back press is ignored, so the app stays open. On Android,
                    // a back press that no page handles falls through to the activity, which
                    // finishes it.
                    MainPage.SendBackButtonPressed();
                }
            });
        }

        /// <summary>Pulls the first list on the screen that refreshes on a pull.</summary>
        public void Pull()
        {
            Idle();
            Run(() =>
            {
                Refresh();
                var list = Shown().OfType<ListView>().FirstOrDefault(l => l.IsPullToRefreshEnabled && l.RefreshAllowed);
                if (list == null)
                {
                    throw new InvalidOperationException("No list to pull on the screen.");
                }
                // Refreshing starts at once, with no drag gesture to go through first.
                list.IsRefreshing = true;
                list.SendRefreshing();
            });
        }

        /// <summary>Taps the info window of the map marker with this title.</summary>
        public void Marker(string title)
        {
            Idle();
            Run(() =>
            {
                Refresh();
                foreach (var map in renderers.Values.OfType<MapRenderer>())
                {
                    var marker = map.NativeMap?.Markers.FirstOrDefault(m => m.Title == title);
                    if (marker != null)
                    {
                        // The info window's click fires directly. On a device the marker must be
                        // tapped first to open its info window.
                        map.NativeMap.PerformInfoWindowClick(marker);
                        return;
                    }
                }
                throw new InvalidOperationException("No marker titled \"" + title + "\".");
            });
        }

        /// <summary>A Firebase message with this data reaches the app's messaging service; an empty "body" sends it data-only.</summary>
        public void Push(IDictionary<string, string> data)
        {
            Run(() =>
            {
                data.TryGetValue("body", out var body);
                new MyFirebaseMessagingReceive().OnMessageReceived(new RemoteMessage("/topics/all", data, body == "" ? null : body ?? "Fenmerio"));
            });
        }

        /// <summary>The renderer the phone made for an element now shown, or null.</summary>
        public IVisualElementRenderer RendererOf(Element element) => Run(() => renderers.TryGetValue(element, out var r) ? r : null);

        /// <summary>Polls the screen until it contains the text (or the timeout passes) and returns it.</summary>
        public string WaitFor(string text, int timeoutMs = 15000)
        {
            return WaitUntil(s => s.Contains(text), timeoutMs, "\"" + text + "\"");
        }

        public string WaitUntil(Func<string, bool> condition, int timeoutMs = 15000, string what = "the condition")
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            string screen;
            while (!condition(screen = Screen()))
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException("The screen did not show " + what + ":\n" + screen);
                }
                Thread.Sleep(50);
            }
            return screen;
        }

        /// <summary>Waits until the screen stops changing for a moment, then returns it.</summary>
        public string Settle(int quietMs = 400, int timeoutMs = 10000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            string last = Screen();
            var since = DateTime.UtcNow;
            while (DateTime.UtcNow < deadline)
            {
                Thread.Sleep(50);
                var now = Screen();
                if (now != last)
                {
                    last = now;
                    since = DateTime.UtcNow;
                }
                else if ((DateTime.UtcNow - since).TotalMilliseconds >= quietMs)
                {
                    break;
                }
            }
            return last;
        }

        public void Dispose()
        {
            refreshTimer?.Dispose();
            Run(() =>
            {
                // Closing the phone only pauses the activity. It never goes on to the stop and
                // destroy steps that Android runs when an app is closed.
                Activity?.PerformPause();
                foreach (var renderer in renderers.Values.OfType<AndroidView>())
                {
                    renderer.DispatchDetachedFromWindow();
                }
                renderers.Clear();
                PopupNavigation.PopupStack.ToList().ForEach(p => Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(p.Navigation, p));
                Snackbar.Current?.Dismiss();
                MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                Xamarin.Essentials.PhoneDialer.Opened -= OnDialer;
                Xamarin.Essentials.Browser.Opened -= OnBrowser;
            });
        }
    }
}
