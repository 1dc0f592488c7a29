using Android.Views;

namespace Fenmerio.Droid.Utils
{
	internal static class MeasureSpecFactory
	{
		/// <summary>
		/// Clears the mode bits, leaving the size.
		/// </summary>
		public static int GetSize (int measureSpec)
		{
			//mask out the mode bits
			return (measureSpec & ~((int)MeasureSpecMode.AtMost | (int)MeasureSpecMode.Exactly));
		}

		/// <summary>
		/// Addition works only while the size stays below the mode bits.
		/// </summary>
		public static int MakeMeasureSpec (int size, MeasureSpecMode mode)
		{
			//set the mode bits
			return size + (int)mode;
		}
	}
}
