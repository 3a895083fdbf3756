/*
 * Wraps the map fragment's view in a FrameLayout that raises TouchDown and TouchUp on the fragment
 * when a touch starts and ends, then passes every touch on to the map. A parent's
 * DispatchTouchEvent runs before its children see the event, so listeners hear of a press before
 * the map reacts to it.
 */
using System;
using Android.Content;
using Android.Gms.Maps;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace job.Droid
{
    public class CustomMapView : MapFragment
    {
        public event EventHandler TouchDown;
        public event EventHandler TouchUp;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var wrapper = new TouchableWrapper(inflater.Context, this);
            wrapper.AddView(base.OnCreateView(inflater, container, savedInstanceState));
            return wrapper;
        }

        // Reports the touches on the map before the map handles them
        class TouchableWrapper : FrameLayout
        {
            CustomMapView mapView;

            public TouchableWrapper(Context context, CustomMapView mapView) : base(context)
            {
                this.mapView = mapView;
            }

            public override bool DispatchTouchEvent(MotionEvent e)
            {
                // Only the first finger down and the last finger up match here; any extra fingers
                // arrive as PointerDown and PointerUp and raise nothing.
                if (e.Action == MotionEventActions.Down)
                {
                    mapView.TouchDown?.Invoke(mapView, EventArgs.Empty);
                }
                else if (e.Action == MotionEventActions.Up)
                {
                    mapView.TouchUp?.Invoke(mapView, EventArgs.Empty);
                }
                // The base result is returned unchanged, so subscribers observe touches but cannot
                // consume them.
                return base.DispatchTouchEvent(e);
            }
        }
    }
}
