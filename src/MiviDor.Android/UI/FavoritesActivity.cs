/*
 * Hosts the favorites screen and passes every lifecycle event and the back key to a
 * FavoritesViewController created in OnCreate. The intent's "caller" extra picks the slide
 * animations: "jobs" slides one way and any other caller the reverse, and BaseOnBackPressed
 * mirrors that choice on exit. OnCreate also sets the shared JobManager's sort order from
 * Settings.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using CysaDex.Core.BusinessLogic;

namespace job.Droid.UI
{
	[Activity(Label = "FavoritesActivity", Name = "job.Droid.UI.FavoritesActivity", WindowSoftInputMode = Android.Views.SoftInput.StateUnchanged | Android.Views.SoftInput.AdjustPan)]
	[MetaData("android.support.PARENT_ACTIVITY", Value = "job.Droid.UI.JobsActivity")]
	public class FavoritesActivity : Activity
	{
		private FavoritesViewController favoritesViewController;
		private JobManager JobManager;

		protected override void OnCreate(Bundle bundle)
		{
			var caller = Intent.GetStringExtra("caller");
			if ("jobs".Equals(caller))
			{
				OverridePendingTransition(Resource.Animation.SlideInHorzontal, Resource.Animation.SlideOutHorizontal);
			}
			else
			{
				OverridePendingTransition(Resource.Animation.SlideOutHorizontal, Resource.Animation.SlideInHorzontal);
			}
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.FavoritesPage);
			favoritesViewController = new FavoritesViewController(this, bundle);
			JobManager = ManagerProvider.JobManager();
			// Copies the in-memory NewestFirst flag, so the sort order goes back to false after a
			// process restart.
			JobManager.SortByNewest = Settings.Instance(this.ApplicationContext).NewestFirst;
		}
		protected override void OnDestroy()
		{
			base.OnDestroy();
			favoritesViewController.OnDestroy();
		}
		protected override void OnSaveInstanceState(Bundle outState)
		{
			// Exceptions from the base save are swallowed, so the controller still gets to write
			// its own state.
			try
			{
				base.OnSaveInstanceState(outState);
			}
			catch (Exception)
			{

			}
			favoritesViewController.OnSaveInstanceState(outState);
		}
		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			base.OnRestoreInstanceState(savedInstanceState);
			favoritesViewController.OnRestoreInstanceState(savedInstanceState);
		}
		protected override void OnResume()
		{
			base.OnResume();
			favoritesViewController.OnResume();
		}
		protected override void OnPause()
		{
			base.OnPause();
			favoritesViewController.OnPause();
		}

		/// <summary>
		/// Skips the default back handling and lets the controller decide. BaseOnBackPressed runs
		/// the platform behaviour with the matching exit animation.
		/// </summary>
		public override void OnBackPressed()
		{
			favoritesViewController.OnBackPressed();
		}

		public void BaseOnBackPressed()
		{
			base.OnBackPressed();
			var caller = Intent.GetStringExtra("caller");
			if ("jobs".Equals(caller))
			{
				OverridePendingTransition(Resource.Animation.SlideInHorzontalReverse, Resource.Animation.DelayAnimation);
			}
			else
			{
				OverridePendingTransition(Resource.Animation.DelayAnimation, Resource.Animation.SlideInHorzontalReverse);
			}
		}
	}
}
