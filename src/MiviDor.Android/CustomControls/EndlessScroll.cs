/*
 * A ScrollView that passes each scroll change, with new and old offsets, to one listener set by
 * setOnScrollViewListener; a later call replaces it and null stops forwarding.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace job.Droid
{
    public class EndlessScroll : ScrollView
    {
        public interface ScrollViewListener
        {
            void OnScrollChanged(EndlessScroll scrollView, int l, int t, int oldl, int oldt);
        }

        ScrollViewListener scrollViewListener;

        public EndlessScroll(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void setOnScrollViewListener(ScrollViewListener listener)
        {
            scrollViewListener = listener;
        }

        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            // The base call runs first, so the view has finished its own scroll handling before
            // the listener sees the offsets.
            base.OnScrollChanged(l, t, oldl, oldt);
            if (scrollViewListener != null)
            {
                scrollViewListener.OnScrollChanged(this, l, t, oldl, oldt);
            }
        }
    }
}
