/*
 * Declares the job manager contract for searching, paging, favorites and visited marks. The load,
 * reload and favorite operations all return nothing, so callers read results through the ordered
 * list getters and learn of progress or completion from the events. The Current properties,
 * LastRequestSuccessful and IsCurrentlyLoading expose the state of the latest request.
 */
using System;
using System.Collections.Generic;
using CysaDex.Core.Database;

namespace CysaDex.Core.BusinessLogic
{
    public interface JobManager
    {
        int CurrentOffset { get; }
        int CurrentFound { get; }
        string CurrentSearchInfo { get; }

        bool LastRequestSuccessful { get; }
        bool IsCurrentlyLoading { get; }
        bool firstBatch { get; }

        SearchSettings CurrentSearchSettings { get; }
    
        /// <summary>
        /// SortByNewest and BatchSize are the only properties callers can set; every other property
        /// is read-only through this interface.
        /// </summary>
        bool SortByNewest { get; set; }

        event EventHandler RequestStarted;
        event EventHandler RequestCompleted;
        event EventHandler UpdatedFavorites;
        event EventHandler UpdatedSearchResults;
        event EventHandler<PublishSearchSettingsEventArgs> PublishSearchSettingsEventCompleted;
        event EventHandler<NotificationEventArgs> NotificationRequestCompleted;
        event EventHandler<NotificationNumberEventArgs> NotificationNumberRequestCompleted;
        event EventHandler<ValidateFavoritesEventArgs> ValidatedFavorites;

        int BatchSize { get; set; }

        void PublishSearchSettings(SearchSettings searchSettings);
        void LoadJobs(SearchSettings searchSettings);
        void LoadNewJobs();
        void LoadNewJobsNumber();
        void Reload();
        void LoadMoreJobs();
        bool WillLoadMoreJobs();
        void CancelCurrentOperation();

        IReadOnlyList<Job> GetOrderedFavorites();
        IReadOnlyList<Job> GetOrderedSearchResults();
        void ResetSearchResults();

        void AddJobToFavorites(Job job, bool notify = true);
        void RemoveJobsFromFavorites(Job job, bool notify = true);
        void ToggleJobsFavorite(Job job);
        void ValidateExistingFavorites();
        void RemoveAllJobsFromFavorites();

        void SetJobAsVisited(Job job, bool notifyUpdate = true);
    }
}
