/*
 * Fades pager pages by distance from the centre: opaque at offset 0, half at 0.5, invisible from 1
 * on.
 */
using System;
using Android.Support.V4.View;
using Android.Views;

namespace job.Droid.UI
{
	public class JobDetailPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
	{
		public void TransformPage(View view, float position)
		{
			view.Alpha = 1 - Math.Min(1, Math.Abs(position));
		}
	}
}
