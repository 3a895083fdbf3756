/*
 * Base fragment for the pages of the job search mask. It inflates a shared layout, borrows popup,
 * status and progress views owned by the main activity, and keeps a status bar in sync with the
 * shared job manager. After the view is created it subscribes to the manager's request and publish
 * events, and it unsubscribes when the view is destroyed; each event is moved onto the UI thread
 * and redraws the job count, the loading or error state and the example job titles. Settings
 * changes are passed to the mask controller, which schedules the actual search. Subclasses
 * override the virtual hooks to turn on popups, report a page id and handle the back button, while
 * one-time flags such as the rating dialog and popup state live in the "cysadex" shared
 * preferences.
 */
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V13.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using CysaDex.Core.BusinessLogic;
using Java.Lang;
using System;
using System.Linq;
using Android.Content;
using System.Timers;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using Android.Locations;
using Android.Provider;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Gms.Common.Images;
using Java.IO;
using Java.Security;
using System.Json;
using CysaDex.Core.Database;
using System.Text;
using CysaDex.Core.ServiceAgent;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace job.Droid.UI
{
    public class SearchMaskFragment : BaseFragment
    {
        /// <summary>
        /// When exampleTextView is set, exampleTextViewSkill and exampleTextViewDepartment must be
        /// set as well, because only the first is null-checked before all three are written to in
        /// ShowJobsCollectionText.
        /// </summary>
        public Android.Widget.TextView exampleTextView;
        public Android.Widget.TextView exampleTextViewSkill;
        public Android.Widget.TextView exampleTextViewDepartment;
        protected TextView TitleTextView;
        protected ViewGroup ContentLayout;
        /// <summary>
        /// searchSentenceTextView and explanationViewHolder must be assigned by the page before
        /// UpdateSearchSentence runs, since it uses them without null checks.
        /// </summary>
        public TextView searchSentenceTextView;

        JobManager Jobmanager;
        /// <summary>
        /// These popup views belong to the main activity, so this fragment only toggles their
        /// visibility and every page works on the same view objects.
        /// </summary>
        View LandscapePopup;
        View PortraitPopup;
        View PortraitJobsOverloadPopup;
        View LandscapeJobsOverloadPopup;
        public RelativeLayout HeaderLayout;
        /// <summary>
        /// currentNumJobs is the number the counter animation is showing right now, and newNumJobs
        /// is the number it is moving toward.
        /// </summary>
        int currentNumJobs;
        int newNumJobs;

        /// <summary>
        /// Created lazily by the first JobsCounterAnimator run; its pending steps are removed on
        /// detach, when loading starts and when the animation finishes.
        /// </summary>
        Handler jobsCounterAnimatorHandler;
        public bool loadJobs;
        public bool viewLoaded;

        public LinearLayout explanationViewHolder;

        /// <summary>
        /// Counts over-limit status updates for this instance: the first is skipped, the second
        /// shows the popup, and after that it stays at 2 so UpdateStatusView never triggers the
        /// popup again.
        /// </summary>
        int counterPopupActivation = 0;

        FrameLayout FavoritesButton;
        MainActivity mainActivity;
        public TextView StatusTextView;
        public ImageView StatusIcon;
        public Android.Widget.ProgressBar ProgressBar;
        /// <summary>
        /// True from a settings change until the job manager's next request event, so the status
        /// shows loading before the manager itself reports it.
        /// </summary>
        bool WillLoadJobs;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            View ret = inflater.Inflate(Resource.Layout.fragment_generic, null);
            // The root view's tag must be a Java object, so the transform info class derives from
            // Java.Lang.Object.
            ret.Tag = new SearchMaskFragmentTransformInfo();

            ContentLayout = ret.FindViewById<ViewGroup>(Resource.Id.ContentLayout);

            // Assumes the host is always MainActivity; every popup, status view and controller
            // lookup below goes through it.
            mainActivity = (MainActivity)Activity;

          

            TitleTextView = ret.FindViewById<TextView>(Resource.Id.TitleLabel);
            HeaderLayout = ret.FindViewById<RelativeLayout>(Resource.Id.HeaderLayout);

            LandscapePopup = mainActivity.GetLandscapePopup();
            PortraitPopup = mainActivity.GetPortraitPopup();
            PortraitJobsOverloadPopup = mainActivity.GetPortraitJobsOverloadPopup();
            LandscapeJobsOverloadPopup = mainActivity.GetLandscapeJobsOverloadPopup();

            //RatingsDialog:
            if ((UserAlreadyPresentedRating() != true) && (getAppOpenedCount() == 3))
            {
                // Shown only when the stored open count is exactly 3 and the dialog was never
                // presented, so a later open with a higher count never shows it.
                ShowRatingDialog();
            }


            // Whichever branch runs, all four popups start hidden; ShowPopup makes one of them
            // visible later.
            if (UsesPopups() == false)
            {
                LandscapePopup.Visibility = ViewStates.Gone;
                PortraitPopup.Visibility = ViewStates.Gone;
                LandscapeJobsOverloadPopup.Visibility = ViewStates.Gone;
                PortraitJobsOverloadPopup.Visibility = ViewStates.Gone;
            } else
            {
                LandscapePopup.Visibility = ViewStates.Gone;
                PortraitPopup.Visibility = ViewStates.Gone;
                LandscapeJobsOverloadPopup.Visibility = ViewStates.Gone;
                PortraitJobsOverloadPopup.Visibility = ViewStates.Gone;

            }

            // The job manager is fetched here, so it is still null during the first OnAttach,
            // which runs before OnCreateView.
            Jobmanager = ManagerProvider.JobManager();

            return ret;


        }

        //Checks how many times the user already opened the app
        private int getAppOpenedCount()
        {
            // Only reads the counter; a missing key reads as 0.
            var prefs = Activity.GetSharedPreferences("cysadex", FileCreationMode.Private);
            int appOpenedCount = prefs.GetInt("app_opened_counter", 0);
            return appOpenedCount;
        }

        //Shows the rating dialog asking the user to rate the app
        private void ShowRatingDialog()
        {
            // Marking the dialog as presented before showing it means any way of leaving it,
            // including the No button, still counts as presented.
            UserPresentedRating(true);      //make sure that the dialog gets only shown once            
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);

            alert.SetTitle(Resource.String.rateDialogTitle);
            alert.SetMessage(Resource.String.rateDialogQuestion);
            // Not cancelable, so the user must press Yes or No; No does nothing further.
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.rateDialogYes, (senderAlert, args) =>
            {
                // The store link comes from a string resource and is opened with a generic view
                // intent.
                Android.Net.Uri uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.RateGooglePlayLink));
                Intent browserIntent = new Intent(Intent.ActionView, uri);
                StartActivity(browserIntent);


            });
            alert.SetNegativeButton(Resource.String.rateDialogNo, (senderAlert, args) =>
            {
            });
            Dialog reviewDialog = alert.Create();
            reviewDialog.Show();


        }

        //Virtual method that gets Overwritten in the searchmask where popups are displayed
        public virtual bool UsesPopups()
        {
            return false;
        }

        /// <summary>
        /// Page ids drive popup choice in ShowPopup: 4 selects the search popup and 1 the
        /// jobs-overload popup; the base value 0 shows none.
        /// </summary>
        public virtual int GetFragmentId()
        {
            return 0;
        }

        public virtual bool UpdateSearchButton()
        {
            return true;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Every resume re-selects the current pager page through the controller, the same step
            // taken on configuration changes.
            PerformConfigurationChange();

        }

        public void PerformConfigurationChange()
        {
            // Depends on mainActivity, which is only set in OnCreateView.
            MaskController().ReloadCurrentFragment();
        }



        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            PerformConfigurationChange();
        }

        public void ShowPopup()
        {
            // Returns early when detached, because both the screen-size check and the preferences
            // need the activity.
            if (Activity == null)
            {
                return;
            }

            View popupView = null;

            if (GetFragmentId() == 4 || GetFragmentId() == 1)
            {
                if (GetFragmentId() == 4)
                {
                    popupView = PortraitPopup;
                    // Screens less than 500dp high use the landscape layout of the same popup.
                    if (Activity.Resources.Configuration.ScreenHeightDp < 500)
                    {
                        popupView = LandscapePopup;
                    }
                }
                else if (GetFragmentId() == 1)
                {
                    popupView = PortraitJobsOverloadPopup;
                    if (Activity.Resources.Configuration.ScreenHeightDp < 500)
                    {
                        popupView = LandscapeJobsOverloadPopup;
                    }

                }

                
                // Both popup kinds share the single "popup" preference, so once either has been
                // shown neither appears again.
                if (PopupAlreadyShown() == false)
                {
                    popupView.Visibility = ViewStates.Visible;
                    SavePopupShown();

                    //Hide popups after 5 seconds
                    Handler hidePopupsHandler = new Handler();
                    // HidePopups hides all four views, so both the 5 second timer and a tap clear
                    // whichever popup is showing.
                    hidePopupsHandler.PostDelayed(HidePopups, 5000);

                    popupView.Click += (a, c) =>
                    {
                        HidePopups();
                    };
                }
                
            } 
        }

        public void SavePopupShown()
        {
            // Commit writes synchronously, so the flag is already stored when this method returns.
            var prefs = Activity.GetSharedPreferences("cysadex", FileCreationMode.Private);
            var editor = prefs.Edit();
            editor.PutBoolean("popup", true);
            editor.Commit();
        }

        public bool UserAlreadyPresentedRating()
        {            
            var prefs = Activity.GetSharedPreferences("cysadex", FileCreationMode.Private);
            bool ratingDialogShown = prefs.GetBoolean("presented_rating", false);
            return ratingDialogShown;
        }

        public void UserPresentedRating(bool presented)
        {
            var prefs = Activity.GetSharedPreferences("cysadex", FileCreationMode.Private);
            var editor = prefs.Edit();
            editor.PutBoolean("presented_rating", presented);
            editor.Commit();
        }

        public bool PopupAlreadyShown()
        {
            var prefs = Activity.GetSharedPreferences("cysadex", FileCreationMode.Private);
            bool alreadyShown = prefs.GetBoolean("popup", false);
            return alreadyShown;
        }

        void HidePopups()
        {
            if (Activity != null)
            {
                // View visibility may only change on the UI thread, so the hide is posted there
                // for any caller.
                Activity.RunOnUiThread(() =>
                {
                    LandscapePopup.Visibility = ViewStates.Gone;
                    PortraitPopup.Visibility = ViewStates.Gone;
                    PortraitJobsOverloadPopup.Visibility = ViewStates.Gone;
                    LandscapeJobsOverloadPopup.Visibility = ViewStates.Gone;
                });
            }
        }

        public virtual bool ShowSubtitles(Context c)
        {
            // Both this hook and ShowPreviews return true only for screens taller than 720dp;
            // subclasses may override either one.
            if (c.Resources.Configuration.ScreenHeightDp > 720)
            {
                return true;
            }
            return false;
        }

        public virtual bool ShowPreviews(Context c)
        {
            if (c.Resources.Configuration.ScreenHeightDp > 720)
            {
                return true;
            }
            return false;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Subscribing here pairs with the unsubscribe in OnDestroyView, so a recreated view
            // does not leave a second set of handlers on the shared job manager.
            SetupStatusView();
            
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            CloseDownStatusView();
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);

            // True only when the fragment is attached again after an earlier OnCreateView, because
            // the manager is assigned there.
            if (Jobmanager != null)
            {
                UpdateStatusView();
            }
        }


        public override void OnDetach()
        {

            base.OnDetach();


            // Dropping the pending animator steps keeps JobsCounterAnimator from running after
            // detachment, when Activity is null and its resource lookup would fail.
            if (jobsCounterAnimatorHandler != null)
            {
                jobsCounterAnimatorHandler.RemoveCallbacksAndMessages(null);
            }


        }

        public virtual bool HandleBackButton()
        {
            return false;
        }


        protected SearchMaskViewController MaskController()
        {
            return mainActivity.GetMaskController();
        }

        public void NotifySettingsChanged()
        {
            // Ignored until OnCreateView has set mainActivity; otherwise the controller debounces
            // and starts the search, and SetWillLoadJobs shows loading right away.
            if (mainActivity != null)
            {
                mainActivity.GetMaskController().SearchMaskSettingChanged();
                SetWillLoadJobs();
            }
        }

        public SearchSettings SearchSettings()
        {
            return mainActivity.GetMaskController().SearchSettings;
        }

        void SetupStatusView()
        {
            StatusTextView = mainActivity.GetStatusTextView();
            StatusIcon = mainActivity.GetStatusImageView();
            ProgressBar = mainActivity.GetProgressBarView();


            Jobmanager.RequestStarted += StatusEvent;
            Jobmanager.RequestCompleted += StatusEvent;
            Jobmanager.PublishSearchSettingsEventCompleted += StatusEventPublish;
            // Only the first fragment view created in the activity triggers the initial search;
            // later ones find the flag already set.
            viewLoaded = mainActivity.ViewAlreadyLoaded();

            if (viewLoaded == false)
            {
                NotifySettingsChanged();
                mainActivity.SetViewLoaded(true);
            }
            
        }

        void StatusEventPublish(object sender, EventArgs e)
        {
            if (Activity == null)
            {
                return;
            }

            Activity.RunOnUiThread(delegate ()
            {
                // Publishers must send PublishSearchSettingsEventArgs, because the cast result is
                // used without a null check.
                var eventArgs = e as PublishSearchSettingsEventArgs;
                UpdateSearchSentence(eventArgs.FormattedSearchSentence);

            });
        }

        void StatusEvent(object sender, EventArgs e)
        {
            if (Activity == null)
            {
                return;
            }

            Activity.RunOnUiThread(() =>
            {
                // Any request start or completion ends the early loading state set by
                // SetWillLoadJobs; UpdateStatusView then relies on the manager's own loading flag.
                WillLoadJobs = false;
                UpdateStatusView();
            });
        }

        void CloseDownStatusView()
        {
            Jobmanager.RequestStarted -= StatusEvent;
            Jobmanager.RequestCompleted -= StatusEvent;
            Jobmanager.PublishSearchSettingsEventCompleted -= StatusEventPublish;
        }


        /// <summary>
        /// Stores the current count, capped at limit+1, as the activity's old count so the counter
        /// can animate from it when new results arrive; AllowJobCountUpdate(true) permits exactly
        /// one such animation.
        /// </summary>
        protected void SetWillLoadJobs()
        {
            WillLoadJobs = true;
            //Maximum number of showed jobs:
            int maxJobsCounter = Activity.Resources.GetInteger(Resource.Integer.maxJobsCounter);
            if (Jobmanager.CurrentFound > maxJobsCounter)
            {
                // Example: with a limit of 100 and 250 found jobs, 101 is stored.
                mainActivity.SetNumJobs(maxJobsCounter + 1);
            }
            else
            {
                mainActivity.SetNumJobs(Jobmanager.CurrentFound);
            }
            mainActivity.AllowJobCountUpdate(true);
            UpdateStatusView();
        }

       void SetJobButtonText(int jobsQty) {

            int maxJobsCounter = Activity.Resources.GetInteger(Resource.Integer.maxJobsCounter);

            // Counts above the limit are shown as ">limit", so 101 with a limit of 100 becomes
            // ">100"; the singular wording is used only for exactly 1.
            string jobsQtyString = jobsQty > maxJobsCounter ? ">" + maxJobsCounter : jobsQty + "";
            string jobsText = jobsQty == 1 ? "Job ansehen" : "Jobs ansehen";
            StatusTextView.Text = jobsQtyString + " " + jobsText;
        }
       
        /// <summary>
        /// Draws currentNumJobs, moves it one step toward newNumJobs and posts itself again after
        /// 10 ms until both values are equal.
        /// </summary>
        public void JobsCounterAnimator() {

            SetJobButtonText(currentNumJobs);

            //Add different numbers for animation:
            if (jobsCounterAnimatorHandler == null)
            {
                jobsCounterAnimatorHandler = new Handler();
            }

            if (currentNumJobs > newNumJobs)
            {
                int diff = currentNumJobs - newNumJobs;
                // Step sizes never overshoot: 40 is used only for gaps above 100 and 10 only for
                // gaps above 10. A gap of 125 goes 85, 75, and so on down to 5, then 4 to 0 one at
                // a time.
                if (diff <= 10)
                {
                    currentNumJobs -= 1;
                }
                else if (diff <= 100)
                {
                    currentNumJobs -= 10;
                }
                else
                {
                    currentNumJobs -= 40;
                }

                jobsCounterAnimatorHandler.PostDelayed(JobsCounterAnimator, 10);

            }
            else if (currentNumJobs < newNumJobs)
            {
                //detect if difference very little
                int diff = newNumJobs - currentNumJobs;

                if (diff <= 10)
                {
                    currentNumJobs += 1;
                }
                else if (diff <= 100)
                {
                    currentNumJobs += 10;
                }
                else
                {
                    currentNumJobs += 40;
                }

                jobsCounterAnimatorHandler.PostDelayed(JobsCounterAnimator, 10);
            }
            else {
                // With nothing left to animate, any queued step is cleared.
                jobsCounterAnimatorHandler.RemoveCallbacksAndMessages(null);

            }
        }

        public void ShowJobsCollectionText()
        {
            int fragmentId = mainActivity.GetCurrentFragmentID();
            string appName = ((BaseApplication)Activity.ApplicationContext).AppName.ToString();
            bool specialJobPortalsExampleView = true;

            if ((exampleTextView != null) && (specialJobPortalsExampleView))
            {

                
                System.Text.StringBuilder jobNameConcat = new System.Text.StringBuilder();

                int jobCounter = 0;
                string title;
                int indexOfFirstBlank = 0;

                // Each title gets its first word wrapped in bold tags, so "Senior Developer"
                // becomes "<b>Senior</b> Developer", and a one-word title is bold as a whole.
                foreach (Job job in Jobmanager.GetOrderedSearchResults().ToList())
                {
                    title = job.Title;

                    indexOfFirstBlank = title.IndexOf(" ");
                    if (indexOfFirstBlank != -1)
                    {
                        title = "<b>" + title.Substring(0, indexOfFirstBlank) + "</b>" + " " + title.Substring(indexOfFirstBlank + 1);

                    }
                    else
                    {
                        title = "<b>" + title + "</b>";
                    }
                    jobCounter = jobCounter + 1;

                    // A separator line is appended after every title except the final result of a
                    // list of at most 10 results.
                    if (jobCounter == Jobmanager.GetOrderedSearchResults().Count && jobCounter <= 10)
                    {
                        jobNameConcat.AppendLine(title);
                    }
                    else
                    {
                        jobNameConcat.AppendLine(title);
                        jobNameConcat.AppendLine(", ");
                    }

                    // The break comes after the 11th title has been appended, so at most 11 titles
                    // are listed.
                    if (jobCounter > 10)
                    {
                        break;

                    }
                }

                // The same title list is placed after three different lead-in strings, one per
                // example view.
                exampleTextView.Visibility = ViewStates.Visible;
                var jobExample = Resources.GetString(Resource.String.JobsExampleDepartment) + " " + jobNameConcat.ToString();
                exampleTextView.TextFormatted = Android.Text.Html.FromHtml(jobExample);

                exampleTextViewSkill.Visibility = ViewStates.Visible;
                var jobExampleSkillLevel = Resources.GetString(Resource.String.JobsExampleSkill) + " " + jobNameConcat.ToString();
                exampleTextViewSkill.TextFormatted = Android.Text.Html.FromHtml(jobExampleSkillLevel);

                exampleTextViewDepartment.Visibility = ViewStates.Visible;
                var jobExampleDepartment = Resources.GetString(Resource.String.jobsExampleDepartment) + " " + jobNameConcat.ToString();
                exampleTextViewDepartment.TextFormatted = Android.Text.Html.FromHtml(jobExampleDepartment);
            }



        }

        public void UpdateSearchSentence(string searchSentence)
        {

            if (mainActivity != null)
            {

                // A null or empty sentence hides the explanation area instead of showing blank
                // text.
                if ((searchSentence != null) && (!searchSentence.Equals("")))
                {
                    searchSentenceTextView.TextFormatted = Android.Text.Html.FromHtml(searchSentence);
                    explanationViewHolder.Visibility = ViewStates.Visible;
                }
                else
                {
                    searchSentenceTextView.Text = "";
                    explanationViewHolder.Visibility = ViewStates.Gone;
                }
                // The sentence is copied into the controller's settings and saved on every call,
                // including when it is empty.
                SearchSettings().FormattedSearchSentence = searchSentence;
                Settings.Instance(mainActivity).SaveSearchSettings(SearchSettings());

            }
        }

        //Shows the amount of found jobs in the portal
        public void UpdateStatusView()
        {
            int statusTextResourceId = 0;

            if (mainActivity != null)
            {
                bool isCurrentlyLoading = Jobmanager.IsCurrentlyLoading || WillLoadJobs;
                bool hasLoadedJobs = Jobmanager.GetOrderedSearchResults().Count > 0;
                bool lastRequestFailed = !Jobmanager.LastRequestSuccessful;
                int numNewJobs = Jobmanager.CurrentFound;


                // States are checked in priority order: loading, then failure with no results,
                // then no results. Only when none applies does statusTextResourceId stay 0 and the
                // count path run.
                if (isCurrentlyLoading)
                {
                    // Stops any running count animation so it cannot overwrite the loading text.
                    if (jobsCounterAnimatorHandler != null)
                    {
                        jobsCounterAnimatorHandler.RemoveCallbacksAndMessages(null);
                    }
                    statusTextResourceId = Resource.String.loading;

                }
                else if (lastRequestFailed && !hasLoadedJobs)
                {
                    statusTextResourceId = Resource.String.no_connection;

                    int currentPage = mainActivity.GetCurrentFragmentID();

                    //only show the jobseachexample text on the department and skillsetmask
                    bool specialJobPortalsExampleView = (currentPage == 1 || currentPage == 4);
                    if ((exampleTextView != null) && (specialJobPortalsExampleView))
                    {
                        exampleTextView.Visibility = ViewStates.Gone;
                        exampleTextViewSkill.Visibility = ViewStates.Gone;
                    }


                }
                else if (!hasLoadedJobs)
                {
                    statusTextResourceId = Resource.String.no_jobs_found;

                    int currentPage = mainActivity.GetCurrentFragmentID();

                    //only show the jobseachexample text on the department and skillsetmask
                    bool specialJobPortalsExampleView = (currentPage == 1 || currentPage == 4);

                    if ((exampleTextView != null) && (specialJobPortalsExampleView))
                    {
                        exampleTextView.Visibility = ViewStates.Gone;
                        exampleTextViewSkill.Visibility = ViewStates.Gone;
                    }
                }

                if (statusTextResourceId > 0)
                {
                    StatusTextView.SetText(statusTextResourceId);
                }
                else
                {
                    newNumJobs = numNewJobs;

                    //maxJobsCounter is property in xml and maximum number for showed jobs plus one, to avoid counting and prettier animation
                    int maxJobsCounter = Activity.Resources.GetInteger(Resource.Integer.maxJobsCounter);

                    if (newNumJobs > maxJobsCounter)
                    {
                        newNumJobs = maxJobsCounter + 1;

                    }
                    else
                    {
                        newNumJobs = numNewJobs;
                    }

                    // The animation starts from the old count the activity stored in
                    // SetWillLoadJobs.
                    currentNumJobs = mainActivity.GetOldNumJobs();

                    // The final count is written first; if an animation starts below, it replaces
                    // this with the old count and counts up or down from there.
                    SetJobButtonText(numNewJobs);

                    ShowJobsCollectionText();

                   
                    //handle popups when the number of jobs exceeds the maximum:
                    if (newNumJobs > maxJobsCounter)
                    {
                        // The first over-limit result after creation is ignored and the second one
                        // shows the popup.
                        if (counterPopupActivation == 0)
                        {
                            counterPopupActivation = counterPopupActivation + 1;
                        }
                        else if (counterPopupActivation == 1)
                        {
                            ShowPopup();
                            counterPopupActivation = counterPopupActivation + 1;
                        }
                    }
                    //remove popup otherwise
                    else if (newNumJobs <= maxJobsCounter)
                    {
                        // Dropping back to or below the limit hides any popup at once.
                        HidePopups();
                    }

                    // Animates only when the target differs from the old count and the one-time
                    // permission from SetWillLoadJobs is still set; clearing it stops repeated
                    // calls from restarting the animation.
                    if (mainActivity.GetOldNumJobs() != newNumJobs && mainActivity.JobCountUpdatedAllowed())
                    {
                        SetJobButtonText(mainActivity.GetOldNumJobs());
                        //Without following flag several method calls are called -> counter is animated on every single method
                        mainActivity.AllowJobCountUpdate(false);

                        JobsCounterAnimator();
                    }

                }

                // The error icon appears only for a failed request with no results; otherwise it
                // is Invisible rather than Gone, so it keeps its space in the layout.
                ProgressBar.Visibility = isCurrentlyLoading ? ViewStates.Visible : ViewStates.Gone;
                StatusIcon.Visibility = (!isCurrentlyLoading && lastRequestFailed && !hasLoadedJobs) ? ViewStates.Visible : ViewStates.Invisible;
            }


        }
        public override bool UserVisibleHint
        {
            get
            {
                return base.UserVisibleHint;
            }
            set
            {
                // When the pager marks this page visible, it becomes the controller's current
                // fragment, which then receives back-button presses.
                if (value && mainActivity != null)
                {
                    mainActivity.GetMaskController().SetCurrentFragment(this);
                }
                base.UserVisibleHint = value;
            }
        }

    }

    //Used by the Mask Transformer to set any modifications
    public class SearchMaskFragmentTransformInfo : Java.Lang.Object
    {
        /// <summary>
        /// Assigned as the root view's tag in OnCreateView.
        /// </summary>
        public View hideableView;
    }
}
