using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Xunit;

namespace AppTests
{
    // J6 job count in the search mask's status bar, J12 about page, J16 tracking
    public class StatusTests
    {
        const string Status = "ProgressAndNumJobsText";

        static void Search(Phone phone, string phrase)
        {
            phone.Host.TypeText("searchPhraseTextView", phrase);
            phone.Host.PressDone("searchPhraseTextView");
        }

        // The status texts in the order shown until the final one, pumping in small steps to see the counter move
        static List<string> Watch(Phone phone, string final)
        {
            var seen = new List<string>();
            // The deadline covers the whole watch; on timeout the assert message lists every text
            // seen so far, which shows where the sequence stalled.
            var end = DateTime.Now.AddSeconds(8);
            while (seen.LastOrDefault() != final)
            {
                Assert.True(DateTime.Now < end, "timed out; seen: " + string.Join(" | ", seen));
                // A visible progress bar adds " (progress)" to the text, so loading with and
                // without the spinner are recorded as different states.
                var text = phone.Text(Status) + (phone.Shown("ProgressBar1") ? " (progress)" : "");
                // Only changes are recorded: samples "12", "12", "20" yield the entries "12" and
                // "20".
                if (seen.LastOrDefault() != text)
                    seen.Add(text);
                // A short pump between samples moves the counting animation only a little, so its
                // in-between numbers can be caught.
                phone.Host.Pump(5);
            }
            return seen;
        }

        [Fact]
        public void TheStatusBarShowsLoadingThenCountsUpToTheNewNumberOfJobs()
        {
            using var phone = new Phone();
            phone.Start();
            Search(phone, "Ingenieur");
            // The first search brings the count down to 11, which gives the next search a lower
            // number to count up from.
            Watch(phone, "11 Jobs ansehen");

            Search(phone, "");
            var seen = Watch(phone, "30 Jobs ansehen");

            // The first recorded state must be the loading text with the progress bar showing;
            // every later entry must parse as a count.
            Assert.Equal("Jobs werden geladen (progress)", seen[0]);
            var counts = seen.Skip(1).Select(t => int.Parse(t.Replace(" Jobs ansehen", ""))).ToList();
            // Comparing the counts with a sorted copy proves they never go down, and a value
            // strictly between 11 and 30 proves the bar counted up instead of jumping.
            Assert.Equal(counts.OrderBy(n => n), counts);
            Assert.Contains(counts, n => n > 11 && n < 30);
            Assert.False(phone.Shown("StatusIcon"));
        }

        [Fact]
        public void NoJobsAndNoConnectionHaveTheirOwnTextsAndTheCountReturnsWithTheServer()
        {
            using var phone = new Phone();
            phone.Start();
            Search(phone, "Zzzz");
            phone.Until(() => phone.Text(Status) == "Keine Jobs gefunden");
            Assert.False(phone.Shown("StatusIcon"));

            phone.Server.Stop();
            Search(phone, "Ingenieur");
            phone.Until(() => phone.Text(Status) == "Keine Verbindung");
            Assert.True(phone.Shown("StatusIcon"));
            Assert.False(phone.Shown("ProgressBar1"));

            // the app retries every 2 s
            phone.Server.Start(new Uri(Environment.GetEnvironmentVariable("JOBAPP_API_URL")).Port);
            // The count for the last phrase returns without a new search being typed, and the
            // error icon is hidden again.
            phone.Until(() => phone.Text(Status) == "11 Jobs ansehen");
            Assert.False(phone.Shown("StatusIcon"));
        }

        [Fact]
        public void PastTheMaximumTheCountIsCappedAndTheSecondTimeAPopupAsksToNarrowTheSearch()
        {
            using var phone = new Phone();
            // Lowering the maximum to 20 means the 30 unfiltered jobs exceed it, so the count
            // shows ">20"; the first overflow does not open the popup.
            AndroidHost.ResourceOverrides["integer/maxJobsCounter"] = "20";
            phone.Start();
            phone.Until(() => phone.Text(Status) == ">20 Jobs ansehen");
            Assert.False(phone.Shown("popup_portrait_joboverload"));

            // A second search over the limit opens the portrait popup and leaves the landscape one
            // hidden, while the count stays capped.
            Search(phone, "e");
            phone.Until(() => phone.Shown("popup_portrait_joboverload"));
            Assert.False(phone.Shown("popup_landscape_joboverload"));
            Assert.Equal("Sehr viele Jobs: grenzen Sie Ihre Suche ein", phone.Text("popup_portrait_joboverload"));
            Assert.Equal(">20 Jobs ansehen", phone.Text(Status));

            // A search that falls back under the limit hides the popup again.
            Search(phone, "Ingenieur");
            phone.Until(() => phone.Text(Status) == "11 Jobs ansehen");
            Assert.False(phone.Shown("popup_portrait_joboverload"));
        }

        [Fact]
        public void SwipingPastTheLastPageOfTheMaskShowsThePopup()
        {
            using var phone = new Phone();
            var host = phone.Start();
            // Three identical swipes: the first two stay within the mask's pages, and only the
            // third goes past the last page and opens the popup.
            host.Swipe("SearchMaskPager", 0);
            host.Swipe("SearchMaskPager", 0);
            Assert.False(phone.Shown("popup_portrait_joboverload"));
            host.Swipe("SearchMaskPager", 0);
            Assert.True(phone.Shown("popup_portrait_joboverload"));
        }

        [Fact]
        public void TheAboutPageShowsTheVersionAndInATestBuildTriggersATestPush()
        {
            using var phone = new Phone();
            // The test flag is overridden before Start so the about page includes its test-only
            // views.
            AndroidHost.ResourceOverrides["bool/isTest"] = "true";
            var host = phone.Start();
            // The device token is read from prefs first; the about page and the push trigger must
            // both use this same value.
            var device = host.Prefs("prefs").GetString("id_key", "");
            host.Tap("SearchMaskInfoButton");
            phone.Until(() => phone.Top == "AboutActivity");

            Assert.Equal("App-Version: 1.0", phone.Text("aboutVersionTextView"));
            Assert.Equal("Device Token: \n" + device, phone.Text("aboutDeviceIdentifierTextView"));
            Assert.Equal("Push ID: \n" + host.Prefs("gcm_prefs").GetString("key_registration_id", "-"), phone.Text("aboutPushIdentifierTextView"));
            host.Tap("testPushButton");
            phone.Until(() => phone.Server.TriggeredCount(device) == 1);
            Assert.Contains("screen Impressum", host.AnalyticsHits);
        }

        [Fact]
        public void TheTestPartsOfTheAboutPageNeedATestBuildAndTheTestPushNeedsNotifications()
        {
            using var phone = new Phone();
            var host = phone.Start();
            host.Tap("SearchMaskInfoButton");
            phone.Until(() => phone.Top == "AboutActivity");
            // Without the override, the test button and the device identifier stay hidden.
            Assert.False(phone.Shown("testPushButton"));
            Assert.False(phone.Shown("aboutDeviceIdentifierTextView"));

            // The host is killed and the override is set before the next Start, so the about page
            // is built again in a test build.
            host.Kill();
            AndroidHost.ResourceOverrides["bool/isTest"] = "true";
            host = phone.Start();
            // This tap switches notifications off, as the tracker test below records as
            // Umgeschaltet/false. The push button then only shows a toast and sends no trigger
            // request.
            host.Tap("activateNotifications_button");
            host.Tap("SearchMaskInfoButton");
            phone.Until(() => phone.Top == "AboutActivity");
            host.Tap("testPushButton");
            Assert.Equal("Notifications sind nicht aktiviert!", host.Toasts.Last());
            Assert.Equal(0, phone.Requests("POST /triggerpush"));
        }

        [Fact]
        public void ScreenViewsAndEventsReachTheTrackerWithTheirTexts()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.Until(() => phone.Text(Status) == "30 Jobs ansehen");
            host.Tap("activateNotifications_button");
            host.Tap("JobsButtonLayout");
            phone.Until(() => phone.Top == "JobsActivity" && host.FindView("job_title_textview") != null);
            // Picking list item 1 opens the detail pager. The swipe then shows job J-01002, and
            // the test waits for that job's view event before checking the earlier hits.
            host.PickItem("jobslist", 1);
            phone.Until(() => phone.Shown("jobslist_pager"));
            host.Swipe("jobslist_pager", 1);
            phone.Until(() => host.AnalyticsHits.Contains("event Jobdetail/Job angesehen/J-01002"));

            // Each hit reads "<kind> <texts>" with slash-separated event parts. The search event
            // carries the same string that SearchSettings.analyticsString gives for settings with
            // nothing set.
            foreach (var hit in new[]
            {
                "screen Suchmaske",
                "event Benachrichtigungen/Umgeschaltet/false",
                "event Suche/Jobs ansehen getippt/TargetGroups: false, SearchPhrase: false, Location: false, Departments: false",
                "screen Ergebnisliste",
            })
                Assert.Contains(hit, host.AnalyticsHits);
        }
    }
}
