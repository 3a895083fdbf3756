using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using JobApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CoreTests
{
    // The core keeps its database in MyDocuments/data.db: give the test run a home of its own,
    // and the job API stand-in on a free port of this machine, reached through JOBAPP_API_URL.
    static class CoreEnvironment
    {
        /// <summary>
        /// Shared by all tests; parallelization is off for the assembly because the server, HOME
        /// and JOBAPP_API_URL are process-wide.
        /// </summary>
        public static JobApiServer Server;
        static string serverUrl;

        /// <summary>
        /// Runs before any test of the assembly, so HOME is set before the core first locates its
        /// database.
        /// </summary>
        [ModuleInitializer]
        internal static void Setup()
        {
            // A fresh directory per run keeps data.db from an earlier run out of this one.
            string home = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            int port = JobApiServer.FreePort();
            Server = new JobApiServer();
            Server.Start(port);
            serverUrl = Url(port);
            Restore();
        }

        public static void Restore()
        {
            // Tests that point the core elsewhere call this to go back to the local server.
            PointAt(serverUrl);
        }

        public static void PointAt(string url)
        {
            Environment.SetEnvironmentVariable("JOBAPP_API_URL", url);
        }

        public static string Url(int port)
        {
            return "http://127.0.0.1:" + port + "/v3/de/jobapp";
        }

        // A fresh database for the brand, as the app has it after its start
        public static JobDatabase Brand(AppName app)
        {
            // The brand is set first, because the reset fills the database with that brand's data;
            // managers are reset last so they see the new data.
            AppConfiguration.Instance.Init(DeviceType.Android, app);
            JobDatabase.Database().Reset();
            ManagerProvider.Reset();
            return JobDatabase.Database();
        }

        public static T Wait<T>(Action<Action<T>> start, int ms = 10000)
        {
            T result = default(T);
            var done = new ManualResetEventSlim();
            start(r => { result = r; done.Set(); });
            // Fails rather than waiting for ever if the callback is never called.
            Assert.True(done.Wait(ms), "no answer in time");
            return result;
        }
    }
}
