/*
 * Stores the screen density read in Init, which must run before Instance or dpToPx are used,
 * converts dp to pixels, and widens a small view's touch area through its parent.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace job.Droid
{
	class UIHelper
	{
		static UIHelper _instance;
		float density;

		public static void Init(Context context)
		{
			_instance = new UIHelper();
			_instance.density = context.Resources.DisplayMetrics.Density;
		}

		public static UIHelper Instance()
		{
			return _instance;
		}

		public int dpToPx(int dp)
		{
			// Adding 0.5 rounds to nearest: 3 dp at density 1.5 gives 4.5 + 0.5, cast to 5.
			return (int)(dp * density + 0.5f);
		}

		// Widens the touch area of a small view inside its parent
		public static void ExpandClickableArea(View view, int dp)
		{
			var parent = (View)view.Parent;
			// Posting waits for layout so the hit rectangle is real; a parent has one
			// TouchDelegate, so a second call replaces the first.
			parent.Post(() =>
			{
				Rect r = new Rect();
				view.GetHitRect(r);
				int px = Instance().dpToPx(dp);
				r.Left -= px;
				r.Top -= px;
				r.Right += px;
				r.Bottom += px;
				parent.TouchDelegate = new TouchDelegate(r, view);
			});
		}
	}
}
