/*
 * Shows one directory entry on a page that is its own binding context. The constructor copies the
 * entry's icon, image and text fields into named XAML controls. Bindable flags on the page drive
 * derived layout values: the frame height and the title's alignment and vertical options. Each
 * bindable property has an empty propertyChanged callback, so those derived values are
 * re-announced only when a flag is assigned through its CLR setter. The page can remove itself
 * from navigation and open the entry's website in the system browser, showing an alert if that
 * fails.
 */
using System;
using Fenmerio.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fenmerio.Views.Directory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DirectoryDetailPage : BasePage
    {
        public static readonly BindableProperty BackgroundImageVisibleProperty = BindableProperty.Create(
            propertyName: nameof(BackgroundImageVisible),
            returnType: typeof(bool),
            declaringType: typeof(DirectoryDetailPage),
            defaultValue: false,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
            });

        public static readonly BindableProperty LinkTextColorProperty = BindableProperty.Create(
            propertyName: nameof(LinkTextColor),
            returnType: typeof(Color),
            declaringType: typeof(DirectoryDetailPage),
            defaultValue: (Color)Application.Current.Resources["Pink"],
            propertyChanged: (bindable, oldValue, newValue) =>
            {
            });

        public static readonly BindableProperty IconVisibleProperty = BindableProperty.Create(
            propertyName: nameof(IconVisible),
            returnType: typeof(bool),
            declaringType: typeof(DirectoryDetailPage),
            defaultValue: true,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
            });

        public static readonly BindableProperty TitleVisibleProperty = BindableProperty.Create(
            propertyName: nameof(TitleVisible),
            returnType: typeof(bool),
            declaringType: typeof(DirectoryDetailPage),
            defaultValue: true,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
            });

        public static readonly BindableProperty IsTitleCenteredProperty = BindableProperty.Create(
                    propertyName: nameof(IsTitleCentered),
                    returnType: typeof(bool),
                    declaringType: typeof(DirectoryDetailPage),
                    defaultValue: false,
                    propertyChanged: (bindable, oldValue, newValue) =>
                    {
                    });

        public static readonly BindableProperty IsDirectoryDetailProperty = BindableProperty.Create(
            propertyName: nameof(IsDirectoryDetail),
            returnType: typeof(bool),
            declaringType: typeof(DirectoryDetailPage),
            defaultValue: true,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
            });


        public bool BackgroundImageVisible
        {
            get => (bool)GetValue(BackgroundImageVisibleProperty);
            set
            {
                SetValue(BackgroundImageVisibleProperty, value);
                // FrameHeight is computed from this flag and has no backing store, so bindings to
                // it only refresh when this notification is raised.
                OnPropertyChanged(nameof(FrameHeight));
            }
        }

        public Color LinkTextColor
        {
            get => (Color)GetValue(LinkTextColorProperty);
            set
            {
                SetValue(LinkTextColorProperty, value);
            }
        }

        public bool IconVisible
        {
            get => (bool)GetValue(IconVisibleProperty);
            set
            {
                SetValue(IconVisibleProperty, value);
                // Same reason as for the background flag, since FrameHeight reads both values.
                OnPropertyChanged(nameof(FrameHeight));
            }
        }

        public bool TitleVisible
        {
            get => (bool)GetValue(TitleVisibleProperty);
            set => SetValue(TitleVisibleProperty, value);
        }

        public bool IsTitleCentered
        {
            get => (bool)GetValue(IsTitleCenteredProperty);
            set
            {
                SetValue(IsTitleCenteredProperty, value);
                // Both title layout values are computed from this flag, so each needs its own
                // notification for bound views to re-read it.
                OnPropertyChanged(nameof(TitleHorizontalTextAlignment));
                OnPropertyChanged(nameof(TitleVerticalOptions));
            }
        }

        public bool IsDirectoryDetail
        {
            get => (bool)GetValue(IsDirectoryDetailProperty);
            set => SetValue(IsDirectoryDetailProperty, value);
        }

        public TextAlignment TitleHorizontalTextAlignment
        {
            // For example, a centred title gives Center here and CenterAndExpand for the vertical
            // options, and otherwise Start and Center.
            get => IsTitleCentered ? TextAlignment.Center : TextAlignment.Start;
        }

        public double FrameHeight
        {
            // For example, a hidden icon with a visible background still gives 250, and only when
            // both are false does the frame shrink to 100.
            get => IconVisible || BackgroundImageVisible ? 250 : 100;
        }

        public LayoutOptions TitleVerticalOptions
        {
            get => IsTitleCentered ? LayoutOptions.CenterAndExpand : LayoutOptions.Center;
        }

        public DirectoryDetailPage(Models.Directories directory)
        {
            InitializeComponent();
            // Binding to the page itself lets the XAML read FrameHeight, LinkTextColor and the
            // other properties declared here.
            BindingContext = this;

            // The controls are filled once, so later changes to the directory object are not
            // reflected on screen.
            imgIcon.Source = directory.Icon;
            imgBackground.Source = directory.Image;

            lblFullName.Text = directory.FullName;
            lblWebSite.Text = directory.WebSite;
            lblDescription.Text = directory.Description;
            lblBoss.Text = directory.Boss;
            lblFax.Text = directory.FaxNumber;
            lblPhone.Text = directory.PhoneNumber;
            lblAmaRoutes.Text = directory.RouteAma;
            lblPostalAddress.Text = directory.Address;
            lblPhysicalAddress.Text = directory.Address;
            lblRevisionDate.Text = directory.RevisionDate.ToString();
        }

        void Handle_Clicked(object sender, System.EventArgs e)
        {
            // Removing the page directly takes it off the navigation stack without the pop
            // animation.
            Navigation.RemovePage(this);
        }

        private async void OpenBrowser(object sender, EventArgs e)
        {
            try
            {
                // The website label's text is used as the address, so whatever text the entry
                // supplied is what gets opened.
                await Browser.OpenAsync(lblWebSite.Text, BrowserLaunchType.SystemPreferred);
            }
            catch (Exception)
            {
                // Any exception from the launch, such as a malformed address or no available
                // browser, ends in this alert rather than propagating out of the async void
                // handler.
                ShowAlert("En estos momentos no se puede acceder a la página web solicitada", "Aceptar", null);
            }
        }
    }
}
