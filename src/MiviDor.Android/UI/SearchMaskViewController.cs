/*
 * Drives the search mask: a view pager that hosts the mask pages, the about button, saving of the
 * selected page and the search settings, and new-job notifications. Settings changes reported by
 * fragments are debounced with a one-second timer, after which the settings are saved and a job
 * search starts on the shared job manager. The visible fragment registers itself here so back
 * presses reach it, and repeated pulling past the last page asks that fragment to show its popup.
 * Search settings are read from the Settings store at construction and after state restore, and
 * written back whenever they change.
 */
using System;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Runtime;
using Android.App;
using Android.OS;
using Android;
using Android.Widget;
using Java.Security;
using Android.Util;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V13.App;
using System.Collections.Generic;
using CysaDex.Core.Database;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.ServiceAgent;
using System.Timers;
using Android.Media;
using NotificationCompat = Android.Support.V4.App.NotificationCompat;
using TaskStackBuilder = Android.Support.V4.App.TaskStackBuilder;

namespace job.Droid.UI
{
    public class SearchMaskViewController : MainViewController
    {
        public ViewPager ViewPager;
        private SearchMaskFragmentPagerAdapter PagerAdapter;
        private bool SkippingIntro;

        /// <summary>
        /// A single fixed id, so each new notification replaces the previous one and the cancel
        /// action targets that same notification.
        /// </summary>
        private static readonly int notificationId = 55667788;

        public SearchSettings SearchSettings;
        private MainActivity mainActivity;
        /// <summary>
        /// showPopup and popupBlock form a two-event check on the last page, evaluated in the
        /// PageScrolled handler.
        /// </summary>
        private bool showPopup = false;
        private bool popupBlock = false;

        private ImageButton AboutButton;
        private RelativeLayout DeleteButton;
        private int aboutCounter; 

        /// <summary>
        /// Debounce timer for SearchMaskSettingChanged; a new one replaces the old one on each
        /// change.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Set by the fragment's UserVisibleHint setter; stays null until a page becomes visible.
        /// </summary>
        private SearchMaskFragment CurrentFragment;

        //Just a "default" value for beginning...
        private int lastPage = -1;

        public SearchMaskViewController(MainActivity activity, Bundle savedInstanceState) : base(activity, savedInstanceState)
        {
            mainActivity = activity;
            ViewPager = activity.FindViewById<ViewPager>(Resource.Id.SearchMaskPager);

            PagerAdapter = new SearchMaskFragmentPagerAdapter(Activity.FragmentManager);

            ViewPager.SetPageTransformer(true, new MaskTransformer());
            ViewPager.Adapter = PagerAdapter;

            // A popup is requested only after two consecutive scroll events both report the last
            // page at offset 0, which means the user keeps pulling past the end; popupBlock then
            // stops repeat requests until the pager leaves that state.
            ViewPager.PageScrolled += (sender, e) => {

                int currentPage = ((ViewPager)sender).CurrentItem;
                // With one page in the adapter, the last index is 0.
                int lastPageIndex = PagerAdapter.Count - 1;

                //Determine if we're on the last page, and if we've moved past the last page...
                var onLastPage = (currentPage == lastPageIndex && (lastPage == lastPageIndex));
                var onExactSpot = (e.PositionOffsetPixels == 0);

                if (onLastPage == true && onExactSpot == true)
                {
                    //Check if the popup is being shown. If not, show it
                    if (showPopup == true && popupBlock == false)
                    {
                        // For a position it already holds,
                        // FragmentStatePagerAdapter.InstantiateItem returns the existing fragment
                        // instead of creating a new one.
                        var currentFragment = (SearchMaskFragment)PagerAdapter.InstantiateItem(ViewPager, currentPage);                        
                        if (currentFragment != null)
                        {
                            currentFragment.ShowPopup();
                            popupBlock = true;
                        }
                    }
                    showPopup = true;
                }  else  {
                    showPopup = false;
                    popupBlock = false;
                }

                // lastPage starts at -1, so the first event after construction can never count as
                // being on the last page.
                lastPage = currentPage;

            };

            //Store the search settings
            GetSearchSettingsFromPrefs();
            SkippingIntro = false;

            SetupButtons();
            LoadSharedPrefs();
           
        }

        private void updateLastScreen()
        {
            var prefs = Activity.GetSharedPreferences(Prefs.Global, FileCreationMode.Private);
            var prefEditor = prefs.Edit();
            // Records the search mask as the last screen shown; Apply writes in the background.
            prefEditor.PutInt(Prefs.KeyLastScreen, (int)KeyLastScreenValue.SearchMask);
            prefEditor.Apply();


        }

        private void UpdateSharedPrefs()
        {

            var prefs = Activity.GetSharedPreferences(Prefs.Global, FileCreationMode.Private);
            var prefEditor = prefs.Edit();
            prefEditor.PutInt(Prefs.KeySearchMask, ViewPager.CurrentItem);
            prefEditor.Apply();
        }

        private void LoadSharedPrefs()
        {

            var prefs = Activity.GetSharedPreferences(Prefs.Global, FileCreationMode.Private);
            int restoreSearchMask = prefs.GetInt(Prefs.KeySearchMask, 0);

            // Page 0 is the default and needs no restore; for a later saved page, the fragment at
            // that position is fetched or created and flagged to load jobs.
            if (restoreSearchMask > 0)
            {
                ViewPager.SetCurrentItem(restoreSearchMask, false);
                ((SearchMaskFragment)PagerAdapter.InstantiateItem(ViewPager, ViewPager.CurrentItem)).loadJobs = true;
            }
        }

        private void GetSearchSettingsFromPrefs()
        {
            SearchSettings = Settings.Instance(Activity.ApplicationContext).SavedSearchSettings();
        }


        private void SetupButtons()
        {
            AboutButton = Activity.FindViewById<ImageButton>(Resource.Id.SearchMaskInfoButton);
            AboutButton.Click += (object a, EventArgs c) => { 
                ((MainActivity)Activity).SearchMaskAboutButtonTapped();
                Activity.Finish(); 
            };    
    
            ViewPager.PageSelected += (a, c) => {
                UpdateButtons();
                HideKeyboard();
                TrackCurrentScreen();
                UpdateSharedPrefs();
			};

            UpdateButtons();
        }

        public void DeleteSearchSettings()
        {
            // Only the formatted sentence survives the reset; all other criteria return to the
            // SearchSettings defaults before saving.
            var searchSentence = SearchSettings.FormattedSearchSentence;
            SearchSettings = new SearchSettings();
            SearchSettings.FormattedSearchSentence = searchSentence;

            SaveSearchSettings();
        }

        /// <summary>
        /// Uses the pager's window token, so the keyboard is hidden whichever field inside the
        /// pager had focus.
        /// </summary>
        private void HideKeyboard()
        {
            ((InputMethodManager)Activity.GetSystemService (Context.InputMethodService)).HideSoftInputFromWindow(ViewPager.WindowToken, HideSoftInputFlags.None);
        }

        void UpdateButtons()
        {
            var currentPage = ViewPager.CurrentItem;
            // The about button is visible only on the first page.
            if (currentPage == 0)
                AboutButton.Visibility = ViewStates.Visible;
            else
                AboutButton.Visibility = ViewStates.Gone;        
        }

        public void ReloadCurrentFragment()
        {
			var fragment = PagerAdapter.GetItem(GetCurrentPage());
            // Re-selects the page that is already current.
            ViewPager.CurrentItem = GetCurrentPage();
        }

        public void SkipIntro()
        {
            // Scrolls smoothly to page index 1.
            ViewPager.SetCurrentItem(1, true);

        }

        public void ShowJobResults()
        {
            SkippingIntro = false;

            // The application's new-jobs list is emptied before the results screen opens, and the
            // intent marks the launch as not coming from a notification.
            HideKeyboard();


            ((BaseApplication)Activity.ApplicationContext).SetNewJobs(new List<Job>());


            var intent = new Intent(Activity, typeof(JobsActivity));

            intent.PutExtra("notification", false);
            Activity.StartActivity(intent);

            TrackingService.Instance().TrackEvent(Resource.String.AnalyticsCategorySearch, Resource.String.AnalyticsActionButtonTap, GenerateTrackingStringFromSearchSettings());

        }

        public string GenerateTrackingStringFromSearchSettings()
        {
            // Returns an empty tracking label when no settings exist.
            if (SearchSettings == null)
            {
                return "";

            }
            else
            {
                return SearchSettings.analyticsString();
            }

        }



        private class SearchMaskFragmentPagerAdapter : FragmentStatePagerAdapter
        {
            public SearchMaskFragmentPagerAdapter(FragmentManager fm) : base(fm)
            {
            }


            public override Android.App.Fragment GetItem(int position)
            {
                // Every position yields a new skill-level fragment; with Count fixed at 1, the
                // pager holds a single page.
                return SearchMaskSkillLevelFragment.NewInstance();
            }

            public override int Count => 1;
        }


        public override void OnPause()
        {
            base.OnPause();
            this.updateLastScreen();
            
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The page index goes into the bundle, but OnRestoreInstanceState reloads only the
            // settings from preferences; the page itself comes back through LoadSharedPrefs.
            outState.PutInt("search_mask_page", ViewPager.CurrentItem);
            
        }

        public override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            GetSearchSettingsFromPrefs();
            
        }

        public override void OnResume()
        {
            base.OnResume();
            TrackCurrentScreen();
        }

        public int GetCurrentPage()
        {
            return ViewPager.CurrentItem;
        }


        private void TrackCurrentScreen()
        {
            TrackingService.Instance().TrackView(Resource.String.AnalyticsScreenSearch);
        }
       


        //Called when any tags or locations are changed in the Mask, saves the settings and reloads the jobs after a short delay
        public void SearchMaskSettingChanged()
        {
            // While SkippingIntro is set, changes are neither saved nor searched.
            if (SkippingIntro)
            {
                return;
            }

            //Stop any existing timer
            if (timer != null)
            {
                timer.Stop();
            }

            // Debounce example: three changes 300 ms apart each stop the previous timer, so a
            // single save and search runs one second after the last change.
            timer = new System.Timers.Timer();
            timer.Interval = 1000;
            timer.Start();
            // Elapsed runs on a thread-pool thread, not the UI thread; the timer stops itself so
            // each burst of changes leads to one search.
            timer.Elapsed += (object a, ElapsedEventArgs c) =>
            {
                
                ((System.Timers.Timer)a).Stop();
                SaveSearchSettings();
                // Searches with the controller's settings object as it is when the timer fires,
                // including changes made after the timer started.
                CysaDex.Core.BusinessLogic.ManagerProvider.JobManager().LoadJobs(SearchSettings);

            };
        }


        public void SaveSearchSettings()
        {
            Settings.Instance(Activity.ApplicationContext).SaveSearchSettings(SearchSettings);
        }

        public void SetCurrentFragment(SearchMaskFragment f)
        {
            CurrentFragment = f;
        }

        public override bool HandleBackButton()
        {
            if (CurrentFragment == null)
            {
                return false;
            }
            return CurrentFragment.HandleBackButton();
        }

        public void NotifyUser(int newJobs, string jobs)
        {
            // Tapping the notification opens the splash screen with the notification flag and the
            // job count as extras.
            Intent contentIntent = new Intent(Activity, typeof(SplashScreenActivity));
            contentIntent.PutExtra("notification", true);
            contentIntent.PutExtra("notitification_amount", newJobs);

            // The plural title with the count is the default; the singular form is used only for
            // exactly 1.
            string title = string.Format("{0} neue Jobs", newJobs);
            if (newJobs == 1)
            {
                title = "1 neuer Job";
            }

            Intent dismissIntent = new Intent(Activity, typeof(CancelNotificationReceiver));
            dismissIntent.PutExtra("notificationId", notificationId);
            // The cancel action sends a broadcast carrying the notification id, so the receiver
            // can remove this notification.
            PendingIntent pendingCancelIntent = PendingIntent.GetBroadcast(Activity, 0, dismissIntent, PendingIntentFlags.UpdateCurrent);

            TaskStackBuilder stackBuilder = TaskStackBuilder.Create(Activity);
            stackBuilder.AddNextIntent(contentIntent);
            // The tap intent is wrapped in a task stack builder, and the pending intent replaces
            // the extras of an earlier one.
            PendingIntent resultPendingIntent = stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);

            // Below API level 16 a plain notification is posted; from 16 on, each parsed job
            // becomes one line of an inbox-style notification.
            if ((int)Android.OS.Build.VERSION.SdkInt < 16)
            {
                NotificationCompat.Builder builder = new NotificationCompat.Builder(Activity)
                                .SetAutoCancel(true)
                                .SetContentIntent(resultPendingIntent)
                                .SetContentTitle(title)
                                .SetNumber(newJobs)
                                .SetOnlyAlertOnce(true)
                                .SetLights(Color.Red, 100, 3000)
                                .SetTicker(Activity.Resources.GetString(Resource.String.ticker))
                                .SetSmallIcon(Resource.Drawable.noti_inapp)
                                .AddAction(Resource.Drawable.content_top_buttonsearchx, Activity.Resources.GetString(Resource.String.cancel), pendingCancelIntent)
                            //für die kurzfristigen notifications oben
                                .SetContentText(Activity.Resources.GetString(Resource.String.notificationLookOut));

                NotificationManager mNotificationManager = (NotificationManager)Activity.GetSystemService(Android.Content.Context.NotificationService);
                mNotificationManager.Notify(notificationId, builder.Build());
            }
            else //api > 15
            {
                NotificationCompat.InboxStyle inboxStyle = new NotificationCompat.InboxStyle();
                // The lines array has newJobs slots, filled in order from the job string.
                string[] events = ParseJobContent(jobs, newJobs);
                inboxStyle.SetBigContentTitle(title);

                for (int i = 0; i < events.Length; i++)
                {
                    inboxStyle.AddLine(events[i]);
                }

                NotificationCompat.Builder builder = new NotificationCompat.Builder(Activity)
                           .SetAutoCancel(true)
                           .SetContentIntent(resultPendingIntent)
                           .SetContentTitle(title)
                           .SetOnlyAlertOnce(true)
                           .SetLights(Color.Red, 100, 3000)
                           .SetTicker(Activity.Resources.GetString(Resource.String.ticker))
                           .SetNumber(newJobs)
                           .SetSmallIcon(Resource.Drawable.noti_inapp)
                           .SetPriority(NotificationCompat.PriorityDefault)
                           .AddAction(Resource.Drawable.content_top_buttonsearchx, Activity.GetString(Resource.String.cancel), pendingCancelIntent)
                //für die kurzfristigen notifications oben
                           .SetContentText(Activity.Resources.GetString(Resource.String.notificationLookOut))
                           .SetStyle(inboxStyle);

            NotificationManager mNotificationManager = (NotificationManager)Activity.GetSystemService(Android.Content.Context.NotificationService);
            mNotificationManager.Notify(notificationId, builder.Build());
            }

        }


        public string[] ParseJobContent(string unparsedJobContent, int jobCount)
        {

            // The array size comes from jobCount, so the input must contain no more entries than
            // that.
            string[] events = new string[jobCount];
            string toEvent = "";

            if (unparsedJobContent.Length > 2)
            {
                // The outer brackets are dropped first, so ["Dev","QA"] becomes "Dev","QA".
                unparsedJobContent = unparsedJobContent.Substring(1, unparsedJobContent.Length - 2);

            }
            // Splits only at commas with a quote on both sides, so a comma inside a title stays;
            // the example gives "Dev" and "QA".
            var stringSplit = System.Text.RegularExpressions.Regex.Split(unparsedJobContent, "(?<=\"),(?=\")");
            int entry = 0;

            foreach (var single in stringSplit)
            {
                System.Console.WriteLine(single.Substring(1, single.Length - 1) + "\n");
                // Drops the first character, removes backslashes and turns the remaining quotes
                // into spaces, so "Dev" ends up as Dev followed by a trailing space.
                toEvent = single.Substring(1, single.Length - 1);
                toEvent = toEvent.Replace("\\", "");
                toEvent = toEvent.Replace('\"', ' ');
                events[entry] = toEvent;
                entry++;
            }
            return events;
        }
    }
}
