/*
 * Base controller that keeps the owning Activity and offers empty hooks for lifecycle events, the
 * detail fragment and the list adapter. Subclasses override the hooks they need; HandleBackButton
 * returns false unless overridden.
 */
using Android.App;
using Android.OS;

namespace job.Droid.UI
{
	public class MainViewController
	{
		public Activity Activity;

		public MainViewController(Activity activity, Bundle savedInstanceState)
		{
			Activity = activity;
		}

		public virtual void OnSaveInstanceState(Bundle outState) {}

		public virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }

		public virtual void OnResume() { }

		public virtual void OnPause() { }

		public virtual void OnDestroy() { }

		public virtual void SetupDetailFragment(bool hideFragment) { }

		public virtual void SetListAdapter(JobListAdapter listAdapter) { }

		public virtual bool HandleBackButton()
		{
			return false;
		}
	}
}
