/*
 * Lazily builds one analytics tracker on the application context at the first Instance call, then
 * sends screen views and events whose names come from string resource ids.
 */
using Android.Content;
using Android.Gms.Analytics;

namespace job.Droid
{
	class TrackingService
	{
		static TrackingService _instance;
		Context context;
		Tracker tracker;

		public static TrackingService Instance()
		{
			if (_instance == null)
			{
				_instance = new TrackingService();
				_instance.context = Android.App.Application.Context;
				_instance.tracker = GoogleAnalytics.GetInstance(_instance.context).NewTracker(_instance.context.Resources.GetString(Resource.String.ga_tracking_id));
			}
			return _instance;
		}

		public void TrackView(int screenName)
		{
			// The screen name stays set on the tracker, so later hits also carry it until the next
			// TrackView.
			tracker.SetScreenName(context.Resources.GetString(screenName));
			tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
		}

		public void TrackEvent(int category, int action, string label)
		{
			tracker.Send(new HitBuilders.EventBuilder()
				.SetCategory(context.Resources.GetString(category))
				.SetAction(context.Resources.GetString(action))
				.SetLabel(label)
				.Build());
		}
	}
}
