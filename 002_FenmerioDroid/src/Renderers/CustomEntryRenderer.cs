using Android.Content;
using Android.Text;
using Android.Views;
using Fenmerio.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(CustomEntryRenderer))]
namespace Fenmerio.Droid.Renderers
{
    /// <summary>
    /// Registered for every Entry, and IconEntryRenderer builds on it, so all text entries get this
    /// styling.
    /// </summary>
    public class CustomEntryRenderer : EntryRenderer
    {
        private Context context;

        public CustomEntryRenderer(Context context) : base(context)
        {
            this.context = context;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            if (this.Control != null)
            {
                Control.Gravity = GravityFlags.CenterVertical;
                // A plain entry gets a text keyboard that capitalises sentences; a password entry or
                // one with its own keyboard keeps the input type the Entry set.
                if (!Element.IsPassword && Element.Keyboard == Keyboard.Default)
                    Control.InputType = InputTypes.ClassText | InputTypes.TextFlagCapSentences;
                Control.SetBackgroundResource(2130837867);
            }
        }
    }
}
