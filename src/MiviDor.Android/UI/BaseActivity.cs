/*
 * Activity base class whose OnCreate only calls the platform implementation.
 */
using Android.App;
using Android.OS;

namespace job.Droid.UI
{
	public class BaseActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
		}
	}
}
