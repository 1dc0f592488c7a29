using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Views;
using Fenmerio.Configuration;
using Fenmerio.Controls;
using Fenmerio.Dependencies;
using Fenmerio.Droid.Utils;
using Fenmerio.Views.Home;
using Firebase.Messaging;
using Rg.Plugins.Popup.Services;
using StandInPhone;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Fenmerio.Tests
{
    // The Android half's own work: screen size, location permission, push service, renderers.
    public class AndroidTests : PhoneTest
    {
        /// <summary>
        /// Depth-first with each element before its logical children, so First() over it finds the
        /// earliest match in tree order.
        /// </summary>
        static IEnumerable<Element> All(Element e) => new[] { e }.Concat(e.LogicalChildren.SelectMany(All));

        /// <summary>
        /// Expects the main page to be a TabbedPage whose children are NavigationPages; any other
        /// shape throws InvalidCastException.
        /// </summary>
        static Page Tab(int index) => ((NavigationPage)((TabbedPage)Application.Current.MainPage).Children[index]).CurrentPage;

        [Fact]
        public void NewsImagesMasksAndAdPopupAreSizedFromTheScreenInDp()
        {
            Start();
            Phone.WaitFor("[popup AdPopupPage]");
            // The ad image is the first child of imageFrame in the last popup on the stack, the
            // one most recently pushed.
            var ad = Phone.Run(() => PopupNavigation.PopupStack.Last().FindByName<StackLayout>("imageFrame").Children[0]);
            // Width is the 360 dp screen width over 1.1, about 327.3, and height that width times
            // 1.6, about 523.6.
            Assert.Equal((360 / 1.1, 360 / 1.1 * 1.6), (ad.WidthRequest, ad.HeightRequest));
            Assert.Equal(640, Phone.Run(() => DependencyService.Get<IUtilsDependency>().GetScreenHeight()));

            Phone.Tap("icon_close_circle_blue");
            Phone.WaitFor("Comienza la matrícula escolar");
            // The first item's cell view is a ContentView wrapping the NewsView; the casts follow
            // that template shape and throw if it changes.
            var news = Phone.Run(() => (NewsView)((ContentView)((ViewCell)Tab(0).FindByName<ITemplatedItemsView<Cell>>("listNews").TemplatedItems[0]).View).Content);
            var image = Phone.Run(() => news.FindByName<AbsoluteLayout>("layoutImage"));
            // The image is full screen width, 360, and 360 / 1.11, about 324.3, high.
            Assert.Equal((360, 360 / 1.11), (image.WidthRequest, image.HeightRequest));
            Assert.Equal(240, news.HeightMask);
        }

        [Fact]
        public void LocationIsAskedOnAFreshInstallAgainThroughTheSnackbarAfterARefusalAndNotOnceGranted()
        {
            Write("AdNews", "[]"); // no ad popup to cover the snackbar
            Phone = Phone.Start();
            Phone.WaitFor("[Permitir]");
            Phone.Tap("Denegar");
            // After a refusal the permission stays missing.
            Assert.False(Phone.Run(PermissionManager.HasLocationPermission));
            Phone.Dispose();

            // Later launches keep the stored state of the earlier one instead of starting as a
            // fresh install.
            Phone = Phone.Start(freshInstall: false);
            var screen = Phone.WaitFor("Comienza la matrícula escolar");
            Assert.Contains("[snackbar] ¿Permitir a la aplicación acceder a su ubicación?", screen);
            // On the second launch the app asks through its snackbar, so no system permission
            // request is pending until Aceptar is tapped.
            Assert.Null(Android.App.Activity.PendingPermissionRequest);
            Phone.Tap("Aceptar");
            Phone.WaitFor("[Permitir]");
            Phone.Tap("Permitir");
            Assert.True(Phone.Run(PermissionManager.HasLocationPermission));
            Phone.Dispose();

            // Third launch with the permission granted: neither the system request nor the
            // snackbar appears.
            Phone = Phone.Start(freshInstall: false);
            Assert.Null(Android.App.Activity.PendingPermissionRequest);
            Assert.Null(Snackbar.Current);
        }

        [Fact]
        public void TokenRefreshSubscribesToAllAndMessagesRouteByTheirData()
        {
            // FirebaseMessaging.Instance is a single shared instance, so its topics are cleared
            // for the check to see only this start's subscription.
            FirebaseMessaging.Instance.Topics.Clear();
            StartAtHome();
            Assert.Contains("all", FirebaseMessaging.Instance.Topics);

            var sent = new List<string>();
            Phone.Run(() =>
            {
                // The list itself is the subscriber; each message the app sends to its views is
                // recorded with which of the two it was.
                MessagingCenter.Subscribe<Application, string>(sent, "Send_Notification_To_View", (s, json) => sent.Add("notification " + json));
                MessagingCenter.Subscribe<Application, string>(sent, "Send_News_To_View", (s, json) => sent.Add("news " + json));
            });
            void Push(params (string, string)[] data) => Phone.Push(data.ToDictionary(d => d.Item1, d => d.Item2));

            // None of these three sends anything: a flag with no payload of its kind, a false flag
            // with no news, and payloads with no flag.
            Push(("isNotification", "true"));
            Push(("isNotification", "false"));
            Push(("notification", "{\"id\":1}"), ("news", "{\"id\":1}"));
            Assert.Empty(sent);

            // A true flag routes only the notification payload and ignores the news key; without
            // permanent it does not become the fixed notification.
            Push(("isNotification", "true"), ("notification", "{\"id\":8,\"title\":\"Normal\"}"), ("news", "{\"id\":1}"));
            Assert.Equal(new[] { "notification {\"id\":8,\"title\":\"Normal\"}" }, sent);
            Assert.Null(Phone.Run(() => Settings.FixedNotification));

            // With permanent set the notification is stored as the fixed one and dated today.
            Push(("isNotification", "true"), ("notification", "{\"id\":9,\"title\":\"Fijo\",\"permanent\":true}"));
            Assert.Equal("Fijo", Phone.Run(() => Settings.FixedNotification.Title));
            Assert.Equal(DateTime.Today, Phone.Run(() => Settings.DateReceivedFixedNotification));

            sent.Clear();
            // A false flag routes only the news payload, ignores the notification key and stores
            // the news as NewsToShow.
            Push(("isNotification", "false"), ("news", "{\"id\":3,\"title\":\"Hola\"}"), ("notification", "{\"id\":8}"));
            Assert.Equal(new[] { "news {\"id\":3,\"title\":\"Hola\"}" }, sent);
            Assert.Equal("Hola", Phone.Run(() => Settings.NewsToShow.Title));

            sent.Clear();
            // An extra body key does not stop the routing.
            Push(("body", ""), ("isNotification", "false"), ("news", "{\"id\":4}"));
            Assert.Equal(new[] { "news {\"id\":4}" }, sent);
        }

        [Fact]
        public void RenderersStyleEntriesSearchIconButtonsAndGoFullScreenWhileAContentPageIsAttached()
        {
            StartAtHome();
            var window = Phone.Activity.Window;
            // Full screen is on while the home content page is attached.
            Assert.True(window.Flags.HasFlag(WindowManagerFlags.Fullscreen));

            Phone.Tab(2);
            Phone.WaitFor("Filtros");
            Phone.Tap("Buscar");
            Phone.WaitFor("[entrada] (Buscar)");
            // The search entry is reached in tab 1's page, the page that shows the search after
            // tab 2 is opened and Buscar is tapped.
            var entry = (EntryRenderer)Phone.RendererOf(Phone.Run(() => All(Tab(1)).OfType<IconEntry>().First()));
            Assert.Equal(GravityFlags.CenterVertical, entry.Control.Gravity);
            Assert.Equal(InputTypes.ClassText | InputTypes.TextFlagCapSentences, entry.Control.InputType);
            Assert.Equal(2130837867, entry.Control.BackgroundResourceId);
            // Index 0 of GetCompoundDrawables is the left drawable, where the search icon is
            // expected.
            Assert.NotNull(entry.Control.GetCompoundDrawables()[0]);

            Phone.Tap("Filtros");
            Phone.WaitFor("[Arecibo]");
            var button = (ButtonRenderer)Phone.RendererOf(Phone.Run(() => All(Tab(1)).OfType<ButtonToogle>().First()));
            // The toggle button's native control has a padding of 10 on all four sides.
            Assert.Equal((10, 10, 10, 10), (button.Control.PaddingLeft, button.Control.PaddingTop, button.Control.PaddingRight, button.Control.PaddingBottom));

            // The window is read before disposal so its flags can still be checked once the page
            // is gone and full screen is off again.
            Phone.Dispose();
            Phone = null;
            Assert.False(window.Flags.HasFlag(WindowManagerFlags.Fullscreen));
        }
    }
}
