/*
 * Drives the favorites screen on top of MainViewController: a list of favorite jobs, a swipeable
 * detail pager and, on multipane devices, a detail fragment container shown beside the list. It
 * finds the views and wires list taps and page swipes so that list selection, pager page, detail
 * fragment and visited state stay in step. The title bar shows the current position out of the
 * favorite count. currentView decides which panes are visible; SetViewMode changes it and then
 * runs UpdateContentViews on the UI thread. JobManager events refresh the title while the screen
 * is resumed. A validation that removes favorites refreshes the list and shows a dialog.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using V4View = Android.Support.V4.View;
using job.Droid.TrackingServices;

using HtmlString = Android.Text.Html;
using job.Droid.Entities;
using job.Droid.Util;
using Android.Views.InputMethods;
using Android.Locations;
using System.Collections.Generic;
using CysaDex.Core.BusinessLogic;

namespace job.Droid.UI
{

    class FavoritesViewController : MainViewController
    {
        /// <summary>
        /// List and Details are the single-pane modes; Split is used when the multipane resource is
        /// true.
        /// </summary>
        public enum ViewMode
        {
            List,
            Details,
            Split
        }

        #region private members
        RelativeLayout BackButton;
        TextView TitleView;

        /// <summary>
        /// Posts the delayed HidePager call; OnPause clears its queue.
        /// </summary>
        private Handler pageViewVisibilityHandler = new Handler();

        View ResultListContainerView;
        ListView FavoritesListView;
        V4View.ViewPager FavoritesPagerView;
        View FavoritesDetailFragmentView;

        JobListAdapter ListAdapter;
        JobsDetailPagerAdapter FavoritesDetailAdapter;

        JobManager Jobmanager;

        /// <summary>
        /// currentView is the mode on screen. lastSingleView remembers the last List or Details
        /// mode and is what a single-pane layout restores.
        /// </summary>
        ViewMode currentView;
        ViewMode lastSingleView;
        Boolean splitLayout;
        readonly String CURRENT_VIEW_MODE = "current_view";
        /// <summary>
        /// Set once a detail fragment attempt has run, so SetupDetailFragment places the first one
        /// only once.
        /// </summary>
        bool setupFragment;
        private View StatusFavoritesView;
        private View BorderBottomStatusView;
        #endregion private members

        #region constructor
        public FavoritesViewController(Activity activity, Bundle savedInstanceState) : base(activity, savedInstanceState)
        {
            // Subscribing before ValidateExistingFavorites means the result is handled even if the
            // event fires during that call.
            Jobmanager = ManagerProvider.JobManager();
            Jobmanager.ValidatedFavorites += onFavoritesValidated;
            Jobmanager.ValidateExistingFavorites();

            this.splitLayout = Activity.Resources.GetBoolean(Resource.Boolean.multipane);

            this.SetupTitleBar();
            // Order matters: views and adapters must exist and the status views must be found
            // before SetViewMode runs UpdateContentViews, which reads all of them.
            this.SetupContentViews(false);

            this.SetupStatusView();

            RestoreViewMode(savedInstanceState);
            this.SetViewMode(currentView, true);

            SubscribeEvents();
        }

        /// <summary>
        /// The mode is stored by enum name, for example "Details", and parsed back in
        /// RestoreViewMode.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString(CURRENT_VIEW_MODE, currentView.ToString());
        }

        /// <summary>
        /// Without saved state, lastSingleView keeps its default, List, the first enum member; an
        /// unparsable name also falls back to List. On multipane the shown mode is Split, whatever
        /// was saved.
        /// </summary>
        private void RestoreViewMode(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                try
                {
                    lastSingleView = (ViewMode)Enum.Parse(typeof(ViewMode), savedInstanceState.GetString(CURRENT_VIEW_MODE, ViewMode.List.ToString()));
                }
                catch
                {
                    lastSingleView = ViewMode.List;
                }
            }
            if (splitLayout)
            {
                currentView = ViewMode.Split;
            }
            else
            {
                currentView = lastSingleView;
            }
        }
        #endregion constructor

        #region lifecycle helpers
        public override void OnResume()
        {
            base.OnResume();

            TrackCurrentScreen();
            SubscribeEvents();
        }

        /// <summary>
        /// Handlers are detached while paused so JobManager updates do not touch the title. The
        /// screen is recorded as last shown, and passing null removes every pending HidePager post.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();

            UnsubscribeEvents();
            UpdateLastScreen();

            pageViewVisibilityHandler.RemoveCallbacksAndMessages(null);
        }

        /// <summary>
        /// Only the validation handler is detached here; the status handlers are detached in
        /// OnPause.
        /// </summary>
        public override void OnDestroy()
        {
            Jobmanager.ValidatedFavorites -= onFavoritesValidated;
            FavoritesDetailAdapter.OnDestroy();
            ListAdapter.OnDestroy();
        }

        /// <summary>
        /// Back from Details returns to List. In List or Split it falls through to the host
        /// activity's default back, which requires the activity to be a FavoritesActivity.
        /// </summary>
        public void OnBackPressed()
        {
            if (currentView == ViewMode.Details)
            {
                SetViewMode(ViewMode.List);
    }
            else
            {
                ((FavoritesActivity)Activity).BaseOnBackPressed();
}
        }

        /// <summary>
        /// Unsubscribing first keeps each handler attached once, even though this runs from both
        /// the constructor and OnResume.
        /// </summary>
        private void SubscribeEvents()
        {
            UnsubscribeEvents();
            Jobmanager.UpdatedFavorites += OnJobmanagerStatusUpdated;
            Jobmanager.UpdatedSearchResults += OnJobmanagerStatusUpdated;
            Jobmanager.RequestStarted += OnJobmanagerStatusUpdated;
            Jobmanager.RequestCompleted += OnJobmanagerStatusUpdated;
        }

        private void UnsubscribeEvents()
        {
            Jobmanager.UpdatedFavorites -= OnJobmanagerStatusUpdated;
            Jobmanager.UpdatedSearchResults -= OnJobmanagerStatusUpdated;

            Jobmanager.RequestStarted -= OnJobmanagerStatusUpdated;
            Jobmanager.RequestCompleted -= OnJobmanagerStatusUpdated;
        }

        /// <summary>
        /// All four JobManager events only refresh the title, whose count and position may have
        /// changed.
        /// </summary>
        public void OnJobmanagerStatusUpdated(Object o, EventArgs args)
        {
            UpdateTitle();
        }
        #endregion lifecycle helpers

        #region tracking
        /// <summary>
        /// In Split both the list and the detail screens are tracked, then the job on the current
        /// page.
        /// </summary>
        public void TrackCurrentScreen(Boolean force = false)
        {
            if (currentView == ViewMode.List || currentView == ViewMode.Split)
            {
                TrackingService.Instance().TrackView(Resource.String.fav_list);
            }

            if (currentView == ViewMode.Details || currentView == ViewMode.Split)
            {
                TrackingService.Instance().TrackView(Resource.String.fav_detail);
            }

            TrackJobInCurrentScreen();
        }

        /// <summary>
        /// Instantiating the current page on the pager adapter yields its fragment. If that is not
        /// a JobsDetailFragment, or the mode is List, nothing is tracked.
        /// </summary>
        public void TrackJobInCurrentScreen()
        {

            JobsDetailFragment detailFragment = null;

            if (currentView == ViewMode.Details || currentView == ViewMode.Split)
            {
                var page = FavoritesPagerView.CurrentItem;
                detailFragment = FavoritesDetailAdapter.InstantiateItem(FavoritesPagerView, page) as JobsDetailFragment;
            }

            if (detailFragment != null)
            {
                detailFragment.Track();
            }

        }
        #endregion tracking

        #region UI setup
        /// <summary>
        /// The constructor passes false for startedFromNotification. The detail fragment for
        /// position 0 is placed right away so the split container has content.
        /// </summary>
        private void SetupContentViews(bool startedFromNotification)
        {

            ResultListContainerView = Activity.FindViewById(Resource.Id.resultsListContainer);
            FavoritesListView = Activity.FindViewById<ListView>(Resource.Id.resultsListView);

            FavoritesPagerView = Activity.FindViewById<V4View.ViewPager>(Resource.Id.resultsPager);

            FavoritesDetailFragmentView = Activity.FindViewById(Resource.Id.fragmentContainer);

            ListAdapter = new JobListAdapter(Activity, JobListAdapter.Filter.Favorites, startedFromNotification, this, FavoritesListView, null);
            FavoritesListView.Adapter = ListAdapter;

            FavoritesDetailAdapter = new JobsDetailPagerAdapter(Activity.FragmentManager, JobsDetailPagerAdapter.AdapterType.Favorites, Activity, false);
            FavoritesPagerView.Adapter = FavoritesDetailAdapter;

            this.UpdateFragment(0);

            FavoritesPagerView.SetPageTransformer(true, new JobDetailPageTransformer());
            // The title shows the first visible row, so it is refreshed while scrolling.
            FavoritesListView.Scroll += (a, c) =>
            {
                UpdateTitle();
            };

            // A swipe moves the list selection and the detail fragment to the same index and marks
            // that job visited; tracking here happens only in Details.
            FavoritesPagerView.PageSelected += (a, c) =>
            {
                UpdateTitle();
                ListAdapter.setSelectedJob(FavoritesPagerView.CurrentItem);
                this.UpdateFragment(FavoritesPagerView.CurrentItem);

                if (currentView == ViewMode.Details)
                {
                    this.TrackJobInCurrentScreen();
                }
                SetCurrentDetailJobAsVisited();
            };

            // A tap aligns list selection, detail fragment and pager on the tapped index without
            // animation, then switches to Details, which SetViewMode turns into Split on
            // multipane.
            FavoritesListView.ItemClick += (sender, e) =>
            {
                int i = e.Position;
                ListAdapter.setSelectedJob(i);
                this.UpdateFragment(i);

                try
                {
                    FavoritesPagerView.SetCurrentItem(i, false);
                }
                catch (Exception)
                {
                    // Happens if job got removed
                }

                SetViewMode(ViewMode.Details);
                TrackJobInCurrentScreen();
                SetCurrentDetailJobAsVisited();
            };
        }

        /// <summary>
        /// Wrapped in RunOnUiThread so it can be called from event handlers on any thread.
        /// </summary>
        private void UpdateTitle()
        {
            Activity.RunOnUiThread(() => {
                String title = "";

                int position;

                if (currentView == ViewMode.Details)
                {
                    position = FavoritesPagerView.CurrentItem;
                }
                else
                {
                    position = this.FavoritesListView.FirstVisiblePosition;
                }

                // Indexes are zero-based, so 1 is added and the result is clamped to at least 1.
                // For example, FirstVisiblePosition -1 becomes 0 and then 1, and pager page 4
                // shows as 5.
                position++;

                if (position < 1)
                {
                    position = 1;
                }

                System.Console.Write("position: " + position);

                int resultCountNumeric = Jobmanager.GetOrderedFavorites().Count;
                int favoritesMax = Activity.Resources.GetInteger(Resource.Integer.favorites_max);
                // Counts above favorites_max get a greater-than sign: with a max of 50, 53
                // favorites read ">50" and 12 read "12".
                string resultCount = resultCountNumeric > favoritesMax ? ">" + favoritesMax : "" + resultCountNumeric;

                // An empty favorites list gets a fixed no-favorites text instead of a position.
                if (resultCountNumeric > 0)
                {
                    title = string.Format("Lieblingsjob {0} von {1}", position, resultCount);
                }
                else
                {
                    title = "Noch keine Lieblingsjobs";
                }

                // The text is set only when it differs, so repeated scroll events do not reset an
                // unchanged title.
                if (!title.Equals(TitleView.Text))
                {
                    TitleView.SetText(title, TextView.BufferType.Normal);
                }
            });
        }

        /// <summary>
        /// The search container is hidden on this screen, and the back button goes through the same
        /// OnBackPressed path as the hardware back key.
        /// </summary>
        private void SetupTitleBar()
        {
            BackButton = Activity.FindViewById<RelativeLayout>(Resource.Id.btnBack);
            TitleView = Activity.FindViewById<TextView>(Resource.Id.titleView);

            FrameLayout searchContainerView = Activity.FindViewById<FrameLayout>(Resource.Id.searchContainer);

            searchContainerView.Visibility = ViewStates.Gone;

            BackButton.Click += (a, c) =>
            {
                this.OnBackPressed();
            };
        }

        private void HidePager()
        {
            this.FavoritesPagerView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Multipane layouts use Split whatever is requested. The title is updated at once, while
        /// the pane change is posted to the UI thread.
        /// </summary>
        private void SetViewMode(ViewMode viewMode, bool firstCall = false)
        {
            if (splitLayout)
            {
                viewMode = ViewMode.Split;
            }

            var trackChange = this.currentView == viewMode;
            this.currentView = viewMode;
            if (viewMode != ViewMode.Split)
            {
                this.lastSingleView = viewMode;
            }
            this.UpdateTitle();

            Activity.RunOnUiThread(() => {
                this.UpdateContentViews(trackChange, firstCall: firstCall);
            });
        }
        #endregion UI setup


        #region via notification

        /// <summary>
        /// Acts only when validation removed at least one favorite: the list adapter is refreshed
        /// and the dialog is shown on the UI thread.
        /// </summary>
        public void onFavoritesValidated(Object o, ValidateFavoritesEventArgs e)
        {

            if (e.deletedFavoritesCount > 0)
            {
                ListAdapter.NotifyDataSetChanged();

                Activity.RunOnUiThread(() => {
                    ShowFavoritesOutOfDateDialog();
                });

            }

        }

        /// <summary>
        /// The OK button has an empty handler, so it only closes the dialog.
        /// </summary>
        private void ShowFavoritesOutOfDateDialog()
        {
            var alert = new AlertDialog.Builder(Activity)
                .SetMessage(Resource.String.favorites_cleared_message)
                .SetPositiveButton("Ok", delegate (object sender, DialogClickEventArgs args) { })
                .SetTitle(Resource.String.favorites_cleared_title);

            var dialog = alert.Create();
            dialog.Show();
        }
        #endregion via notification


        #region private helpers
        /// <summary>
        /// Visibility by mode: List shows the list only; Details shows the pager only; Split shows
        /// the list and the fragment container, plus the pager on the first call. With no favorites
        /// every pane is hidden and only the status view and its bottom border show.
        /// </summary>
        private void UpdateContentViews(
            bool trackChange = false,
            bool firstCall = false)
        {

            var hasNoResults = Jobmanager.GetOrderedFavorites().Count <= 0;

            StatusFavoritesView.Visibility = hasNoResults ? ViewStates.Visible : ViewStates.Gone;
            BorderBottomStatusView.Visibility = hasNoResults ? ViewStates.Visible : ViewStates.Gone;

            if (hasNoResults)
            {
                ResultListContainerView.Visibility = ViewStates.Gone;
                FavoritesDetailFragmentView.Visibility = ViewStates.Gone;
                FavoritesPagerView.Visibility = ViewStates.Gone;
                return;
            }

            ResultListContainerView.Visibility = currentView != ViewMode.Details ? ViewStates.Visible : ViewStates.Gone;

            FavoritesDetailFragmentView.Visibility = currentView == ViewMode.Split ? ViewStates.Visible : ViewStates.Gone;

            // HidePager hides that briefly shown pager again 50 ms later.
            var first = firstCall && currentView == ViewMode.Split;
            FavoritesPagerView.Visibility = currentView == ViewMode.Details || first ? ViewStates.Visible : ViewStates.Gone;
            if (first)
            {
                pageViewVisibilityHandler.PostDelayed(HidePager, 50);
            }

            // Any mode showing a detail marks the pager's current job as visited, and the list is
            // refreshed whenever it is visible.
            if (currentView != ViewMode.List)
            {
                SetCurrentDetailJobAsVisited();
            }

            if (currentView != ViewMode.Details)
            {
                // update notify data set changed on list to refresh view
                ListAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Records Favorites as the last screen in the global preferences; Apply writes
        /// asynchronously.
        /// </summary>
        private void UpdateLastScreen()
        {
            ISharedPreferencesEditor editor = Activity.GetSharedPreferences(Prefs.Global, FileCreationMode.Private).Edit();
            editor.PutInt(Prefs.KeyLastScreen, (int)KeyLastScreenValue.Favorites);
            editor.Apply();
        }

        /// <summary>
        /// Replaces the container's fragment with a detail for position only when the index lies
        /// inside the adapter's jobs. setupFragment becomes true whenever the job list exists, even
        /// if it is empty or position is out of range. CommitAllowingStateLoss lets the commit run
        /// after state was saved without throwing.
        /// </summary>
        private void UpdateFragment(int position)
        {
                if (ListAdapter != null && ListAdapter.jobs != null)
                {
                    if (ListAdapter.jobs.Count > 0 && position < ListAdapter.jobs.Count)
                    {
                        var detailFragment = JobsDetailFragment.NewInstance(position, JobsDetailFragment.FragmentType.Favorites, JobsDetailFragment.StatusMessage.NoMessage);

                        var transaction = Activity.FragmentManager.BeginTransaction();
                        transaction.Replace(Resource.Id.fragmentContainer, detailFragment);
                        transaction.CommitAllowingStateLoss();
                    }
                    this.setupFragment = true;
                }

        }
        #endregion private helpers

        #region pass-through methods
        /// <summary>
        /// Only the field is swapped; the ListView keeps whichever adapter it was given.
        /// </summary>
        public override void SetListAdapter(JobListAdapter listAdapter)
        {
            this.ListAdapter = listAdapter;
        }

        /// <summary>
        /// Creates the first detail fragment once. With hideFragment the container is hidden, and
        /// once the status views are found the panes are recomputed from the current mode.
        /// </summary>
        public override void SetupDetailFragment(Boolean hideFragment)
        {
            if (!setupFragment)
            {
                UpdateFragment(0);
                setupFragment = true;
            }
            if (hideFragment)
            {
                Activity.FindViewById(Resource.Id.fragmentContainer).Visibility = ViewStates.Gone;

                if (StatusFavoritesView != null)
                {
                    UpdateContentViews(false, false);
                }
            }
        }

        private void SetupStatusView()
        {
            StatusFavoritesView = Activity.FindViewById(Resource.Id.statusNoResult);
            BorderBottomStatusView = Activity.FindViewById(Resource.Id.borderBottomStatus);
        }
        #endregion pass-through methods

        /// <summary>
        /// The pager's current page is the index into the ordered favorites. An index past the end,
        /// for example page 3 when only 3 favorites remain, is skipped.
        /// </summary>
        private void SetCurrentDetailJobAsVisited()
        {
            var position = FavoritesPagerView.CurrentItem;
            var listOfFavorites = Jobmanager.GetOrderedFavorites();

            if (position < listOfFavorites.Count)
            {
                var job = listOfFavorites[position];
                Jobmanager.SetJobAsVisited(job);
            }
        }

    }
}
