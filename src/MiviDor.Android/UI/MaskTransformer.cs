/*
 * Fades only the view stored in a page's SearchMaskFragmentTransformInfo tag by the page's offset;
 * pages without that tag stay untouched.
 */
using System;
using Android.Support.V4.View;
using Android.Views;

namespace job.Droid.UI
{
	public class MaskTransformer : Java.Lang.Object, ViewPager.IPageTransformer
	{
		public void TransformPage(View view, float position)
		{
			View hideableView = (view.Tag as SearchMaskFragmentTransformInfo)?.hideableView;
			if (hideableView != null)
			{
				hideableView.Alpha = 1 - Math.Min(1, Math.Abs(position));
			}
		}
	}
}
