/*
 * Custom view that paints one solid, antialiased circle centred in its bounds. The paint is built
 * once at construction from a colour resource and reused on every draw.
 */
using Android.Content;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Java.Lang;


namespace job.Droid.UI
{
	public	class CircleView : View
	{
		Paint blueCirclePaint;
        public CircleView (Context context) : base(context)
		{
			Initialize(context);
		}

		public CircleView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public CircleView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		/// <summary>
		/// Every constructor funnels into this, so the paint is set up however the view is inflated
		/// or created.
		/// </summary>
		void Initialize(Context context)
		{
			blueCirclePaint = new Paint
			{
				AntiAlias = true,
				Color = context.Resources.GetColor(Resource.Color.job_background_titlebar)
			};
			blueCirclePaint.SetStyle(Paint.Style.FillAndStroke);
		}

		~CircleView()
        {
		}

		public override void Draw(Canvas canvas)
		{
			base.Draw(canvas);

			// The radius comes from the shorter side, halved, less a 20-pixel margin: a 300x200
			// view gives 200/2 - 20 = 80.
			var outerCircleRadius = Width > Height ? Height : Width;
			outerCircleRadius /= 2;
			outerCircleRadius -= 20;
			canvas.DrawCircle(Width / 2, Height / 2, outerCircleRadius, blueCirclePaint);
		}
	}
}
