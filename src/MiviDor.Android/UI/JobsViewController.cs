/*
 * Runs the jobs results screen: a list of jobs, a pager of job detail pages, and a detail fragment
 * container. Phones show either the list or the details, and tablets (jobs_splitlayout true)
 * always use Split and show list and detail together. The constructor wires views, popups and
 * status views, restores the saved mode and applies it through SetViewMode. SetViewMode and every
 * JobManager event run UpdateTitle and UpdateStatus, which derive a StatusViewState and set view
 * visibility on the UI thread. Scrolling or paging near the end calls LoadMoreJobs. OnResume
 * subscribes to manager events and posts delayed work, and OnPause unsubscribes and cancels all
 * four handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using CysaDex.Core.Database;
using CysaDex.Core.BusinessLogic;
using Android.Support.V4.View;
using job.Droid.UI.Adapter;
using Android.Gms.Analytics;
using job.Droid.Utility;
using Android.Support.V4.App;
using job.Droid.UI;
using job.Droid.Util;

namespace job.Droid.UI {
	public class JobsViewController : MainViewController {
		/// <summary>
		/// Bundle key under which lastSingleView is saved and read back.
		/// </summary>
		readonly String CURRENT_VIEW_MODE = "current_view";

		public enum ViewMode {
			List,
			Details,
			Split
		}

		/// <summary>
		/// Set when scrolling or paging requests LoadMoreJobs and cleared by any JobManager event,
		/// so at most one load request is issued between events.
		/// </summary>
		private bool pendingServiceCall  = false;

		RelativeLayout BackButton;
		FrameLayout FavoritesButton;
		TextView TitleView;

		View ResultListContainerView;
		ListView JobsListView;

		ViewPager JobsPagerView;
		View JobsDetailFragmentView;

		JobListAdapter ListAdapter;
		JobsDetailPagerAdapter JobDetailAdapter;

		CysaDex.Core.BusinessLogic.JobManager Jobmanager;

		/// <summary>
		/// Mode currently on screen; on split layouts it is always Split.
		/// </summary>
		ViewMode currentView;
		/// <summary>
		/// Last non-Split mode; this is what gets saved, so the bundle never holds Split.
		/// </summary>
		ViewMode lastSingleView;

		bool splitLayout;
		/// <summary>
		/// True once UpdateFragment has committed a detail fragment; DisplayFirstJob and
		/// SetupDetailFragment only build one while this is false.
		/// </summary>
		bool setupFragment;
		bool firstStart;
		/// <summary>
		/// Index of the job shown in detail, or -1 for none; saved as "lastListPosition".
		/// </summary>
		int selectedListIndex;
		bool startedFromNotification;

		TextView numberFavsTextView;

		View StatusNoJobsView;
		View StatusErrorDetailView;
		View StatusLoadingDetailView;
		View StatusLoadingListView;
		View StatusFindMoreList;
		View ListFooterView;
		View BorderBottomListView;
		View BorderBottomStatusView;

		/// <summary>
		/// CurrentFound at the time the fragment was last built; SetupDetailFragment compares
		/// against it to rebuild when the result count changes.
		/// </summary>
		int jobResultsOnUpdateFragment = -1;

		/// <summary>
		/// Separate handlers let OnPause cancel each kind of delayed work with one call per
		/// handler.
		/// </summary>
		Android.OS.Handler displayFirstJobHandler = new Android.OS.Handler();
		Android.OS.Handler jobTrackingHandler = new Android.OS.Handler();
		Android.OS.Handler showPagerBrieflyHandler = new Android.OS.Handler();

		View favoriteButtonPopup;
		View backButtonPopup;
		View favoriteViewPopup;
		Android.OS.Handler popupHandler = new Android.OS.Handler(Android.OS.Looper.MainLooper);

		public JobsViewController(Activity activity, Bundle savedInstanceState) : base(activity, savedInstanceState) {
			// The bundle is read here without a null check, so callers must pass a non-null
			// bundle.
			firstStart = savedInstanceState.GetBoolean(JobsActivity.KEY_FIRST_START, false);

			String headerText = savedInstanceState.GetString("headerText", "");

			startedFromNotification = activity.Intent.GetBooleanExtra("notification",false);
			if(startedFromNotification){
				int notificationAmount = activity.Intent.GetIntExtra("notitification_amount",0);
				TrackingService.Instance().TrackEvent(AppConstants.TRACK_CATEGORY_NOTIFICATION, AppConstants.TRACK_ACTION_OPEN, notificationAmount.ToString());
			}

			Jobmanager = CysaDex.Core.BusinessLogic.ManagerProvider.JobManager();
			selectedListIndex = -1;
			// Must be read before SetupPopups and RestoreViewMode, which both branch on it.
			splitLayout = Activity.Resources.GetBoolean(Resource.Boolean.jobs_splitlayout);

			// Order matters: RestoreViewMode uses the adapters and views created here, and
			// SetViewMode updates the status views from SetupStatusView.
			SetupTitleBar();
			SetupContentViews(startedFromNotification, headerText);
			SetupPopups();
			SetupStatusView();

			// Left false so RestoreViewMode may pick job 0 on split layouts when jobs are already
			// loaded.
			setupFragment = false;

			RestoreViewMode(savedInstanceState);
			// firstCall true makes loading and error states show the detail loading view, and in
			// Split shows the pager until HidePager runs.
			SetViewMode(currentView, true);
		}

		public override void SetListAdapter(JobListAdapter listAdapter) {
			ListAdapter = listAdapter;
		}

		public override void SetupDetailFragment(bool hideFragment){
			// Example: a fragment built when CurrentFound was 20, followed by a new search finding
			// 35, makes differentResults true, so the detail is rebuilt at position 0.
			bool differentResults = jobResultsOnUpdateFragment != Jobmanager.CurrentFound;
			if ((!setupFragment || differentResults) && !hideFragment) {
				UpdateFragment(0);
			}
		}

		public override void OnSaveInstanceState(Bundle outState) {
			base.OnSaveInstanceState(outState);
			// lastSingleView is saved rather than currentView; on split devices Split is
			// recomputed from splitLayout on restore.
			outState.PutString(CURRENT_VIEW_MODE, lastSingleView.ToString());
			outState.PutInt("lastListPosition", selectedListIndex);
			if(ListAdapter.headerText != null){
				outState.PutString("headerText", ListAdapter.headerText);
			}
		}

		void RestoreViewMode(Bundle savedInstanceState) {
			// Get current view mode from saved instance or use LIST if this is undefined
			if (savedInstanceState != null) {
				try {
					// Enum.Parse throws on an unknown name, and the catch falls back to List.
					lastSingleView = (ViewMode)Enum.Parse(typeof(ViewMode), savedInstanceState.GetString(CURRENT_VIEW_MODE, ViewMode.List.ToString()));
				} catch {
					lastSingleView = ViewMode.List;
				}
			}

			selectedListIndex = savedInstanceState.GetInt("lastListPosition", -1);

			if (splitLayout) {
				currentView = ViewMode.Split;

				try {
					//Hotfix for auto reload after back button is fired
					if(selectedListIndex == -1 && !setupFragment && ListAdapter.jobs.Count > 0){
						selectedListIndex = 0;
					}

					// Skipped while a load is running or on first start. List, pager, adapter
					// highlight and fragment are all moved to the same index so the panes agree.
					if(selectedListIndex != -1 && !Jobmanager.IsCurrentlyLoading && !firstStart){
						Activity.RunOnUiThread(() =>	{JobsListView.SetSelection(selectedListIndex);
							JobsListView.SmoothScrollToPosition(selectedListIndex);
						});

						// The jump is made without animation, so the restored page appears at
						// once.
						JobsPagerView.SetCurrentItem(selectedListIndex, false);
						ListAdapter.setSelectedJob(selectedListIndex);
						UpdateFragment(selectedListIndex);
					}
				} catch (Exception e) {
					Console.Write("EXCEPTION in savedInstance: {0}", e.Message);
				}
			} else {
				currentView = lastSingleView;
			}
		}

		/// <summary>
		/// Posted from OnResume; shows job 0 only if no fragment exists yet and the list already
		/// has jobs.
		/// </summary>
		private void DisplayFirstJob(){
			if (!setupFragment && ListAdapter.jobs.Count > 0) {
				UpdateFragment(0);
			}
		}

		public override void OnResume() {
			base.OnResume();

			TrackCurrentScreen();

			if (!setupFragment && splitLayout) {
				displayFirstJobHandler.PostDelayed(DisplayFirstJob, 1500);
			}

			if (FavoritesButton != null) {
				UpdateFavoritesBadge();
			}
			// Subscribing here and unsubscribing in OnPause keeps handlers from being attached
			// twice across resumes.
			SubscribeEvents();
		}

		public override void OnPause() {
			base.OnPause();
			UnsubscribeEvents();
			UpdateLastScreen();

			// A null token removes every pending callback and message on each handler, so no
			// delayed UI work runs while paused.
			popupHandler.RemoveCallbacksAndMessages(null);
			jobTrackingHandler.RemoveCallbacksAndMessages(null);
			displayFirstJobHandler.RemoveCallbacksAndMessages(null);
			showPagerBrieflyHandler.RemoveCallbacksAndMessages(null);
		}

		public override void OnDestroy(){
			JobDetailAdapter.OnDestroy();
			ListAdapter.OnDestroy();
		}

		#region EventListeners

		private void SubscribeEvents() {
			Jobmanager.UpdatedFavorites += OnJobmanagerStatusUpdated;
			Jobmanager.UpdatedSearchResults += OnJobmanagerStatusUpdated;
			Jobmanager.RequestStarted += OnJobmanagerStatusUpdated;
			Jobmanager.RequestCompleted += OnJobmanagerStatusUpdated;
		}

		private void UnsubscribeEvents() {

			Jobmanager.UpdatedFavorites -= OnJobmanagerStatusUpdated;
			Jobmanager.UpdatedSearchResults -= OnJobmanagerStatusUpdated;
			Jobmanager.RequestStarted -= OnJobmanagerStatusUpdated;
			Jobmanager.RequestCompleted -= OnJobmanagerStatusUpdated;
		}

		public void OnJobmanagerStatusUpdated(object o, EventArgs args) {
			// Any event, including RequestStarted, clears the flag and allows the next load
			// request.
			pendingServiceCall = false;
			if (!Activity.IsFinishing) {
				// display new Data
				UpdateStatus(false);
				UpdateTitle();
			}
		}
		public void OnBackPressed() {
			// In Split, currentView is never Details, so back always goes to the activity's
			// default handling.
			if (currentView == ViewMode.Details) {
				HidePopups();
				SetViewMode(ViewMode.List);
			} else {
				((JobsActivity)Activity).BaseOnBackPressed();
			}
		}

		#endregion

		#region Tracking

		public void TrackCurrentScreen() {
			// Split tracks both the results view and the details view.
			if (currentView == ViewMode.List || currentView == ViewMode.Split) {
				TrackingService.Instance().TrackView(AppConstants.TRACK_VIEW_JOBRESULTS);
			}

			if (currentView == ViewMode.Details || currentView == ViewMode.Split) {
				TrackingService.Instance().TrackView(AppConstants.TRACK_VIEW_JOBDETAILS);
			}
			// The job itself is tracked 500 ms later through TrackJobInCurrentScreen.
			jobTrackingHandler.PostDelayed(TrackJobInCurrentScreen, 500);
		}

		public void TrackJobInCurrentScreen() {
			JobsDetailFragment detailFragment = null;
			if (currentView == ViewMode.Details || currentView == ViewMode.Split) {
				int jobPosition = JobsPagerView.CurrentItem;
				// The "as" cast yields null for any other item type, and then nothing is tracked.
				detailFragment = JobDetailAdapter.InstantiateItem(JobsPagerView, jobPosition) as JobsDetailFragment;
			}
			if (detailFragment != null) {
				detailFragment.Track();
			}
		}

		#endregion

		#region UI

		private void SetupContentViews(bool startedFromNotification, String headerText) {
			// Setup view containers
			JobsPagerView = Activity.FindViewById<ViewPager>(Resource.Id.jobslist_pager);
			JobsDetailFragmentView = Activity.FindViewById(Resource.Id.joblist_detailfragment_container);
			ResultListContainerView = Activity.FindViewById(Resource.Id.list_wrapper);
			JobsListView = Activity.FindViewById<ListView>(Resource.Id.jobslist);

			ListAdapter = new JobListAdapter(Activity, JobListAdapter.Filter.All, startedFromNotification, this, JobsListView, headerText);
			JobsListView.Adapter = ListAdapter;

			JobDetailAdapter = new JobsDetailPagerAdapter(Activity.FragmentManager, JobsDetailPagerAdapter.AdapterType.Jobs, Activity, startedFromNotification);
			JobsPagerView.Adapter = JobDetailAdapter;
			JobsPagerView.SetPageTransformer(true, new JobDetailPageTransformer());

			// Jobs Listview
			JobsListView.Scroll += (object a, AbsListView.ScrollEventArgs c) => {
				// ListView might be scrolled to top after update, update Title accordingly
				UpdateTitle();
				
				// load new data
				int lastVisiblePosition = JobsListView.LastVisiblePosition;

				// Example: 20 search results plus 3 new jobs give 23; once the last visible row
				// index exceeds 23, one load is requested.
				int numberJobsLoaded = Jobmanager.GetOrderedSearchResults().Count + ((BaseApplication)Activity.ApplicationContext).GetNewJobs().Count;
				if (lastVisiblePosition > numberJobsLoaded && !pendingServiceCall) {
					pendingServiceCall = true;
					Jobmanager.LoadMoreJobs();
				}
			};

			// Jobs PagerView
			JobsPagerView.PageSelected += (object a, ViewPager.PageSelectedEventArgs c) => {
				// Only acts in Details; in Split the list click handler updates the detail pane
				// itself.
				if (currentView == ViewMode.Details) {
					int position = JobsPagerView.CurrentItem;

					//Start loading jobs when the pagerview has only one left
					List<Job> jobs = ListAdapter.jobs;
					// With 10 jobs, position > 8 fires only on page 9, the last one.
					if (position > jobs.Count - 2 && !pendingServiceCall) {
						pendingServiceCall = true;
						Jobmanager.LoadMoreJobs();
					}

					// display new data
					UpdateTitle();
					SetCurrentDetailJobAsVisited();
					ListAdapter.setSelectedJob(position);
					UpdateFragment(position);
					TrackJobInCurrentScreen();
				}
			};

			// Event Listeners
			JobsListView.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
				// Row 0 is the list header, so rows map to jobs shifted by one: clicking row 3
				// opens job 2.
				if (e.Position == 0) {
					return;
				}
				int position = e.Position - 1;
				JobsPagerView.SetCurrentItem(position, true);
				// On split layouts SetViewMode forces Split, and PageSelected then does nothing,
				// so the block below updates the detail pane directly.
				SetViewMode(ViewMode.Details);

				// display new data
				if (splitLayout) {
					SetCurrentDetailJobAsVisited();
					ListAdapter.setSelectedJob(position);
					UpdateFragment(position);
					TrackJobInCurrentScreen();
				}

				ShowPopups();
			};
		}

		private void UpdateFragment(int position) {
			JobsDetailFragment.FragmentType fragType = JobsDetailFragment.FragmentType.Blank;
			JobsDetailFragment.StatusMessage statusMessage = JobsDetailFragment.StatusMessage.NoMessage;

			// Example with 5 jobs: position 3 gives a Jobs fragment and becomes selectedListIndex;
			// position 5 gives Blank with FindMore; an empty list at position 0 gives Blank with
			// no message.
			if (ListAdapter.jobs.Count > 0 && position < ListAdapter.jobs.Count) {
				fragType = JobsDetailFragment.FragmentType.Jobs;
				selectedListIndex = position;
			} else if (position != 0) {
				statusMessage = JobsDetailFragment.StatusMessage.FindMore;
			}

			var fragment = JobsDetailFragment.NewInstance(position, fragType, statusMessage);
			if(Activity != null && !Activity.IsFinishing){
				var fragTransaction = Activity.FragmentManager.BeginTransaction();
				fragTransaction.Replace(Resource.Id.joblist_detailfragment_container, fragment);
				if(Activity != null && !Activity.IsFinishing){
					// CommitAllowingStateLoss lets the replace go through even after instance
					// state was saved.
					fragTransaction.CommitAllowingStateLoss();
				}
				setupFragment = true;
				jobResultsOnUpdateFragment = Jobmanager.CurrentFound;
			}
		}

		private void UpdateTitle() {
			// Posted to the UI thread because manager events and scroll handlers call this.
			Activity.RunOnUiThread(() => {
				String titleText = "";

				int jobResults = Jobmanager.GetOrderedSearchResults().Count;
				int jobsAmount = ((BaseApplication)Activity.ApplicationContext).GetNewJobs().Count;
				int listSize = 0;
				// A list opened from a notification counts only new jobs; otherwise it counts
				// CurrentFound.
				if(startedFromNotification){
					listSize = jobsAmount;
				} else {
					listSize = Jobmanager.CurrentFound;
				}

				int displayValue;
				if(currentView == ViewMode.Details){
					// Details shows the 1-based pager position capped at the list size. Otherwise
					// FirstVisiblePosition is used, which is 0 for the header row, so the minimum
					// of 1 below applies.
					displayValue = JobsPagerView.CurrentItem + 1;
					if(displayValue > listSize){
						displayValue = listSize;
					}
				} else {
					displayValue = JobsListView.FirstVisiblePosition;
				}

				if(displayValue <1){
					displayValue = 1;
				}

				int maxJobs = Activity.Resources.GetInteger(Resource.Integer.max_jobs);
				// Example: with max_jobs 100 and 250 results the total reads ">100"; with 40 it
				// reads "40".
				var titleNumber = listSize > maxJobs ? ">" + maxJobs : "" + listSize;
				if (listSize > 0) {
					titleText = string.Format("Job {0} von {1}", displayValue, titleNumber);
				} else {
					titleText = "Keine Ergebnisse";
				}

				// Text is only set when it changes, since scrolling calls this on every scroll
				// event.
				if (!titleText.Equals(TitleView.Text)) {
					TitleView.SetText(titleText, TextView.BufferType.Normal);
				}
			});
		}

		public void UpdateFavoritesBadge() {
			int count = CysaDex.Core.BusinessLogic.ManagerProvider.JobManager().GetOrderedFavorites().Count;
			numberFavsTextView.Text = count.ToString();
		}

		private void SetupTitleBar() {
			FavoritesButton = Activity.FindViewById<FrameLayout>(Resource.Id.idJobsDetailFavoritesButton);
			numberFavsTextView = FavoritesButton.FindViewById<TextView>(Resource.Id.idJobsDetailFavoritesNoOfJobs);
			UpdateFavoritesBadge();

			BackButton = Activity.FindViewById<RelativeLayout>(Resource.Id.idJobsDetailNavBack);
			TitleView = Activity.FindViewById<TextView>(Resource.Id.idJobsDetailNavTitle);

			UIHelper.ExpandClickableArea(FavoritesButton, 15);

			FavoritesButton.Click += delegate(object sender, EventArgs e) {
				Intent newIntent = new Intent(Activity, typeof(FavoritesActivity));
				newIntent.PutExtra("caller", "jobs");
				Activity.StartActivity(newIntent);
			};
			// Eventhandlers
			BackButton.Click += delegate {
				OnBackPressed();
			};
		}

		private void HidePager(){
			JobsPagerView.Visibility = ViewStates.Gone;
		}

		private void SetViewMode(ViewMode viewMode, bool firstCall = false) {
			// adjust viewMode to device layout
			if (splitLayout) {
				viewMode = ViewMode.Split;
			}

			bool sameState = viewMode == currentView;
			currentView = viewMode;

			if (viewMode != ViewMode.Split) {
				lastSingleView = viewMode;
			}

			UpdateTitle();
			UpdateStatus(sameState, firstCall);
		}

		private void UpdateContentViews(StatusViewState state, bool trackChange, bool firstCall = false) {
			//Status is set in detail view
			if(state == StatusViewState.NoJobs || state == StatusViewState.ServerError || state == StatusViewState.LoadingDetail){
				// Status states hide the list, pager and detail, and only the status border stays
				// visible.
				ResultListContainerView.Visibility = ViewStates.Gone;
				JobsPagerView.Visibility = ViewStates.Gone;
				JobsDetailFragmentView.Visibility = ViewStates.Gone;
				BorderBottomStatusView.Visibility = ViewStates.Visible;
			} else {
				ResultListContainerView.Visibility = currentView == ViewMode.List || currentView == ViewMode.Split ? ViewStates.Visible : ViewStates.Gone;
				JobsDetailFragmentView.Visibility = currentView == ViewMode.Split ? ViewStates.Visible : ViewStates.Gone;
				BorderBottomStatusView.Visibility = ViewStates.Gone;

				// On the first Split call the pager is made visible and then hidden 50 ms later by
				// HidePager; OnPause cancels that if it has not run.
				bool showPager = currentView == ViewMode.Details || (firstCall && currentView == ViewMode.Split);
				JobsPagerView.Visibility = showPager? ViewStates.Visible : ViewStates.Gone;
				if (firstCall && currentView == ViewMode.Split) {
					//Hides the Pagerview very quickly
					showPagerBrieflyHandler.PostDelayed(HidePager, 50);
				}

				// Details and Split both show a detail job, so the current pager job is marked
				// visited.
				if (currentView != ViewMode.List) {
					SetCurrentDetailJobAsVisited();
				}
				// The list is refreshed whenever it is visible.
				if (currentView != ViewMode.Details) {
					ListAdapter.NotifyDataSetChanged();
				}		
			}
		}

		private void UpdateLastScreen() {
			ISharedPreferencesEditor editor = Activity.GetSharedPreferences(Prefs.Global, FileCreationMode.Private).Edit();
			// Records the jobs screen as the last screen; Apply writes asynchronously.
			editor.PutInt(Prefs.KeyLastScreen, (int)KeyLastScreenValue.Jobs);
			editor.Apply();
		}
		#endregion

		#region StatusView

		private void SetupStatusView() {
			StatusLoadingDetailView = Activity.FindViewById(Resource.Id.joblist_loading_detail);
			StatusErrorDetailView = Activity.FindViewById(Resource.Id.joblist_online_detail);

			StatusLoadingListView = Activity.FindViewById(Resource.Id.joblist_loading_list);

			StatusNoJobsView = Activity.FindViewById(Resource.Id.joblist_no_jobs);
			StatusFindMoreList = Activity.FindViewById(Resource.Id.joblist_findmore_list);
			ListFooterView = Activity.FindViewById(Resource.Id.jobs_listfooter);

			BorderBottomListView = Activity.FindViewById(Resource.Id.joblist_myborder);
			BorderBottomStatusView = Activity.FindViewById(Resource.Id.joblist_detailstatus_myborder);

			//Setup fonts
			TextView statusTitle = Activity.FindViewById<TextView>(Resource.Id.statusNoJobsTitle);
			statusTitle.SetTypeface(FontLoader.Instance(Activity).Medium, Android.Graphics.TypefaceStyle.Normal);

			statusTitle.Click += (object sender, EventArgs e) => {
				Activity.StartActivity(typeof(MainActivity));
			};
		}

		private enum StatusViewState {
			None,
			ServerError,
			LoadingDetail,
			LoadingList,
			NoJobs
		}

		private StatusViewState UpdateStatus(bool trackChange, bool firstCall = false) {
			// None means normal content. Precedence is loading, then error, then no jobs. Example:
			// with a failed request and firstCall true, LoadingDetail is chosen instead of
			// ServerError.
			StatusViewState newState = StatusViewState.None;
			bool searchInProgress = Jobmanager.IsCurrentlyLoading;
			bool hasError = !Jobmanager.LastRequestSuccessful;

			// New jobs count too, so a list opened from a notification is not reported as empty.
			int jobsCount = Jobmanager.GetOrderedSearchResults().Count + ((BaseApplication)Activity.ApplicationContext).GetNewJobs().Count;
			bool hasJobs = jobsCount > 0;

			if (searchInProgress) {
				bool showDetailView = currentView == ViewMode.Details || firstCall;
				newState = showDetailView ? StatusViewState.LoadingDetail : StatusViewState.LoadingList;
			} else if (hasError) {
				newState = firstCall ? StatusViewState.LoadingDetail : StatusViewState.ServerError;
			} else if (!hasJobs) {
				newState = StatusViewState.NoJobs;
			}
			Activity.RunOnUiThread(() => {
				UpdateStatusView(newState);
				UpdateContentViews(newState, trackChange, firstCall);
			});
			return newState;
		}

		private void UpdateStatusView(StatusViewState state) {
			StatusNoJobsView.Visibility = state == StatusViewState.NoJobs ? ViewStates.Visible : ViewStates.Gone;
			StatusLoadingDetailView.Visibility = state == StatusViewState.LoadingDetail ? ViewStates.Visible : ViewStates.Gone;
			StatusErrorDetailView.Visibility = state == StatusViewState.ServerError ? ViewStates.Visible : ViewStates.Gone;

			// The list footer is only updated outside Details and for the None, LoadingList and
			// LoadingDetail states. Example: LoadingList shows the list spinner and hides the
			// clickable find-more footer and its border.
			if (currentView != ViewMode.Details && state != StatusViewState.NoJobs && state != StatusViewState.ServerError) {
				StatusLoadingListView.Visibility = state == StatusViewState.LoadingList ? ViewStates.Visible : ViewStates.Gone;
				bool showClickable = StatusLoadingListView.Visibility != ViewStates.Visible;
				StatusFindMoreList.Visibility = showClickable ? ViewStates.Visible : ViewStates.Gone;
				BorderBottomListView.Visibility = showClickable ? ViewStates.Visible : ViewStates.Gone;
	
				// Removing before adding keeps at most one GoBackToSearch handler on the footer.
				ListFooterView.Click -= GoBackToSearch;
				if(showClickable) {
					ListFooterView.Click += GoBackToSearch;
				}
			}

		}

		private void GoBackToSearch(object sender, EventArgs args) {
			Activity.StartActivity(typeof(MainActivity));
		}

		#endregion

		#region Popups
		private void SetupPopups() {
			favoriteViewPopup = Activity.FindViewById(Resource.Id.idJobsDetailFavoritesViewPopup);
			favoriteButtonPopup = Activity.FindViewById(Resource.Id.favorite_add_popup);
			backButtonPopup = Activity.FindViewById(Resource.Id.back_button_popup);

			// Each Tag holds whether that popup has been shown once.
			favoriteViewPopup.Tag = false;
			favoriteButtonPopup.Tag = false;
			backButtonPopup.Tag = false;

			ShowPopups();
		}

		private void ShowPopups() {
			// Once all three have been shown, the shared setting is marked so later calls return
			// at once.
			if (favoriteButtonPopup.Tag.Equals(true) && favoriteViewPopup.Tag.Equals(true) && backButtonPopup.Tag.Equals(true)) {
				Settings.Instance(Activity.ApplicationContext).SetPopupsShown();
			}
			if (Settings.Instance(Activity.ApplicationContext).ShownPopups()) {
				return;
			}

			// Hints are only scheduled when the search fragment is present or on split layouts.
			if (Activity.FindViewById(Resource.Id.main_searchfragment_root) != null || splitLayout) {
				if (backButtonPopup.Tag.Equals(false)) {//Workaround since .isshown stopped working
					// Each popup is toggled twice, shown then hidden: back button at 3 s and 7 s,
					// favorites view at 7.5 s and 11.5 s, favorite add at 12 s and 16 s.
					popupHandler.PostDelayed(ToggleBackButtonVisibility, 3000);
					popupHandler.PostDelayed(ToggleBackButtonVisibility, 7000);
				}

				if (favoriteViewPopup.Tag.Equals(false)) {//Workaround since .isshown stopped working
					popupHandler.PostDelayed(ToggleFavViewButtonVisibility, 1500 + 6000);
					popupHandler.PostDelayed(ToggleFavViewButtonVisibility, 11500);
				}

				if (favoriteButtonPopup.Tag.Equals(false)) {//Workaround since .isshown stopped working
					popupHandler.PostDelayed(ToggleFavAddButtonVisibility, 12000);
					popupHandler.PostDelayed(ToggleFavAddButtonVisibility, 16000);
				}
			}
		}

		private void ToggleBackButtonVisibility() {
			ToggleVisibility(backButtonPopup);
		}

		private void ToggleFavViewButtonVisibility() {
			ToggleVisibility(favoriteViewPopup);
		}

		private void ToggleFavAddButtonVisibility() {
			ToggleVisibility(favoriteButtonPopup);
		}

		private void ToggleVisibility(View view) {
			if (view == null) {
				return;
			}
			if (view.Visibility == ViewStates.Visible) {
				view.Visibility = ViewStates.Gone;
			} else {
				view.Visibility = ViewStates.Visible;
				// Showing a popup marks its Tag and records in Settings that popups were shown, so
				// a later ShowPopups call returns early.
				view.Tag = true;
				Settings.Instance(Activity.ApplicationContext).SetPopupsShown();
			}
		}

		public void HidePopups() {
			// Pending toggles are cancelled first so no queued toggle shows a popup again after
			// hiding.
			popupHandler.RemoveCallbacksAndMessages(null);
			backButtonPopup.Visibility = ViewStates.Gone;
			favoriteViewPopup.Visibility = ViewStates.Gone;
			favoriteButtonPopup.Visibility = ViewStates.Gone;
		}
		#endregion

		#region Jobs
		private void SetCurrentDetailJobAsVisited() {
			int position = JobsPagerView.CurrentItem;
			List<Job> jobs = ListAdapter.jobs;
			// The pager position can exceed the loaded list, so it is checked before indexing.
			if (position < jobs.Count) {
				Job job = jobs[position];
				Jobmanager.SetJobAsVisited(job, false);
			}
		}
		#endregion
	}
}
