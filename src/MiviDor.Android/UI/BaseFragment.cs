/*
 * Fragment base class whose OnCreate only calls the platform implementation.
 */
using Android.App;
using Android.OS;

namespace job.Droid.UI
{
	public class BaseFragment : Fragment
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
	}
}
