/*
 * Hosts the search mask screen: it inflates the Main layout, looks up the popups, status text,
 * status icon, progress bar and jobs button, and builds a SearchMaskViewController from itself and
 * the saved state. Resume, pause and destroy callbacks are forwarded to that controller. The
 * getters and setters expose these views and a few shared values, such as the previous job count,
 * whether the view was loaded and whether job count updates are allowed, to other code. Tapping
 * the jobs button first publishes the saved search settings to the job manager and then asks the
 * controller to show the results.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Java.IO;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Timers;
using Java.Lang;
using CysaDex.Core.BusinessLogic;
using job.Droid.Util;

namespace job.Droid.UI
{
	/// <summary>
	/// With ConfigurationChanges set to ScreenSize, a screen-size change alone does not recreate
	/// the activity; AdjustPan pans the window instead of resizing it when the keyboard opens.
	/// </summary>
	[Activity(Label = "MainActivity", Name = "job.Droid.UI.MainActivity", ConfigurationChanges=Android.Content.PM.ConfigChanges.ScreenSize, WindowSoftInputMode = Android.Views.SoftInput.AdjustPan | Android.Views.SoftInput.StateUnchanged)]
	public class MainActivity : Activity
	{
		/// <summary>
		/// Changed through AllowJobCountUpdate and read through JobCountUpdatedAllowed.
		/// </summary>
		public bool jobCountUpdateEnabled = true;

		private SearchMaskViewController MaskViewController;

		private ViewGroup JobsButtonLayout;
		public TextView StatusTextView;

		private ImageView StatusIcon;
		private ProgressBar ProgressBar;

		public View LandscapePopup;
		public View PortraitPopup;
		public View PortraitJobsOverloadPopup;
		public View LandscapeJobsOverloadPopup;

		public int oldNumJobs;
		public bool viewAlreadyLoaded;
		/// <summary>
		/// The OnCreate bundle is kept so SetupNewMaskViewController can build a replacement
		/// controller from the same saved state; it is null on a fresh start.
		/// </summary>
		private Bundle bundle;

		public override Java.Lang.Object OnRetainNonConfigurationInstance()
		{
			return base.OnRetainNonConfigurationInstance();
		}
			
		#region Activity Callback Functions

		public override bool OnTouchEvent(MotionEvent e) {
			return base.OnTouchEvent(e);
		}
			
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.bundle = bundle;

			// A launch from the about screen gets a different exit animation from every other
			// launch.
			string callerActivity = this.Intent.GetStringExtra ("caller");
			if ("about".Equals(callerActivity)) {
				this.OverridePendingTransition (job.Droid.Resource.Animation.animation2, job.Droid.Resource.Animation.animation5);
			} else {
				this.OverridePendingTransition (job.Droid.Resource.Animation.animation2, job.Droid.Resource.Animation.animation3);
			}

			// Set our view from the "main" layout resource
			SetContentView(Resource.Layout.Main);
			LandscapePopup = FindViewById<View>(Resource.Id.popup_landscape);
			PortraitPopup = FindViewById<View>(Resource.Id.popup_portrait);
			PortraitJobsOverloadPopup = FindViewById<View>(Resource.Id.popup_portrait_joboverload);
			LandscapeJobsOverloadPopup = FindViewById<View>(Resource.Id.popup_landscape_joboverload);
	

			// Get our buttons from the layout resource,
			// and attach an event to it
			CysaDex.Core.BusinessLogic.JobManager JobManager = CysaDex.Core.BusinessLogic.ManagerProvider.JobManager();
			JobsButtonLayout = FindViewById<ViewGroup>(Resource.Id.JobsButtonLayout);
			// Settings are published before showing results, so the results step sees the latest
			// saved search.
			JobsButtonLayout.Click += (sender, e) => {
				JobManager.PublishSearchSettings(Settings.Instance(ApplicationContext).SavedSearchSettings());
				SearchMaskJobsButtonTapped();
			};

			StatusTextView = FindViewById<TextView>(Resource.Id.ProgressAndNumJobsText);
			StatusTextView.SetTypeface(FontLoader.Instance(this).Medium, Android.Graphics.TypefaceStyle.Normal);

			StatusIcon = FindViewById<ImageView>(Resource.Id.StatusIcon);
			ProgressBar = FindViewById<ProgressBar>(Resource.Id.ProgressBar1);

			// Built only after every view field is set, so any getter called while it is
			// constructed returns the views rather than null.
			MaskViewController = new SearchMaskViewController (this, bundle);
		}

		/// <summary>
		/// Replaces the controller with a fresh one built from the original bundle; the old
		/// controller's OnDestroy is not called here.
		/// </summary>
		public void SetupNewMaskViewController(){
			MaskViewController = new SearchMaskViewController (this, bundle);
		}

		public void DeleteSearchSettings(){
			if(MaskViewController != null){
				MaskViewController.DeleteSearchSettings ();
			}
		}
			
		protected override void OnDestroy()
		{
			base.OnDestroy();
			// The controller is created in OnCreate, so it exists by the time this runs.
			MaskViewController.OnDestroy ();
		}

		public override void OnBackPressed (){
			base.OnBackPressed ();
		}

		protected override void OnResume()
		{
			base.OnResume();
			MaskViewController.OnResume ();

		}

		protected override void OnPause()
		{
			base.OnPause();
			MaskViewController.OnPause ();
		}
		#endregion

		public void OnSearchDrawerOpened (){
		}

		public SearchMaskViewController GetMaskController(){
			return MaskViewController;
		}

		#region UI Listener
		public void SearchMaskAboutButtonTapped()
		{
			StartActivity(typeof(AboutActivity));
		}

		public void SearchMaskJobsButtonTapped()
		{
			MaskViewController.ShowJobResults ();
		}
		#endregion

		#region Getter & Setter Functions
		public ViewGroup GetJobsButton()
		{
			return JobsButtonLayout;
		}

		public TextView GetStatusTextView()
		{
			return StatusTextView;
		}

		public ImageView GetStatusImageView()
		{
			return StatusIcon;
		}

		public ProgressBar GetProgressBarView()
		{
			return ProgressBar;
		}
			
		public View GetLandscapePopup()
		{
			return LandscapePopup;
		}

		public View GetLandscapeJobsOverloadPopup()
		{
			return LandscapeJobsOverloadPopup;
		}

		public View GetPortraitPopup()
		{
			return PortraitPopup;
		}

		public View GetPortraitJobsOverloadPopup()
		{
			return PortraitJobsOverloadPopup;
		}

		public int GetOldNumJobs()
		{
			return oldNumJobs;
		}

		public void SetNumJobs(int newValue)
		{
			oldNumJobs = newValue;
		}

		public void AllowJobCountUpdate(bool allow) {
			jobCountUpdateEnabled = allow;
		}

		public bool JobCountUpdatedAllowed() {
			return jobCountUpdateEnabled;
		}

		public bool ViewAlreadyLoaded()
		{
			return viewAlreadyLoaded;
		}

		public void SetViewLoaded(bool loaded) {
			viewAlreadyLoaded = loaded;
		}

		/// <summary>
		/// Returns the pager's current page index, or -1 when the controller, its pager or the
		/// lookup throws.
		/// </summary>
		public int GetCurrentFragmentID(){
			try{
				return MaskViewController.ViewPager.CurrentItem;
			}catch(System.Exception e){
				return -1;
			}
		}
		#endregion
	}
}
