/*
 * Custom view that draws a white wedge covering a fraction of a circle over a border background.
 * SetFillState stores the fraction and invalidates, so OnDraw repaints with the new value. Above
 * 0.9 the whole disc is filled solid.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Timers;

namespace job.Droid.UI
{
	public class PieSlice : View
	{
		Paint fill;
		Paint stroke;

		/// <summary>
		/// Shown until SetFillState is first called.
		/// </summary>
		float fillFraction = 0.4f;

		public PieSlice(Context context) : base(context)
		{
			Initialize();
		}

		public PieSlice(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public PieSlice(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		void Initialize()
		{
			SetBackgroundResource(Resource.Drawable.timer_border);

			fill = new Paint();
			fill.SetStyle(Paint.Style.Fill);
			fill.Color = new Color(255, 255, 255);
			fill.AntiAlias = true;

			stroke = new Paint();
			stroke.SetStyle(Paint.Style.Stroke); //the outline of the shape
			stroke.StrokeWidth = 5;
			stroke.Color = new Color(255, 255, 255);
			stroke.AntiAlias = true;
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			var radius = (Width/2) - 5;

			// Above 0.9 the fill paint covers the whole disc. Otherwise only the outline is drawn,
			// and the arc below adds the wedge.
			canvas.DrawCircle(Width / 2, Height / 2, radius, fillFraction > 0.9 ? fill : stroke);

			if (fillFraction <= 0.9)
            {
				// The arc starts at -90 degrees (top) and sweeps 360 times the fraction: 0.4 gives
				// a 144-degree wedge.
				canvas.DrawArc(
					new RectF(2.5F, 2.5F, Width - 5, Height - 5),
					-90,
					360 * fillFraction,
					true,
					fill
				);
			}

		}

		public void SetFillState(float fillState)
        {
			// Values over 0.9 snap to 1, so the view draws a full disc rather than a nearly closed
			// wedge.
			if (fillState > 1) { fillState = 1; }
			if (fillState > 0.9) { fillState = 1; }

			fillFraction = fillState;

			Invalidate();
		}
	}
}
