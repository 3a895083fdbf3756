/*
 * Feeds a view pager with one detail fragment per job, taken either from search results or from
 * favorites depending on the adapter type. The constructor subscribes ReloadJobs to the matching
 * JobManager event and loads the list once; OnDestroy removes that subscription. ReloadJobs
 * rebuilds the list on the UI thread and notifies the pager. GetItem creates fragments and records
 * them by position, and DestroyItem drops them, so GetFragment can look up pages the pager
 * currently holds. GetItemPosition maps a kept fragment to its job's new index, or tells the pager
 * to recreate it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using Android.Support.V13.App;
using Java.Lang;
using Android.App;
using Android.Widget;

namespace job.Droid.UI
{
    public class JobsDetailPagerAdapter : FragmentStatePagerAdapter
    {
        public enum AdapterType {
            Jobs,
            Favorites
        }

        private AdapterType Type;
        private Dictionary<int, JobsDetailFragment> pageReferenceMap;
        private Activity Activity;
        private JobManager JobManager;
        private List<Job> jobs;

        /// <summary>
        /// When true, the Jobs list is filled from the application's new jobs instead of the
        /// ordered search results.
        /// </summary>
        private bool startedFromNotification;

        public JobsDetailPagerAdapter (global::Android.App.FragmentManager fm, AdapterType type,
                                       Activity activity,
                                       bool startedFromNotification) : base (fm)
        {
            this.Type = type;
            this.Activity = activity;
            this.pageReferenceMap = new Dictionary<int, JobsDetailFragment> ();
            this.startedFromNotification = startedFromNotification;

            JobManager = ManagerProvider.JobManager();
            if (this.Type == AdapterType.Jobs) {
                JobManager.UpdatedSearchResults += ReloadJobs;
            } else {
                JobManager.UpdatedFavorites += ReloadJobs;
            }
            jobs = new List<Job> ();
            // Loads the first list through the same path used for later updates.
            ReloadJobs(null, null);

        }

        /// <summary>
        /// Detaches from the same event chosen in the constructor; without it JobManager keeps a
        /// reference to this adapter and keeps calling ReloadJobs.
        /// </summary>
        public void OnDestroy()
        {
            if (this.Type == AdapterType.Jobs) {
                JobManager.UpdatedSearchResults -= ReloadJobs;
            } else {
                JobManager.UpdatedFavorites -= ReloadJobs;
            }
        }
        void ReloadJobs(object o, EventArgs args)
        { 
            // Clearing, refilling and notifying all happen on the UI thread, which is the thread
            // the pager reads the list from.
            Activity.RunOnUiThread (() => {
                jobs.Clear();
                if(this.Type == AdapterType.Jobs)
                {
                    if (startedFromNotification) {
                        jobs.AddRange (((BaseApplication)Activity.ApplicationContext).GetNewJobs ());
                    } else {
                        jobs.AddRange(new List<Job>(JobManager.GetOrderedSearchResults()));
                    }
                }
                else
                {
                    jobs.AddRange(new List<Job>(JobManager.GetOrderedFavorites()));
                }

                if (Activity != null) {
                    try {
                        // Any failure while notifying is only written to the console, and the list
                        // stays as already refilled.
                        this.NotifyDataSetChanged ();
                    } catch (System.Exception e) {
                        Console.WriteLine (e);
                    }
                }
            });
        }
            
        public override Android.App.Fragment GetItem (int position)
        {
            JobsDetailFragment.FragmentType type = JobsDetailFragment.FragmentType.Blank;
            JobsDetailFragment.StatusMessage message = JobsDetailFragment.StatusMessage.NoMessage;
            // Pages past the last job get no job. For example, a Jobs adapter with 3 jobs has a
            // Count of 4, so position 3 becomes a Blank page with FindMore. With 0 jobs, position
            // 0 is Blank with NoMessage. Favorites uses NoFavorites for any page without a job.
            if (jobs.Count > 0 && position < jobs.Count)
            {
                type = Type == AdapterType.Jobs ? JobsDetailFragment.FragmentType.Jobs : JobsDetailFragment.FragmentType.Favorites;
            }
            else if (Type == AdapterType.Favorites) {
                message = JobsDetailFragment.StatusMessage.NoFavorites;
            } else if (position != 0) {   
                message = JobsDetailFragment.StatusMessage.FindMore;
            }
                
            JobsDetailFragment fragment = JobsDetailFragment.NewInstance(position, type, message);
            // Replaces any fragment stored earlier for the same position.
            this.pageReferenceMap [position] = fragment;
            return fragment;
        }


        public override int GetItemPosition( Java.Lang.Object obj)
        {
            Job currentJob = ((JobsDetailFragment)obj).Job;
            // IndexOf returns -1 when the fragment's job is no longer in the reloaded list, which
            // leads to PositionNone so the pager rebuilds that page.
            int jobIndex = jobs.IndexOf (currentJob);

            if (jobIndex >= 0) {
                return jobIndex;
            }
            return PositionNone;
        }

        public override int Count
        {
            get{
                if (jobs == null) {
                    return 1;
                }
                // Only the Jobs adapter adds a trailing extra page. For example, 5 jobs give a
                // Count of 6, while 5 favorites give 5.
                int numberOfEmptyCells = (Type == AdapterType.Jobs) ? 1 : 0;
                return jobs.Count + numberOfEmptyCells;
            }
        }

        public override void DestroyItem (View container, int position, Java.Lang.Object @object)
        {
            base.DestroyItem (container, position, @object);
            // Keeps the map limited to pages that are still alive.
            this.pageReferenceMap.Remove (position);
        }
        public JobsDetailFragment GetFragment (int position)
        {
            // The dictionary indexer throws KeyNotFoundException for a position that was never
            // created or was already destroyed.
            return this.pageReferenceMap [position];
        }
    }
}
