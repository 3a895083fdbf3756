using System;
using System.Collections.Generic;
using Android.Content.Res;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.App;
using job.Droid.Util;
using Android.Content;
using job.Droid.GCM;

namespace job.Droid.UI
{


	/// <summary>
	/// List adapter for search results (All) or favorites. The jobs list is rebuilt only inside
	/// ReloadJobs on the UI thread.
	/// </summary>
	public class JobListAdapter : BaseAdapter
	{

		public enum Filter {
			All,
			Favorites
		}

		public Filter filter;

		private LayoutInflater inflater;

		private Activity Activity;

		private View header;
		private View footer;

		public JobManager JobManager;

		public List<CysaDex.Core.Database.Job> jobs;

		public String headerText;

		private TextView jobOverviewText;
		private TextView jobOverviewButton;

		private LinearLayout headerLinearLayout;

		public int CurrentItem {
			get;
			private set;
		}
		public List<CysaDex.Core.Database.Job> notificationJobs;

		private bool startedFromNotification;

		private SearchSettings currentSearchSettings;

		private MainViewController controller;

		public JobListAdapter(Activity activity, Filter filter, 
			                  bool startedFromNotification, MainViewController controller,
			                  ListView listview,
			                  string headerText)
		{
			inflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);
			Activity = activity;
			this.filter = filter;

			this.controller = controller;

			this.headerText = headerText;

			CurrentItem = 0;
			JobManager = ManagerProvider.JobManager();
			this.startedFromNotification = startedFromNotification;


			// Only the All filter gets the search header and footer. They are added before the
			// caller sets the adapter, which older Android versions require.
			if(filter == Filter.All)
			{
				// Add search header at the beginning of the list
				header = inflater.Inflate(Resource.Layout.Header_search, null, false);
				listview.AddHeaderView(header, null, false);

				footer = inflater.Inflate(Resource.Layout.Footer_search, null, false);
				listview.AddFooterView (footer, null, false);
				footer.FindViewById<TextView>(Resource.Id.footer_search_tv).SetTypeface(FontLoader.Instance (activity).Medium, Android.Graphics.TypefaceStyle.Normal);

				JobManager.UpdatedSearchResults += UpdatedSearchResults;

				headerLinearLayout = header.FindViewById<LinearLayout>(Resource.Id.header_search_overview_layout);
				jobOverviewText = header.FindViewById<TextView>( Resource.Id.header_search_maxdistance_textview);
				jobOverviewButton = header.FindViewById<TextView>(Resource.Id.header_search_save_notification_textview);
				jobOverviewButton.SetTypeface(FontLoader.Instance (activity).Medium, Android.Graphics.TypefaceStyle.Normal);

				jobOverviewButton.Click += (a, c) => {
					if (currentSearchSettings != null) {
						UpdateNotificationSearchSettings (currentSearchSettings);
						HideOverviewLayout ();
					}
				};

				// If started from notification, load the new jobs
				if (startedFromNotification) {
					// The handler removes itself when it runs, so each load triggers it once.
					JobManager.NotificationRequestCompleted -= OnNotificationRequestCompleted;
					JobManager.NotificationRequestCompleted += OnNotificationRequestCompleted;
					JobManager.LoadNewJobs ();

					HandleNotificationSearchSettingsBehavior();
	                    
					((BaseApplication)activity.ApplicationContext).NewJobsDisplayedFirstTime = false;
				}

				// When not started from a notification and no new jobs are stored, the saved
				// search settings are still loaded.
				if (startedFromNotification == false && ((BaseApplication)activity.ApplicationContext).GetNewJobs().Count == 0) {
					HandleNotificationSearchSettingsBehavior ();
				}


			}
			//adding footer to favorites screen only on tablet screen
			else if (Activity.Resources.GetBoolean (Resource.Boolean.isTablet)) {
				footer = inflater.Inflate(Resource.Layout.Footer_search, null, false);
				listview.AddFooterView (footer, null, false);
				footer.FindViewById(Resource.Id.footer_search_tv).Visibility = Android.Views.ViewStates.Gone;
				footer.FindViewById(Resource.Id.footer_favorites_tv).Visibility = Android.Views.ViewStates.Visible;
			}

			// Both filters reload on favorites updates, so star icons in the search list stay
			// current.
			JobManager.UpdatedFavorites += UpdatedSearchResults;

			this.jobs = new List<Job> ();

			// update false means the constructor never calls back into the controller.
			ReloadJobs (false);
		}


	
		 
		public void HideOverviewLayout()
		{
			Activity.RunOnUiThread (() => {
				this.NotifyDataSetChanged ();
				headerLinearLayout.Visibility = ViewStates.Gone;
			});
		}

		public void OnNotificationRequestCompleted (object o, EventArgs args)
		{
			// The cast throws if the event is raised with other args. The handler unsubscribes
			// either way, and a non-OK status leaves the list unchanged.
			NotificationEventArgs notificationArgs = (NotificationEventArgs)args;
			JobManager.NotificationRequestCompleted -= OnNotificationRequestCompleted;

			// Load all new Jobs from notification
			if (notificationArgs.status == CysaDex.Core.Services.APIJobServiceResultStatus.OK) {
				this.notificationJobs = notificationArgs.results;
				this.jobOverviewText.Visibility = ViewStates.Gone;

				HandleNotificationSearchSettingsBehavior ();

				// BaseApplication receives its own copy of the results, not the notificationJobs
				// list itself.
				List<Job> newJobsList = new List<Job>();
				newJobsList.AddRange(notificationJobs);
				((BaseApplication)Activity.ApplicationContext).SetNewJobs(newJobsList);
				ReloadJobs (false);
			}
		}

		void UpdateList()
		{
			Activity.RunOnUiThread (() => {
				this.NotifyDataSetChanged ();
			});
		}

		void UpdatedSearchResults(object o, EventArgs args)
		{
			ReloadJobs (true);
		}

		public void OnDestroy()
		{
			JobManager.UpdatedSearchResults -= UpdatedSearchResults;
			JobManager.UpdatedFavorites -= UpdatedSearchResults;
			JobManager.NotificationRequestCompleted -= OnNotificationRequestCompleted;
		}

		// Keep the current search settings for the overview and hide the overview layout
		protected void HandleNotificationSearchSettingsBehavior()
		{
			Settings.Instance (Activity.ApplicationContext).SavedNotificationSearchSettings ();
			currentSearchSettings = Settings.Instance (Activity.ApplicationContext).SavedSearchSettings();
			HideOverviewLayout ();
		}

		// Update user notification profile and save current search settings (from overview) to phone DB
		protected void UpdateNotificationSearchSettings(SearchSettings newNotificationSearchSettings)
		{
			GCMHelper gcmHelper = GCMHelper.GetInstance (Activity.ApplicationContext);
			gcmHelper.UpdateRemoteProfile (newNotificationSearchSettings, null);
			Settings.Instance (Activity.ApplicationContext).SaveNotificationSearchSettings (newNotificationSearchSettings);
			Settings.Instance (Activity.ApplicationContext).SetRemoteNotificationsEnabled (true);

			DateTime saveDate = DateTime.Now;
			Settings.Instance (Activity.ApplicationContext).SaveNotificationSearchSettingsDate (saveDate);
		}

		private void ReloadJobs(bool update)
		{
			// startedFromNotification never changes after construction, so an All adapter opened
			// from a notification always shows the stored new jobs.
			Activity.RunOnUiThread (() => {
				jobs.Clear ();

				if (this.filter == Filter.Favorites) {
					jobs.AddRange (new List<Job> (JobManager.GetOrderedFavorites ()));
				} else {

					if (startedFromNotification) {
						jobs.AddRange (((BaseApplication)Activity.ApplicationContext).GetNewJobs ());
					} else {
						jobs.AddRange (new List<Job> (JobManager.GetOrderedSearchResults ()));
					}
				}

				// The controller receives the adapter and hides its detail fragment when the
				// reloaded list is empty.
				if (update) {
					controller.SetListAdapter (this);
					controller.SetupDetailFragment (jobs.Count == 0);
				}

				this.NotifyDataSetChanged ();
			});
		}
		public override int Count
		{
			get
			{ 
				if (jobs == null)
				{
					return 0;
				}
				return jobs.Count;
			}

		}

		public override Java.Lang.Object GetItem (int position)
		{
			// GetItem always returns null, so callers read jobs directly or use GetItemId.
			return null;
		}

		public override long GetItemId (int position)
		{
			// The row id is the job's RemoteID. Positions beyond jobs throw.
			return jobs [position].RemoteID;
		}

		public override Android.Views.View GetView (int position, Android.Views.View convertView, ViewGroup parent)
		{
			if (convertView == null)
			{
				convertView = inflater.Inflate (Resource.Layout.JobListItem, parent, false);
				JobListItemViewHolder vH = ViewHolderForView (convertView);
				convertView.Tag = vH;
			}
			else if ("header_search_results".Equals (convertView.Tag.ToString())) {
				convertView = inflater.Inflate (Resource.Layout.JobListItem, parent, false);
				var vH = ViewHolderForView (convertView);
				convertView.Tag = vH;
			}

			PopulateView (convertView, position);
			return convertView;
		}

		private void PopulateView(View view, int jobIndex)
		{
			JobListItemViewHolder viewHolder = view.Tag as JobListItemViewHolder;
			Job job = jobs [jobIndex];
			viewHolder.job = job;
			viewHolder.JobTitleTextView.SetText (job.Title, TextView.BufferType.Normal);
			viewHolder.JobTitleTextView.SetTypeface (FontLoader.Instance (Activity).Regular, Android.Graphics.TypefaceStyle.Normal);
			viewHolder.JobLocationTextView.SetText (job.PlaceOfAction, TextView.BufferType.Normal);
			if(job.IsFavorited)
			{
				viewHolder.FavoriteIcon.SetImageResource(Resource.Drawable.infosheet_star_marked);
			}
			else
			{
				viewHolder.FavoriteIcon.SetImageResource(Resource.Drawable.infosheet_star_normal);
			}
			// The selected-row highlight is applied only on tablets (see setBackground).
			setBackground (viewHolder.BackgroundView, jobIndex == CurrentItem);
			setReadState (viewHolder, job.WasVisited);
		}


		public void setReadState(JobListItemViewHolder viewHolder, bool read)
		{
			if (read) {
				viewHolder.JobTitleTextView.SetTypeface (FontLoader.Instance (Activity).Regular, Android.Graphics.TypefaceStyle.Normal);
				viewHolder.ReadIndicatorView.SetBackgroundResource(Resource.Color.white);
			} else {
				viewHolder.JobTitleTextView.SetTypeface (FontLoader.Instance (Activity).Medium, Android.Graphics.TypefaceStyle.Normal);
				viewHolder.ReadIndicatorView.SetBackgroundResource(Resource.Color.lightBlue);
			}
		}

		public void setSelectedJob(int jobIndex)
		{
			// The job is marked read before the selection moves. A failure is only logged and does
			// not stop the selection.
			this.MarkJobAsRead (jobIndex);
			this.CurrentItem = jobIndex;
			this.NotifyDataSetChanged ();
		}

		public void MarkJobAsRead(int index)
		{
			try
			{
				// An out-of-range index lands in the catch below.
				this.jobs [index].WasVisited = true;
				this.JobManager.SetJobAsVisited(this.jobs[index], true);
			}
			catch(Exception e)
			{
				Console.WriteLine (@"Exception in markJobAsRead " + e.Message);
			}
		}

		private void setBackground(View view, bool selected)
		{
			if (Activity.Resources.GetBoolean (Resource.Boolean.isTablet)) {
				int resource = Resource.Drawable.jobs_sidebar_row_selector;
				if (selected) {
					resource = Resource.Drawable.jobs_sidebar_row_active;
				} else {
					resource = Resource.Drawable.jobs_sidebar_row_selector;
				}


				view.SetBackgroundResource (resource);
			}

		}

		private JobListItemViewHolder ViewHolderForView(View view)
		{
			var holder = new JobListItemViewHolder ();
			holder.JobTitleTextView = view.FindViewById<TextView> (Resource.Id.job_title_textview);
			holder.JobLocationTextView = view.FindViewById<TextView> (Resource.Id.job_location_textview);
			holder.ReadIndicatorView = view.FindViewById<View> (Resource.Id.jobListAdapter_readIndicatorView);
			holder.FavoriteIcon = view.FindViewById<ImageView>(Resource.Id.jobs_favorite_imageButton);
			UIHelper.ExpandClickableArea (holder.FavoriteIcon, 15);
			// This is attached once per holder and reads holder.job at click time, so a recycled
			// row toggles the job it currently shows.
			holder.FavoriteIcon.Click += (a, c) => {
				CysaDex.Core.Database.Job currentJob = holder.job;
				if(currentJob == null) {
					return;
				}
				
				Log.Info ("Favorite State", "job not null");
				JobManager.ToggleJobsFavorite (currentJob);
				// The "as" cast is null for other controllers, and the resulting exception is
				// swallowed, so the badge updates only on the jobs screen.
				try {
					(controller as JobsViewController).UpdateFavoritesBadge ();
				} catch (Exception) { }
				this.NotifyDataSetChanged ();
				int actionResource = 0;
				if(currentJob.IsFavorited)
				{
					actionResource = Resource.String.factsheet_event_fav;
				}
				else
				{
					actionResource = Resource.String.factsheet_event_defav;
				}
				
				TrackingService.Instance ().TrackEvent (Resource.String.factsheet_category, actionResource, currentJob.JobNumber);
			};
			holder.BackgroundView = view.FindViewById<View> (Resource.Id.jobListItemLinearLayout);
			return holder; 
		}

		/// <summary>
		/// Derives from Java.Lang.Object so it can be stored in View.Tag.
		/// </summary>
		public class JobListItemViewHolder : Java.Lang.Object
		{
			public TextView JobTitleTextView;
			public TextView JobLocationTextView;
			public View ReadIndicatorView;
			public ImageView FavoriteIcon;
			public View BackgroundView;
			public Job job;
			public int type;
		}
	}
}
