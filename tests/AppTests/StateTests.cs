using System.IO;
using System.Json;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace AppTests
{
    // J14: keeping state over a restart of the app; saved settings of an older API version migrated
    public class StateTests
    {
        [Fact]
        public void SettingsFavouritesAndVisitedJobsAreKeptOverARestart()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.OpenResults();
            // Favourites are tapped from the bottom row up, so both stay on the list when the
            // second is set.
            host.Tap("jobs_favorite_imageButton[2]"); // jobs 1003 and 1002
            host.Tap("jobs_favorite_imageButton[1]");
            host.PickItem("jobslist", 1);              // job 1001 visited
            host.Back();
            host.Back();
            // Clearing the first department changes the search; its result is waited for before
            // the kill.
            host.Tap("departmentButton[0]");           // no Senior Professional: a new search (23 jobs) a second later
            host.Tap("notificationActivatedCheckBox");  // notifications off
            // Waiting for the 23 makes sure the changed settings were in effect before the process
            // dies.
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "23 Jobs ansehen");

            host.Kill();
            // Only requests after the restart are checked below.
            int before = phone.Server.Requests.Count;
            host = phone.Start();
            // Settings, notifications and the favourite count come back from storage, not from a
            // new choice.
            Assert.False(phone.Checked("departmentCheckbox[0]"));
            Assert.False(phone.Checked("notificationActivatedCheckBox"));
            Assert.Equal("2 Lieblingsjobs", phone.Text("favButton"));
            phone.OpenResults(23);
            // The visited mark is kept per job: row 0 reads as seen, row 1 as unread.
            Assert.Equal(new[] { false, true }, new[] { 0, 1 }.Select(row => phone.Unread(row)));
            // No push registration; each search still carries the brand, the device and the platform
            lock (phone.Server.Requests)
                Assert.All(phone.Server.Requests.Skip(before),
                    r => Assert.Matches("^GET /(status|search\\?q=&target=7,6,5&.*&c=mividor&.*&device=[0-9A-Z]{32}&devicetype=android&)", r));

            host.Tap("idJobsDetailFavoritesButton");
            phone.Until(() => phone.Top == "FavoritesActivity");
            // The order of favourites is not fixed, so the titles are only checked for presence.
            var titles = new[] { phone.Text("job_title_textview[0]"), phone.Text("job_title_textview[1]") };
            Assert.Contains(titles, t => t.StartsWith("Vertriebsmitarbeiter"));
            Assert.Contains(titles, t => t.StartsWith("Softwareentwickler Embedded Systems"));
        }

        [Fact]
        public void SettingsOfAnOlderApiVersionAreMigratedOnTheFirstStart()
        {
            using var phone = new Phone();
            // Saved by an older version: target group 4 (now 6, 7, 8), department 99 (now the seven of Technik) and Personal (9)
            var old = new JsonObject
            {
                ["SearchPhrase"] = "",
                ["SearchRadius"] = 100,
                ["TargetGroups"] = new JsonArray(new JsonValue[] { "{\"ID\": 2, \"Name\": \"Studenten\", \"RemoteID\": 4, \"Weight\": 2}" }),
                ["Departments"] = new JsonArray(new JsonValue[]
                {
                    "{\"Category\": 12, \"ID\": 1, \"Name\": \"Technik\", \"RemoteID\": 99, \"Weight\": 1}",
                    "{\"Category\": 9, \"ID\": 3, \"Name\": \"Personal\", \"RemoteID\": 9, \"Weight\": 3}",
                }),
            };
            // The settings file is written before the first start, so the app finds it as if it
            // had been saved by an earlier run.
            Directory.CreateDirectory(Path.Combine(phone.DataDir, "shared_prefs"));
            File.WriteAllText(Path.Combine(phone.DataDir, "shared_prefs", "prefs.json"), JsonSerializer.Serialize(new { search_settings = new[] { "s", old.ToString() } }));

            phone.Start();
            // The migrated settings are used straight away: their search gives 16 jobs.
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "16 Jobs ansehen");
            // Department 99 became the seven Technik departments, which fill the first three rows;
            // Personal is not among them.
            Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(n => phone.Checked($"departmentCheckbox[{n}]")));
            // The super checkboxes are the groups of the mask: the first and third are fully
            // ticked.
            Assert.Equal(new[] { true, false, true, false }, Enumerable.Range(0, 4).Select(n => phone.Checked($"searchDepartmentSuperCheckBox[{n}]")));
            var saved = phone.SavedSettings();
            // Target group 4 is saved again as 6, 7 and 8.
            Assert.Equal(new[] { 6, 7, 8 }, ((JsonArray)saved["TargetGroups"]).Select(t => (int)JsonValue.Parse((string)t)["RemoteID"]).OrderBy(id => id));
            // 99 becomes 12 to 30 in steps of 3 (seven IDs); 9 is kept, giving 8 in all.
            Assert.Equal(new[] { 9, 12, 15, 18, 21, 24, 27, 30 }, ((JsonArray)saved["Departments"]).Select(d => (int)JsonValue.Parse((string)d)["RemoteID"]).OrderBy(id => id));
        }
    }
}
