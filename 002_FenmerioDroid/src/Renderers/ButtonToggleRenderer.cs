/*
 * Android renderer registered for ButtonToogle. It behaves as the standard Xamarin.Forms button
 * renderer, except that it gives the native button 10 pixels of padding on each side once the
 * element is attached.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Fenmerio.Controls;
using Fenmerio.Droid.Renderers;

[assembly: ExportRenderer (typeof(ButtonToogle), typeof(ButtonToggleRenderer))]
namespace Fenmerio.Droid.Renderers
{
	public class ButtonToggleRenderer : ButtonRenderer
	{
		#region Constructors

		public ButtonToggleRenderer (Context context)
			: base(context)
		{
			
		}

		#endregion

		protected override void OnDraw (Canvas canvas)
		{
			base.OnDraw (canvas);
		}


		protected override void OnElementChanged (ElementChangedEventArgs<Button> e)
		{
			base.OnElementChanged (e);
			// Control stays null until the base call has created the native button, so the padding
			// can only be applied after that call.
			if (this.Control != null) {
				this.Control.SetPadding (10,10,10,10);
			}

		}
	}
}
