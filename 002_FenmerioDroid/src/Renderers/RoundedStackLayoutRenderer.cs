/*
 * Renders every StackLayout and clips each child it draws to the layout's bounds, with corners
 * rounded by a radius of 5 pixels.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Fenmerio.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer (typeof(StackLayout), typeof(RoundedStackLayoutRenderer))]
namespace Fenmerio.Droid.Renderers
{
	public class RoundedStackLayoutRenderer : VisualElementRenderer<StackLayout>
	{
		
		public RoundedStackLayoutRenderer (Context context)
			: base(context)
		{
		}

		protected override bool DrawChild (Canvas canvas, Android.Views.View child, long drawingTime)
		{
			var radius = 5;
			Path path = new Path ();
			// The eight values give x and y radii for the four corners. The Save and Restore pair
			// around the clip stops it from affecting later drawing on the canvas.
			path.AddRoundRect (new RectF (0, 0, this.Width, this.Height), new float[] { radius, radius, radius, radius, radius, radius, radius, radius }, Path.Direction.Ccw);
			canvas.Save ();
			canvas.ClipPath (path);

			bool result = base.DrawChild (canvas, child, drawingTime);

			canvas.Restore ();
			path.Dispose ();
			return result;
		}
	}
}
