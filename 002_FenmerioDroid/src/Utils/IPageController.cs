/*
 * Describes a page as platform code sees it: its container rectangle, whether it ignores that
 * area, its child elements, and appearing/disappearing signals.
 */
using System.Collections.ObjectModel;
using Android.Graphics;
using Xamarin.Forms;
using Android.Views;
using Rectangle = Xamarin.Forms.Rectangle;
using Point = Xamarin.Forms.Point;

namespace Fenmerio.Droid.Utils
{
    public interface IPageController
    {
        Rectangle ContainerArea { get; set; }
        bool IgnoresContainerArea { get; set; }
        ObservableCollection<Element> InternalChildren { get; }
        void SendAppearing();
        void SendDisappearing();
    }
}
