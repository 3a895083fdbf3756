/*
 * Runs paged job searches against the API and keeps jobs, favorites and visited flags in a local
 * repository. A new search clears the old results, then the private LoadJobs sends one batch at
 * the current offset. Its callback merges the jobs into stored records, advances CurrentOffset by
 * the batch size and raises events. When there is no network, a two-second timer retries the same
 * page. loadLock makes user-triggered loads and timer ticks take turns, and the favorites and
 * results lists are built lazily and then either patched in place or set to null to be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Linq;

using System.Json;
using CysaDex.Core.Services;
using CysaDex.Core.Database;

namespace CysaDex.Core.BusinessLogic
{
    public class JobManager_Impl : JobManager
    {
    /// <summary>
    /// One-based offset of the next batch to request, matching the server; it grows by each batch's
    /// job count.
    /// </summary>
    public int CurrentOffset { get; private set; }
    /// <summary>
    /// The server's total hit count. It is zeroed only when a first page starts, and it is kept
    /// when a response reports a total of zero.
    /// </summary>
    public int CurrentFound { get; private set; }
    public string CurrentSearchInfo { get; private set; }
    /// <summary>
    /// True while the request in progress started at an offset below 2, that is, the first page.
    /// </summary>
    public bool firstBatch { get; private set; }
        public bool LastRequestSuccessful { get; private set; }
        public bool IsCurrentlyLoading { get; private set; }

        /// <summary>
        /// Paging stops once CurrentOffset exceeds this value; the constructor sets it to 250 or
        /// 100 depending on the app.
        /// </summary>
        public int Limit { get; set; }

        public SearchSettings CurrentSearchSettings { get; private set; }
        /// <summary>
        /// Quantity requested per page; the constructor sets it to 10.
        /// </summary>
        public int BatchSize { get; set; }
        public bool SortByNewest { get; set; } = false;
        /// <summary>
        /// One shared service for the paged search, so the Working check and CancelCurrentOperation
        /// act on the search in progress. The other requests call ServiceProvider.APIJobService()
        /// separately.
        /// </summary>
        private APIJobService ApiService;

    public event EventHandler RequestStarted;
    public event EventHandler RequestCompleted;
    public event EventHandler UpdatedSearchResults;
    public event EventHandler UpdatedFavorites;
    public event EventHandler<NotificationEventArgs> NotificationRequestCompleted;
    public event EventHandler<NotificationNumberEventArgs> NotificationNumberRequestCompleted;
    public event EventHandler<ValidateFavoritesEventArgs> ValidatedFavorites;
    public event EventHandler<PublishSearchSettingsEventArgs> PublishSearchSettingsEventCompleted;

        /// <summary>
        /// Holds the current retry timer. Replacing it or setting it to null is how stale ticks are
        /// recognised in the Elapsed handler.
        /// </summary>
        private System.Timers.Timer retryTimer;
        // The retry timer loads on a pool thread: it and the user's loads take turns
        private readonly object loadLock = new object();
        /// <summary>
        /// Null means GetOrderedFavorites rebuilds the list from the repository on its next call.
        /// </summary>
        private List<Job> favoritesCache;
        /// <summary>
        /// Null means rebuild on the next read. While it is non-null, the search callback appends
        /// each new job to it.
        /// </summary>
        private List<Job> resultsCache;
        private JobRepository JobRepository;

    public JobManager_Impl()
        {
            ApiService = ServiceProvider.APIJobService();
            JobRepository = JobDatabase.Database().JobRepository;
        BatchSize = 10;
        this.CurrentOffset = 1;

        if (AppConfiguration.Instance.app == AppName.ixrovex)
        {
            Limit = 250;
        }
        else
        {
            Limit = 100;
        }
    }

        /// <summary>
        /// Sends a ten-job request at offset 1 only to obtain the server's SearchSentence. The
        /// sentence is passed on through PublishSearchSettingsEventCompleted when the status is OK.
        /// The returned jobs are not stored, and on any other status nothing is raised.
        /// </summary>
        public void PublishSearchSettings(SearchSettings searchSettings)
        {
            var api = ServiceProvider.APIJobService();
            
            var request = new APISettingsRequest();
            request.LoadSearchSettings(searchSettings);
            api.SettingsRequest = request;
            api.Quantity = 10;
            api.Offset = 1;
            
            api.GetJobs((result) =>
            {
                if (result.status == APIJobServiceResultStatus.OK)
                {
                    if (this.PublishSearchSettingsEventCompleted != null)
                    {
                        this.PublishSearchSettingsEventCompleted(this, new PublishSearchSettingsEventArgs(result.SearchSentence));
                    }
                }
            }, true);
        }
        
        /// <summary>
        /// Starts a fresh search: stops any pending retry, removes or detaches the old results,
        /// then requests the first page.
        /// </summary>
        public void LoadJobs(SearchSettings searchSettings)
    {
        lock (loadLock)
        {

        this.CancelRetryTimer();
            // Runs before the request, so the old PartOfMostRecentResults records are gone before
            // new ones are stored with weights starting at 1.
            this.ResetSearchResults();

            // Der BackendServer startet mit einem Offset von 1
            CurrentOffset = 1;
            LoadJobs(searchSettings, CurrentOffset);
        }
    }

    /// <summary>
    /// Reruns the last search from the first page. It needs an earlier load, because
    /// CurrentSearchSettings is set only by the private LoadJobs.
    /// </summary>
    public void Reload()
    {
        LoadJobs(CurrentSearchSettings);
    }

    public void LoadMoreJobs()
    {
        lock (loadLock)
        {
            // Returns while a request is in flight, so repeated calls don't request the same
            // offset twice.
            if (ApiService.Working == true || IsCurrentlyLoading)
            {
                return;
            }

             // Example: with Limit 100, BatchSize 10 and CurrentFound 35, pages start at 1, 11, 21
             // and 31. After the fourth page CurrentOffset is 36, which is above 35, so loading
             // stops. With CurrentFound still 0, no further page is loaded.
             if (this.WillLoadMoreJobs() == false)
             {
                return;
             }
            
            CancelRetryTimer();
            LoadJobs(CurrentSearchSettings, CurrentOffset);
        }
        }

    public bool WillLoadMoreJobs()
    {

            if (CurrentOffset > Limit)
            {
                return false;
            }
            
            if (CurrentOffset > CurrentFound)
            {
                return false;
            }

            return true;
    }

        /// <summary>
        /// Replaces any existing timer with one that fires after 2000 ms. The timer repeats by
        /// default, but each tick's LoadJobs cancels it first, so it fires again only through a new
        /// schedule after another no-network result.
        /// </summary>
        private void ScheduleRetryTimer()
        {
            if (this.retryTimer != null)
            {
                this.CancelRetryTimer();
            }

            this.retryTimer = new System.Timers.Timer();
            this.retryTimer.Elapsed += (sender, e) =>
            {
                lock (loadLock)
                {
                    // a tick of a timer that a load has cancelled meanwhile is dropped
                    if (sender == this.retryTimer)
                    {
                        this.LoadJobs(this.CurrentSearchSettings, this.CurrentOffset);
                    }
                }
            };
            this.retryTimer.Interval = 2000;
            this.retryTimer.Start();
        }

        /// <summary>
        /// Stops the timer and drops the reference. A tick already on its way still runs its
        /// handler but fails the sender check there.
        /// </summary>
        private void CancelRetryTimer()
        {
            if (this.retryTimer == null)
            {
                return;
            }
            this.retryTimer.Stop();
            this.retryTimer = null;
        }

        private void LoadJobs(SearchSettings searchSettings, int offset)
        {
            this.IsCurrentlyLoading = true;
            
            // Überprüfe noch einmal, ob der RetryTimer gestopped ist
            this.CancelRetryTimer();

            // Offsets 0 and 1 count as a first page. The search info and hit count are reset so
            // that CurrentFound reflects only this search.
            if (offset < 2)
            {
                this.CurrentSearchInfo = "Suche...";
                this.CurrentFound = 0;
                this.firstBatch = true;
            }
            else
            {
                this.firstBatch = false;
            }

            // Laufende APIJobService-Anfrage stoppen
            this.CancelCurrentOperation();

            // Stored before the request, so Reload, LoadMoreJobs and the retry timer reuse exactly
            // these settings.
            this.CurrentSearchSettings = searchSettings;

            var request = new APISettingsRequest();
            request.LoadSearchSettings(this.CurrentSearchSettings);
            ApiService.SettingsRequest = request;

            ApiService.Quantity = this.BatchSize;
            ApiService.Offset = offset;
            ApiService.SortByNewest = this.SortByNewest;

            ApiService.GetJobs((result) =>
            {
                // A retry is scheduled, but processing continues: LastRequestSuccessful becomes
                // false, and any jobs in the result are still merged below.
                if (result.status == APIJobServiceResultStatus.NoNetwork)
                {
                    this.CurrentSearchInfo = "Keine Verbindung zum Server...";
                    this.ScheduleRetryTimer();
                }

                this.LastRequestSuccessful = (result.status == APIJobServiceResultStatus.OK) ? true : false;

                if (result.Jobs != null)
                {
                    List<Job> freshJobs = new List<Job>();

                    int counter = 0;
                    foreach (JsonValue j in result.Jobs)
                    {
                        // njobid links an API job to its stored record, so a job seen before is
                        // updated in place rather than stored twice.
                        int nJobId = (int)j["njobid"];
                        Job job = this.JobRepository.GetItemWithRemoteID(nJobId);

                        if (job == null)
                        {
                            job = new Job();
                        }

                        job.PopulateFromJson(j);
                        // Position of the job in the whole result list, which
                        // GetOrderedSearchResults sorts by. With CurrentOffset 11, a batch of ten
                        // gets weights 11 to 20. The increase of CurrentOffset comes after this
                        // loop, so the whole batch counts from the same base.
                        job.Weight = counter + CurrentOffset;
                        job.PartOfMostRecentResults = true;
                        // A favorite without a favoriting date gets the current time, so it has a
                        // date to sort by among the favorites.
                        if (job.IsFavorited && job.AddedToFavoritesDate == default(DateTime))
                        {
                            job.AddedToFavoritesDate = DateTime.Now;
                        }
                        freshJobs.Add(job);

                        counter++;

                        // Appending keeps the cached list in weight order without a rebuild,
                        // because each batch continues the previous batch's weights.
                        if (this.resultsCache != null)
                        {
                            this.resultsCache.Add(job);
                        }
                    }

                    if (this.UpdatedFavorites != null)
                    {
                        this.UpdatedFavorites(this, new EventArgs());
                    }
                    

                    // Incrementiere Offset um Anzahl geladener Jobs
                    CurrentOffset += counter;

                    JobRepository.SaveItems(freshJobs);

                    // A total of zero leaves the earlier hit count in place.
                    if (result.AmountTotal > 0)
                    {
                        CurrentFound = result.AmountTotal;
                    }
                    
                    if (result.status == APIJobServiceResultStatus.OK)
                    {
                        this.UpdateSearchString();
                    }
                }

                // Cleared before the events are raised, so a handler that calls LoadMoreJobs is
                // not turned away by the loading check.
                this.IsCurrentlyLoading = false;

                if (this.RequestCompleted != null)
                {
                    this.RequestCompleted(this, new EventArgs());
                }
                if (this.UpdatedSearchResults != null)
                {
                    this.UpdatedSearchResults(this, new EventArgs());
                }
            },
            false);
            // Raised after the request has been handed to the service.
            if (this.RequestStarted != null)
            {
                this.RequestStarted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fetches new jobs and stores them like a search batch, but with weights starting at 0,
        /// and marks them as part of the current results. NotificationRequestCompleted fires for
        /// every status and carries the stored jobs, or an empty list when none came back.
        /// </summary>
        public void LoadNewJobs()
        {
            var api = ServiceProvider.APIJobService();

            api.GetNewJobs((result) =>
            {
                List<Job> freshJobs = new List<Job>();
                if (result.Jobs != null)
                {
                    int counter = 0;
                    foreach (JsonValue j in result.Jobs)
                    {
                        int nJobId = (int)j["njobid"];
                        Job job = this.JobRepository.GetItemWithRemoteID(nJobId);

                        if (job == null)
                        {
                            job = new Job();
                        }

                        job.PopulateFromJson(j);
                        job.Weight = counter;
                        job.PartOfMostRecentResults = true;
                        if (job.IsFavorited && job.AddedToFavoritesDate == default(DateTime))
                        {
                            job.AddedToFavoritesDate = DateTime.Now;
                        }
                        freshJobs.Add(job);

                        counter++;
                    }
                    
                    JobRepository.SaveItems(freshJobs);


                    if (this.UpdatedFavorites != null)
                    {
                        this.UpdatedFavorites(this, new EventArgs());
                    }
                }
                if (this.NotificationRequestCompleted != null)
                {
                    this.NotificationRequestCompleted(this, new NotificationEventArgs(result.status, freshJobs));
                }
            }
            );
        }

        /// <summary>
        /// Makes the same request as LoadNewJobs but builds Job objects that are never saved, so
        /// listeners can count new jobs without touching the repository.
        /// </summary>
        public void LoadNewJobsNumber()
        {
            var api = ServiceProvider.APIJobService();
            

            api.GetNewJobs((result) =>
            {
                List<Job> newJobs = new List<Job>();
                if (result.Jobs != null)
                {
                    int counter = 0;
                    foreach (JsonValue j in result.Jobs)
                    {
                        int nJobId = (int)j["njobid"];
                        Job job = new Job();

                        job.PopulateFromJson(j);
                        job.Weight = counter;
                        job.PartOfMostRecentResults = true;
                        
                        newJobs.Add(job);

                        counter++;
                    }
                }
                if (this.NotificationNumberRequestCompleted != null)
                {
                    this.NotificationNumberRequestCompleted(this, new NotificationNumberEventArgs(result.status, newJobs));
                }
            }
            );
        }

    /// <summary>
    /// Cancels only the shared search service, not the separate services used by the other
    /// requests.
    /// </summary>
    public void CancelCurrentOperation()
    {
        ApiService.Cancel();
    }

        /// <summary>
        /// Called only after OK responses, once CurrentFound holds this batch's total.
        /// </summary>
        private void UpdateSearchString()
        {
            if (CurrentSearchSettings.SearchPhrase.Length > 0)
            {
                CurrentSearchInfo = "Ihre Suche nach " + CurrentSearchSettings.SearchPhrase + " ergab " + CurrentFound + " Treffer.";
            }
            else
            {
                CurrentSearchInfo = "Ihre Suche ergab " + CurrentFound + " Treffer.";
            }
        }

        private void ClearListCaches()
        {
            this.ClearResultsCache();
            this.ClearFavoritesCache();
        }

        private void ClearResultsCache()
        {
            this.resultsCache = null;   
        }

        private void ClearFavoritesCache()
        {
            this.favoritesCache = null;    
        }

        /// <summary>
        /// Built once from all stored favorites, newest first. Later calls return the same list
        /// object, which add and remove patch instead of rebuilding.
        /// </summary>
        public IReadOnlyList<Job> GetOrderedFavorites()
        {
            if (this.favoritesCache == null)
            {
                IEnumerable<Job> jobs = this.JobRepository.GetItems();
                jobs = jobs.Where(j => j.IsFavorited);
                var orderedResults = jobs.OrderByDescending(x => x.AddedToFavoritesDate);
                this.favoritesCache = orderedResults.ToList();
            }
            return this.favoritesCache;
        }

    /// <summary>
    /// Built once from the stored jobs marked as current results, in ascending Weight. The same
    /// list object is returned until something sets it to null or replaces it.
    /// </summary>
    public IReadOnlyList<Job> GetOrderedSearchResults()
    {
        if (this.resultsCache == null)
        {
            IEnumerable<Job> jobs = this.JobRepository.GetItems();
            jobs = jobs.Where(j => j.PartOfMostRecentResults);
            var orderedResults = jobs.OrderBy(x => x.Weight);
            this.resultsCache = orderedResults.ToList();
        }
        return this.resultsCache;
    }

        /// <summary>
        /// Favorites and visited jobs are kept but no longer marked as current results, and all
        /// other result jobs are deleted. The cache becomes an empty list, not null, so the next
        /// page's callback appends into it.
        /// </summary>
        public void ResetSearchResults()
        {
            // Read through the cache, so jobs appended since the last rebuild are examined too.
            IReadOnlyList<Job> jobs = this.GetOrderedSearchResults();
            var jobsToDelete = new List<Job>();
            var jobsNotToDelete = new List<Job>();
            foreach (Job job in jobs)
            {
                if (job.IsFavorited || job.WasVisited)
                {
                    jobsNotToDelete.Add(job);
                    job.PartOfMostRecentResults = false;
                }
                else
                {
                    jobsToDelete.Add(job);
                }
            }

            this.JobRepository.deleteItems(jobsToDelete);
            this.JobRepository.SaveItems(jobsNotToDelete);

            // Erst nach erfolgreichem Löschen neue Cache-Objekt erstellen
            this.resultsCache = new List<Job>();
            
            // UpdateEvent feuern
            if (this.UpdatedSearchResults != null)
            {
                this.UpdatedSearchResults(this, new EventArgs());
            }
        }

        /// <summary>
        /// A job that is already a favorite returns without saving or notifying. Inserting at index
        /// 0 keeps the cache newest-first, because this job's date was just set.
        /// </summary>
        public void AddJobToFavorites(Job job, bool notify = true)
        {
            if (job.IsFavorited == true)
            {
                return;
            }
            
            job.IsFavorited = true;
            job.AddedToFavoritesDate = DateTime.Now;
            this.JobRepository.SaveItem(job);

            // Favoritenlsite inkl. Cache aktualisieren
            if (this.favoritesCache != null)
            {
                this.favoritesCache.Insert(0, job);
            }

            // Neue Favoritenanzahl senden
            if (this.UpdatedFavorites != null && notify == true)
            {
                this.UpdatedFavorites(this, new EventArgs());
            }
        }

        /// <summary>
        /// Deletes the stored record when nothing else keeps it, meaning it is neither a current
        /// result nor visited; otherwise it saves the cleared flag. It leaves favoritesCache alone,
        /// so callers must update it.
        /// </summary>
        private void RemoveJobFromFavoritesInternal(Job job)
        {
            if (job.IsFavorited == false)
            {
                return;
            }

            job.IsFavorited = false;

            if (job.IsFavorited == false && !job.PartOfMostRecentResults && !job.WasVisited)
            {
                JobRepository.DeleteItem(job.ID);
            }
            else
            {
                JobRepository.SaveItem(job);
            }
        }

        public void RemoveJobsFromFavorites(Job job, bool notify = true)
        {
            this.RemoveJobFromFavoritesInternal(job);

            // GetOrderedFavorites builds the cache if needed, so favoritesCache is non-null when
            // FindIndex runs. The match is made by RemoteID.
            if (this.GetOrderedFavorites() != null)
            {
                var cachedFavoritePos = favoritesCache.FindIndex(i => i.RemoteID == job.RemoteID);
                if (cachedFavoritePos != -1)
                {
                    favoritesCache.RemoveAt(cachedFavoritePos);
                }
            }

            // Neue Favoritenanzahl senden
            if (this.UpdatedFavorites != null && notify)
            {
                this.UpdatedFavorites(this, new EventArgs());
            }
        }

    public void RemoveAllJobsFromFavorites()
    {
            // The loop below can enumerate the cached list safely because the internal removal
            // never changes it. The list is then replaced with an empty one.
            var favorites = this.GetOrderedFavorites();

            foreach (var job in favorites)
            {
                this.RemoveJobFromFavoritesInternal(job);
            }

            // Favoritenlsite inkl. Cache aktualisieren
            this.favoritesCache = new List<Job>();
            
            // Neue Favoritenanzahl senden
            if (this.UpdatedFavorites != null)
            {
                this.UpdatedFavorites(this, new EventArgs());
            }
    }

    public void ToggleJobsFavorite(Job job)
    {
        // Setting this to null makes the next GetOrderedSearchResults rebuild from the repository,
        // so it reflects the save or delete done below.
        this.resultsCache = null;

        if (job.IsFavorited)
        {
            this.RemoveJobsFromFavorites(job, notify: true);
        }
        else
        {
            this.AddJobToFavorites(job, notify: true);
        }
    }

    /// <summary>
    /// Sends all favorites for validation. Each favorite the server reports as deleted is removed
    /// without notifying and counted. One UpdatedFavorites fires if any were removed, and
    /// ValidatedFavorites reports the count. Nothing is raised when there is no network.
    /// </summary>
    public void ValidateExistingFavorites()
    {
            var api = ServiceProvider.APIJobService();
            api.ValidateJobs(this.GetOrderedFavorites(), (result) =>
            {
                if (result.status == APIJobServiceResultStatus.NoNetwork)
                {
                    return;
                }

                int count = 0;
                foreach (var deletedID in result.deletedJobIDs)
                {
                    // ToList takes the matches before removal changes the cached favorites list.
                    IEnumerable<Job> jobs = this.GetOrderedFavorites().Where(j => j.RemoteID == deletedID).ToList();
                    if (jobs.Count() > 0)
                    {
                        Job job = jobs.First();
                        if (job != null)
                        {
                            this.RemoveJobsFromFavorites(job, notify: false);
                            ++count;
                        }
                    }
                }
                if (count > 0)
                {
                    if (this.UpdatedFavorites != null)
                    {
                        this.UpdatedFavorites(this, new EventArgs());
                    }
                }

                if (this.ValidatedFavorites != null)
                {
                    ValidatedFavorites(this, new ValidateFavoritesEventArgs(count));
                }
            });
        }

    /// <summary>
    /// Being visited keeps a record alive in ResetSearchResults and when a favorite is removed. A
    /// job already visited returns without saving or notifying.
    /// </summary>
    public void SetJobAsVisited(Job job, bool notifyUpdate = true)
    {
        if (job.WasVisited)
        {
            return;
        }

        job.WasVisited = true;
        JobRepository.SaveItem(job);

            if (notifyUpdate)
            {
                // Im Hintergrund Liste aktualisieren
                if (this.UpdatedSearchResults != null)
                {
                    this.UpdatedSearchResults(this, new EventArgs());
                }
            }
    }
    }
}
