/*
 * String resource ids for analytics screen and event names; TrackingService takes such ids and
 * looks up their text.
 */
namespace job.Droid
{
	static class AppConstants
	{
		public const int TRACK_VIEW_JOBRESULTS = Resource.String.ga_page_result_overview;
		public const int TRACK_VIEW_JOBDETAILS = Resource.String.ga_page_result_detail;
		public const int TRACK_CATEGORY_NOTIFICATION = Resource.String.ga_cat_notification;
		public const int TRACK_ACTION_OPEN = Resource.String.ga_action_notification_opened;
	}
}
