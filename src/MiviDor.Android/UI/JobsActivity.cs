/*
 * Hosts the job results screen: it inflates activity_jobs, creates a JobsViewController and
 * forwards lifecycle, state and back-press calls to it. A process-wide static flag tells whether
 * this is a fresh start. The flag is passed to the controller through the bundle and decides
 * whether jobs are loaded from the saved search settings. It is cleared when the activity is
 * retained across a configuration change, so the rebuilt activity skips the reload.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Graphics.Drawables;
using Java.Util;
using Java.Lang;
using V4App = Android.Support.V4.App;
using Android.Views.InputMethods;
using Java.Interop;
using Object = Java.Lang.Object;
using Exception = System.Exception;
using job.Droid.TrackingServices;
using Android.Gms.Analytics;
using Android.Net;
using Android.Locations;
using Android.Graphics.Drawables.Shapes;
using job.Droid.Util;
using Android.Telephony;
using job.Droid.Entities;
using CysaDex.Core.BusinessLogic;
using V4View = Android.Support.V4.View;
using Android.Webkit;
using SearchView = Android.Widget.SearchView;

namespace job.Droid.UI
{
    [Activity(Label = "JobsActivity", Name="job.Droid.UI.JobsActivity", WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateUnchanged)]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "job.Droid.UI.MainActivity")]
    public class JobsActivity : Activity
    {
        public static readonly string KEY_FIRST_START = "firstStart";
        /// <summary>
        /// Static, so once cleared it stays false for every later JobsActivity in the same process.
        /// </summary>
        private static bool firstStart = true;
        private JobsViewController JobsViewController;
        private JobManager JobManager;


        /// <summary>
        /// Android calls this when the activity is recreated for a configuration change such as
        /// rotation; clearing the flag stops the next OnCreate from loading jobs again.
        /// </summary>
        public override Object OnRetainNonConfigurationInstance()
        {
            firstStart = false;
            return base.OnRetainNonConfigurationInstance();
        }

        public JobsViewController GetViewController()
        {
            return this.JobsViewController;
        }

        protected override void OnCreate(Bundle bundle)
        {
            this.OverridePendingTransition(Resource.Animation.enter_fadein, Resource.Animation.exit_slide_left_noalpha);
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_jobs);

            // A fresh launch has no bundle, so one is made to carry the first-start flag to the
            // controller.
            if (bundle == null)
                bundle = new Bundle();

            bundle.PutBoolean(JobsActivity.KEY_FIRST_START, JobsActivity.firstStart);

            this.JobsViewController = new JobsViewController(this, bundle);

            JobManager = ManagerProvider.JobManager();

            // Sort order is set before LoadJobs so the first load uses the saved newest-first
            // setting.
            JobManager.SortByNewest = Settings.Instance(ApplicationContext).NewestFirst;

            if (firstStart)
            {
                JobManager.LoadJobs(Settings.Instance(ApplicationContext).SavedSearchSettings());
            }

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.JobsViewController.OnDestroy();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // An exception from the base save is written to the console and swallowed so the
            // controller still saves its own state.
            try
            {
              base.OnSaveInstanceState(outState);
            }
            catch (Exception)
            {
                System.Console.Write("EXCEPTION in saveInstanceState");
            }
            
            this.JobsViewController.OnSaveInstanceState(outState);

        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            this.JobsViewController.OnRestoreInstanceState(savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            this.JobsViewController.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            this.JobsViewController.OnPause();
        }

        /// <summary>
        /// All back handling goes to the controller; the platform default runs only through
        /// BaseOnBackPressed.
        /// </summary>
        public override void OnBackPressed()
        {
            this.JobsViewController.OnBackPressed();
        }

        /// <summary>
        /// Runs the platform back action and plays the reverse of the opening transition.
        /// </summary>
        public void BaseOnBackPressed()
        {
            base.OnBackPressed();
            this.OverridePendingTransition(Resource.Animation.enter_slide_left_noalpha, Resource.Animation.exit_fadein);
        }
    }
}
