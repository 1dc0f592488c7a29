// Stand-in for the Rg.Plugins.Popup package (not served here): the popup stack and the INavigation extensions.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        static readonly List<PopupPage> stack = new List<PopupPage>();

        public static IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

        public static event EventHandler Changed;

        internal static Task OnMainThread(Action action)
        {
            if (!Device.IsInvokeRequired)
            {
                action();
                return Task.CompletedTask;
            }
            var done = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }

        internal static void Push(PopupPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            if (stack.Contains(page))
            {
                throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
            }
            page.Parent = Application.Current;
            stack.Add(page);
            page.SendAppearing();
            Changed?.Invoke(null, EventArgs.Empty);
        }

        internal static void Remove(PopupPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            if (!stack.Remove(page))
            {
                throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
            }
            page.SendDisappearing();
            page.Parent = null;
            Changed?.Invoke(null, EventArgs.Empty);
        }

        internal static void PopTop()
        {
            if (stack.Count > 0)
            {
                Remove(stack[stack.Count - 1]);
            }
        }

        internal static void PopAll()
        {
            while (stack.Count > 0)
            {
                Remove(stack[stack.Count - 1]);
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        /// <summary>
        /// The animate argument is ignored: the page is added and its Appearing raised at once,
        /// whereas Rg.Plugins.Popup plays the page's Animation when animate is true.
        /// </summary>
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            return PopupNavigation.OnMainThread(() => PopupNavigation.Push(page));
        }

        public static Task PopPopupAsync(this INavigation navigation, bool animate = true)
        {
            return PopupNavigation.OnMainThread(PopupNavigation.PopTop);
        }

        public static Task PopAllPopupAsync(this INavigation navigation, bool animate = true)
        {
            return PopupNavigation.OnMainThread(PopupNavigation.PopAll);
        }

        public static Task RemovePopupPageAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            return PopupNavigation.OnMainThread(() => PopupNavigation.Remove(page));
        }
    }
}
