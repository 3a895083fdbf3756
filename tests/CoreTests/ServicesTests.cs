using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using CysaDex.Core.Services;
using JobApi;
using Xunit;

namespace CoreTests
{
    // The core's services and the job manager against the job API stand-in
    public class ServicesTests
    {
        /// <summary>
        /// The handler is added before load runs so a fast answer is not missed, and removed
        /// afterwards so later loads do not set a used event.
        /// </summary>
        static void Completed(JobManager manager, Action load)
        {
            var done = new ManualResetEventSlim();
            EventHandler handler = (s, e) => done.Set();
            manager.RequestCompleted += handler;
            load();
            Assert.True(done.Wait(10000), "request did not complete");
            manager.RequestCompleted -= handler;
        }

        [Fact]
        public void JobManagerLoadsTheResultsPageByPage()
        {
            CoreEnvironment.Brand(AppName.mividor);
            var manager = ManagerProvider.JobManager();
            string sentence = CoreEnvironment.Wait<string>(cb =>
            {
                // The formatted search sentence is delivered through an event, so it is waited for
                // like any other answer.
                manager.PublishSearchSettingsEventCompleted += (s, e) => cb(e.FormattedSearchSentence);
                manager.PublishSearchSettings(new SearchSettings { SearchPhrase = "Ingenieur" });
            });
            Assert.Contains("Ingenieur", sentence);

            // a second load while the first is in flight replaces it: the first one does not answer
            Completed(manager, () => { manager.LoadJobs(new SearchSettings()); manager.LoadJobs(new SearchSettings()); });
            // The first page holds 10 of the 30 jobs found.
            Assert.True(manager.LastRequestSuccessful);
            Assert.Equal(30, manager.CurrentFound);
            Assert.Equal(10, manager.GetOrderedSearchResults().Count);
            // Further pages load one at a time, each waited for, until the manager reports that
            // nothing more will come.
            while (manager.WillLoadMoreJobs())
            {
                Completed(manager, manager.LoadMoreJobs);
            }

            var results = manager.GetOrderedSearchResults();
            Assert.Equal(30, results.Count);
            // Weights run from 1 to 30 in page order, and no job id repeats across pages.
            Assert.Equal(Enumerable.Range(1, 30), results.Select(j => j.Weight));
            Assert.Equal(30, results.Select(j => j.RemoteID).Distinct().Count());
            Assert.Equal("Ihre Suche ergab 30 Treffer.", manager.CurrentSearchInfo);
        }

        [Fact]
        public void PagingStopsAtTheLimit()
        {
            CoreEnvironment.Brand(AppName.mividor);
            var manager = (JobManager_Impl)ManagerProvider.JobManager();
            // With the limit at 15, paging stops after the second page with 20 results: whole
            // pages of 10 are loaded and nothing is cut to 15.
            manager.Limit = 15;

            Completed(manager, () => manager.LoadJobs(new SearchSettings()));
            Completed(manager, manager.LoadMoreJobs);

            Assert.False(manager.WillLoadMoreJobs());
            Assert.Equal(20, manager.GetOrderedSearchResults().Count);
        }

        [Fact]
        public void AnUnreachableServerIsRetriedUntilItAnswers()
        {
            CoreEnvironment.Brand(AppName.mividor);
            // The port is free and has no server yet, so the first load fails.
            int port = JobApiServer.FreePort();
            CoreEnvironment.PointAt(CoreEnvironment.Url(port));
            var server = new JobApiServer();
            try
            {
                var manager = ManagerProvider.JobManager();
                Completed(manager, () => manager.LoadJobs(new SearchSettings()));
                Assert.False(manager.LastRequestSuccessful);
                Assert.Equal("Keine Verbindung zum Server...", manager.CurrentSearchInfo);

                // Starting a server on that port lets the manager's own retry succeed; the handler
                // ignores failed completions and waits only for a successful one.
                server.Start(port);
                var done = new ManualResetEventSlim();
                manager.RequestCompleted += (s, e) => { if (manager.LastRequestSuccessful) done.Set(); };
                Assert.True(done.Wait(6000), "no retry reached the server");
                Assert.Equal(10, manager.GetOrderedSearchResults().Count);
            }
            finally
            {
                server.Stop();
                CoreEnvironment.Restore();
            }
        }

        [Fact]
        public void FavouritesThatTheServerNoLongerHoldsAreDropped()
        {
            CoreEnvironment.Brand(AppName.mividor);
            var manager = ManagerProvider.JobManager();
            Completed(manager, () => manager.LoadJobs(new SearchSettings()));
            var jobs = manager.GetOrderedSearchResults().Take(3).ToList();
            foreach (var job in jobs)
            {
                manager.AddJobToFavorites(job);
                // The short sleeps keep the adds apart in time; favourites come back newest first,
                // in reverse order of adding.
                Thread.Sleep(20);
            }
            Assert.Equal(jobs.Select(j => j.RemoteID).Reverse(), manager.GetOrderedFavorites().Select(j => j.RemoteID));

            var server = new JobApiServer();
            int port = JobApiServer.FreePort();
            server.Start(port);
            server.RemoveJob(jobs[1].RemoteID);
            CoreEnvironment.PointAt(CoreEnvironment.Url(port));
            try
            {
                int deleted = CoreEnvironment.Wait<int>(cb =>
                {
                    manager.ValidatedFavorites += (s, e) => cb(e.deletedFavoritesCount);
                    manager.ValidateExistingFavorites();
                });
                Assert.Equal(1, deleted);
                Assert.Equal(new[] { jobs[2].RemoteID, jobs[0].RemoteID }, manager.GetOrderedFavorites().Select(j => j.RemoteID));
            }
            finally
            {
                server.Stop();
                CoreEnvironment.Restore();
            }
        }

        [Fact]
        public void AFavouriteFoundAgainKeepsItsPlace()
        {
            CoreEnvironment.Brand(AppName.mividor);
            var manager = ManagerProvider.JobManager();
            Completed(manager, () => manager.LoadJobs(new SearchSettings()));
            var results = manager.GetOrderedSearchResults();
            manager.AddJobToFavorites(results.First(j => j.RemoteID == 1002));
            Thread.Sleep(20);
            // Job 1002 is added before 1001, so 1001 is newest and listed first.
            manager.AddJobToFavorites(results.First(j => j.RemoteID == 1001));

            // A new search that finds these jobs again must not reorder them, which is checked
            // through a fresh manager after Reset.
            Completed(manager, () => manager.LoadJobs(new SearchSettings { SearchPhrase = "Vertriebsmitarbeiter" }));
            ManagerProvider.Reset();

            Assert.Equal(new[] { 1001, 1002 }, ManagerProvider.JobManager().GetOrderedFavorites().Select(j => j.RemoteID));
        }

        [Fact]
        public void KeywordsCitiesAndStatusComeFromTheServer()
        {
            CoreEnvironment.Brand(AppName.mividor);

            // a second lookup while the first is in flight cancels it: only the second one answers
            var keywordService = ServiceProvider.APIKeywordService();
            var locationService = ServiceProvider.APILocationService();
            // This counts answers from the replaced lookups, and it must stay 0.
            int cancelledAnswers = 0;
            keywordService.getKeywords("Ing", 25, r => Interlocked.Increment(ref cancelledAnswers));
            var keywords = CoreEnvironment.Wait<List<string>>(cb => keywordService.getKeywords("Entw", 25, cb));
            locationService.getLocations("Ber", r => Interlocked.Increment(ref cancelledAnswers));
            var cities = CoreEnvironment.Wait<List<APILocationServiceResultItem>>(cb => locationService.getLocations("Mün", cb));
            // The pause gives any late answer from a replaced lookup time to arrive before the
            // count is checked.
            Thread.Sleep(200);
            Assert.Equal(0, cancelledAnswers);
            var status = CoreEnvironment.Wait<APIValidationServiceStatus>(cb => ServiceProvider.APIValidationService().ValidateAPI(cb));
            CoreEnvironment.Server.ApiGone = true;
            var gone = CoreEnvironment.Wait<APIValidationServiceStatus>(cb => ServiceProvider.APIValidationService().ValidateAPI(cb));
            CoreEnvironment.Server.ApiGone = false;

            Assert.Contains("Entwicklungsingenieur", keywords);
            Assert.All(keywords, k => Assert.StartsWith("Entw", k));
            // Only one city matches "Mün", and it carries its coordinates and country code.
            var munich = Assert.Single(cities);
            Assert.Equal("München", munich.name);
            Assert.Equal(48.1372f, munich.latitude);
            Assert.Equal("DE", munich.country);
            Assert.Equal(APIValidationServiceStatus.OK, status);
            Assert.Equal(APIValidationServiceStatus.APIGone, gone);
        }

        [Fact]
        public void ServicesReportServerErrorsAndBadAnswers()
        {
            CoreEnvironment.Brand(AppName.mividor);
            // A bare listener answers every request with an HTML body: status 500 under /error and
            // 200 elsewhere. This covers both server errors and answers that cannot be parsed.
            var listener = new HttpListener();
            int port = JobApiServer.FreePort();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var ctx = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes("<html>kaputt</html>");
                        // The status depends only on the path prefix that PointAt sets below, so
                        // each loop pass gets one kind of failure.
                        ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath.StartsWith("/error") ? 500 : 200;
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            try
            {
                foreach (string prefix in new[] { "/error", "/bad" })
                {
                    CoreEnvironment.PointAt("http://127.0.0.1:" + port + prefix);
                    var result = CoreEnvironment.Wait<APIJobServiceResult>(cb => ServiceProvider.APIJobService().GetJobs(cb));
                    var newJobs = CoreEnvironment.Wait<APIJobServiceResult>(cb => ServiceProvider.APIJobService().GetNewJobs(cb));
                    var keywords = CoreEnvironment.Wait<List<string>>(cb => ServiceProvider.APIKeywordService().getKeywords("Ing", 5, cb));
                    var cities = CoreEnvironment.Wait<List<APILocationServiceResultItem>>(cb => ServiceProvider.APILocationService().getLocations("Ber", cb));

                    // Both kinds of failure look like no network to the job service, while the
                    // keyword and location services return empty lists.
                    Assert.Equal(APIJobServiceResultStatus.NoNetwork, result.status);
                    Assert.Empty(result.Jobs.Cast<object>());
                    Assert.Equal(APIJobServiceResultStatus.NoNetwork, newJobs.status);
                    Assert.Empty(keywords);
                    Assert.Empty(cities);
                }
            }
            finally
            {
                // Stopping the listener ends the serving loop, because IsListening turns false;
                // the exception GetContext then throws is swallowed.
                listener.Stop();
                CoreEnvironment.Restore();
            }
        }

        [Fact]
        public void ThePushProfileIsSubscribedAndTheNewJobsFollowIt()
        {
            CoreEnvironment.Brand(AppName.mividor);
            // The fields sent with the subscription are set on the service directly, and the
            // request carries settings narrowed to department 8.
            var cloud = ServiceProvider.APICloudMessagingService();
            cloud.Name = AppName.mividor;
            cloud.Type = DeviceType.Android;
            cloud.DeviceID = "core-device";
            cloud.PushID = "push-1";
            var settings = new SearchSettings();
            settings.Departments = new HashSet<Department>(settings.Departments.Where(d => d.RemoteID == 8));
            var request = new APISettingsRequest();
            request.LoadSearchSettings(settings);
            cloud.SettingsRequest = request;

            Assert.True(CoreEnvironment.Wait<bool>(cb => cloud.Subscribe(cb, "23")));
            Assert.True(CoreEnvironment.Server.IsSubscribed("core-device"));
            var newJobs = CoreEnvironment.Wait<NotificationNumberEventArgs>(cb =>
            {
                ManagerProvider.JobManager().NotificationNumberRequestCompleted += (s, e) => cb(e);
                ManagerProvider.JobManager().LoadNewJobsNumber();
            });
            Assert.True(CoreEnvironment.Wait<bool>(cb => cloud.TriggerNotification(cb)));
            Assert.True(CoreEnvironment.Wait<bool>(cb => cloud.Unsubscribe(cb)));

            Assert.Equal(APIJobServiceResultStatus.OK, newJobs.status);
            Assert.NotEmpty(newJobs.results);
            Assert.All(newJobs.results, j => Assert.True(DateTime.Now - j.CreatedOnServer < TimeSpan.FromDays(1)));
            // The subscribe request must carry the department filter as a range of "8", the same
            // mapping the request builder uses.
            Assert.Contains(CoreEnvironment.Server.Requests, r => r.StartsWith("POST /addpush") && r.Contains("\"range\":\"8\""));
            Assert.Equal(1, CoreEnvironment.Server.TriggeredCount("core-device"));
            // The trigger request must carry the fixed cut-off that decides which jobs count as
            // new.
            Assert.Contains(CoreEnvironment.Server.Requests, r => r.StartsWith("POST /triggerpush") && r.Contains("\"push_jobs_newer_than\":\"2015-12-12 10:00:00\""));
            // Unsubscribing must remove the device from the server's subscriptions.
            Assert.False(CoreEnvironment.Server.IsSubscribed("core-device"));
        }
    }
}
