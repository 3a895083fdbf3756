using System;
using System.IO;
using System.Json;
using System.Linq;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using JobApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppTests
{
    // The app started on the Android stand-in in this process, on a data folder of its own, against the job API
    // stand-in on a free port of this machine (JOBAPP_API_URL); each test gets a new phone.
    public class Phone : IDisposable
    {
        /// <summary>
        /// Each phone gets its own server, so request counts start at zero in every test.
        /// </summary>
        public readonly JobApiServer Server = new JobApiServer();
        /// <summary>
        /// A fresh folder per phone, so the prefs one test saves never reach the next.
        /// </summary>
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "apptests-" + Guid.NewGuid().ToString("N"));
        public AndroidHost Host;

        public Phone()
        {
            int port = JobApiServer.FreePort();
            Server.Start(port);
            // This has to be set before Start, so the launched app talks to this phone's port.
            Environment.SetEnvironmentVariable("JOBAPP_API_URL", "http://127.0.0.1:" + port + "/v3/de/jobapp");
            // Overrides left by an earlier test would otherwise carry into this one.
            AndroidHost.ResourceOverrides.Clear();
        }

        // Starts the app at its launcher (a new process) and waits until its first screen has settled
        public AndroidHost Start()
        {
            Host = AndroidHost.Launch(AppContext.BaseDirectory, DataDir);
            Host.Pump(1500);
            return Host;
        }

        public string Top => Host.TopActivity?.GetType().Name;

        public string Text(string idName)
        {
            return ((TextView)Host.FindView(idName)).Text;
        }

        public bool Checked(string idName)
        {
            return ((CompoundButton)Host.FindView(idName)).Checked;
        }

        public bool Shown(string idName)
        {
            var view = Host.FindView(idName);
            // A view that is not found counts as not shown; Text and Checked instead throw on a
            // missing view.
            return view != null && view.Visibility == ViewStates.Visible;
        }

        // Pumps the main looper until the condition holds (or fails the test after ms)
        public void Until(Func<bool> condition, int ms = 8000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                // The condition is checked before any pumping, so one that already holds passes at
                // once; a timeout prints the screen.
                Assert.True(DateTime.Now < end, "timed out; screen:\n" + Host.Screen());
                Host.Pump(50);
            }
        }

        // Taps "Jobs ansehen" once the mask has counted the jobs, and waits until the list holds its header, the jobs
        // and its footer, and no page is loading
        public void OpenResults(int jobs = 30)
        {
            Until(() => Text("ProgressAndNumJobsText") == jobs + " Jobs ansehen");
            Host.Tap("JobsButtonLayout");
            var list = (ListView)Host.FindView("jobslist");
            // A list of n jobs has n + 2 children, the header and the footer: 32 for 30 jobs.
            Until(() => list.ChildCount == jobs + 2 && !Shown("joblist_loading_list"));
        }

        // An unread job's title is set in the medium font, a visited one's in the regular font (the stand-in keeps the typeface internal)
        public bool Unread(int row)
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var typeface = typeof(TextView).GetField("Typeface", flags).GetValue(Host.FindView($"job_title_textview[{row}]"));
            return ((string)typeface.GetType().GetField("Path", flags).GetValue(typeface)).EndsWith("Medium.ttf");
        }

        public int Requests(string prefix)
        {
            lock (Server.Requests)
                return Server.Requests.Count(r => r.StartsWith(prefix));
        }

        // The search settings the app saved (prefs "prefs", key search_settings)
        public JsonValue SavedSettings(string key = "search_settings")
        {
            // Parse needs a stored value, so call this only once the app has saved the key.
            return JsonValue.Parse(Host.Prefs("prefs").GetString(key, null));
        }

        public void Dispose()
        {
            // The app's timers (settings saved and jobs reloaded a second after a change) still reach this server
            System.Threading.Thread.Sleep(1100);
            // The app is killed before the server stops, so it makes no more requests against a
            // closed port.
            Host?.Kill();
            Server.Stop();
        }
    }
}
