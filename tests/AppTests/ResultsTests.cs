using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Widget;
using Xunit;

namespace AppTests
{
    // J9: job results ("Jobs ansehen"), J10: job detail; the paging up to the total, the server error and retry, the visited state
    public class ResultsTests
    {
        // The view and all its parents are visible
        static bool OnScreen(Phone phone, string id)
        {
            // A view counts as on screen only if it and every ancestor are Visible; a missing view
            // gives false.
            var view = phone.Host.FindView(id);
            for (var v = view; v != null; v = v.Parent as Android.Views.View)
                if (v.Visibility != Android.Views.ViewStates.Visible)
                    return false;
            return view != null;
        }

        static string[] Searches(Phone phone, int from)
        {
            // Skip drops requests from before the step under test; the lock matches the server
            // thread that appends to the list.
            lock (phone.Server.Requests)
                return phone.Server.Requests.Skip(from).Where(r => r.StartsWith("GET /search")).ToArray();
        }

        [Fact]
        public void JobsButtonPublishesTheSentenceListsEveryPageAndOpensThePickedJob()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "30 Jobs ansehen");
            int before;
            lock (phone.Server.Requests)
                before = phone.Server.Requests.Count;
            phone.OpenResults();

            Assert.Equal("Job 1 von 30", phone.Text("idJobsDetailNavTitle"));
            // Rows 0 and 29 both being filled means all three pages of the 30 jobs were fetched.
            Assert.StartsWith("Entwicklungsingenieur Elektronik", phone.Text("job_title_textview[0]"));
            Assert.StartsWith("Entwicklungsingenieur Batteriesysteme", phone.Text("job_title_textview[29]"));
            Assert.True(phone.Shown("footer_search_tv"));

            // PickItem counts list rows, so row 3 opens job 3.
            host.PickItem("jobslist", 3); // row 0 is the header
            Assert.True(phone.Shown("jobslist_pager"));
            Assert.Equal("Job 3 von 30", phone.Text("idJobsDetailNavTitle"));
            Assert.StartsWith("Softwareentwickler Embedded Systems", phone.Text("TitleView"));
            // The first Back closes only the detail pager and shows the list again; the second
            // leaves the results.
            host.Back();
            Assert.False(phone.Shown("jobslist_pager"));
            Assert.True(phone.Shown("list_wrapper"));
            host.Back();
            phone.Until(() => phone.Top == "MainActivity");

            var sentence = "Jobs für 4 Zielgruppen in 4 Fachbereichen";
            Assert.Equal(sentence, phone.Text("notificationExplanationTextView"));
            Assert.Equal(sentence, (string)phone.SavedSettings()["FormattedSearchSentence"]);
            var searches = Searches(phone, before);
            // The user's own search is marked active_user_search=True and sent once; the list's
            // page loads are marked False and start at 1, 11 and 21, that is pages of ten covering
            // the 30 jobs.
            Assert.Single(searches, r => r.Contains("start=1&") && r.EndsWith("active_user_search=True"));
            Assert.Equal(new[] { "1", "11", "21" }, searches.Where(r => r.EndsWith("active_user_search=False"))
                .Select(r => Regex.Match(r, "start=([0-9]+)").Groups[1].Value));
        }

        [Fact]
        public void ASearchWithoutMatchesShowsNoJobs()
        {
            using var phone = new Phone();
            var host = phone.Start();
            host.TypeText("searchPhraseTextView", "Astronaut");
            host.PressDone("searchPhraseTextView");
            phone.Until(() => (string)phone.SavedSettings()["SearchPhrase"] == "Astronaut" && phone.Text("ProgressAndNumJobsText") == "Keine Jobs gefunden");

            // With nothing found, the list shows the no-jobs view and the title "Keine
            // Ergebnisse", while the list and the error view stay hidden.
            host.Tap("JobsButtonLayout");
            phone.Until(() => phone.Shown("joblist_no_jobs"));
            Assert.Equal("Keine Ergebnisse", phone.Text("idJobsDetailNavTitle"));
            Assert.False(phone.Shown("list_wrapper"));
            Assert.False(phone.Shown("joblist_online_detail"));
        }

        [Fact]
        public void WithoutServerTheErrorShowsAndTheRetryFillsTheListOnceTheServerIsBack()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "30 Jobs ansehen");
            int port = new Uri(Environment.GetEnvironmentVariable("JOBAPP_API_URL")).Port;
            // With the server stopped, the first load fails and the error view
            // joblist_online_detail appears instead of the list.
            phone.Server.Stop();
            host.Tap("JobsButtonLayout");
            phone.Until(() => phone.Shown("joblist_online_detail"));
            Assert.False(phone.Shown("list_wrapper"));

            // A socket that takes the job manager's next retry (2 s later) but does not answer: the list shows it loading
            var silent = new TcpListener(IPAddress.Loopback, port);
            silent.Start();
            try
            {
                // The 4000 ms timeout leaves room for the retry that comes 2 s after the failure.
                phone.Until(() => OnScreen(phone, "joblist_loading_list"), 4000);
                Assert.False(phone.Shown("joblist_online_detail"));
            }
            finally
            {
                // Stopping the listener in finally frees the port for Server.Start, even when the
                // assertion fails.
                silent.Stop();
            }
            phone.Server.Start(port);
            var list = (ListView)host.FindView("jobslist");
            // 32 children are the 30 jobs plus two more rows, one of them the header at row 0; the
            // loading view must also be gone.
            phone.Until(() => list.ChildCount == 32 && !phone.Shown("joblist_loading_list"));
            Assert.Equal("Job 1 von 30", phone.Text("idJobsDetailNavTitle"));
        }

        [Fact]
        public void TheDetailShowsTheJobAndHandsEachActionToThePhone()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.OpenResults();
            // Row 1 is the first job, since row 0 is the header.
            host.PickItem("jobslist", 1);

            var title = phone.Text("TitleView");
            Assert.StartsWith("Entwicklungsingenieur Elektronik", title);
            Assert.Equal("München", phone.Text("PlaceView"));
            Assert.Equal("Niederlassung: \nNiederlassung München", phone.Text("ContactTitleView"));
            // 9 children are 4 paragraphs plus 5 bullet rows; bullet rows are addressed by their
            // own index, 0 to 4.
            Assert.Equal(9, ((LinearLayout)host.FindView("TextLayout")).ChildCount); // 4 paragraphs, 5 bullet rows
            Assert.Equal("Konzeption und Entwicklung neuer Komponenten", phone.Text("textBulletPoint[0]"));
            Assert.Equal("Gute Englischkenntnisse", phone.Text("textBulletPoint[4]"));

            host.Tap("FavoritesButton");
            // One tap on the favorite button raises the favorites count to 1.
            Assert.Equal("1", phone.Text("idJobsDetailFavoritesNoOfJobs"));
            foreach (var id in new[] { "ShareImage", "ShowMapsButton", "MapsContactItem", "MailContactItem", "CallContactItem", "ApplyOnlineItem", "AddContactItem", "PDFItem" })
                host.Tap(id);
            // The PDF tap only opens a confirmation dialog; its intent is started by the positive
            // button, which is why it comes last in the list below.
            Assert.Equal("Stellenanzeige als PDF", host.Dialogs.Last().Title);
            host.PressDialogButton(DialogButtonType.Positive);

            // ExternalIntents keeps the order of the taps, so each entry is matched to its button:
            // share chooser, map by coordinates, map by address, mail, dial, apply online, new
            // contact, and PDF.
            Assert.Equal(new[]
            {
                $"android.intent.action.CHOOSER {{android.intent.extra.INTENT=android.intent.action.SEND type=text/plain {{android.intent.extra.SUBJECT=Job: {title}, android.intent.extra.TEXT=Diesen Job habe ich bei mividor gefunden: {title}\nhttps://www.mividor.de/jobs/1001}}, android.intent.extra.TITLE=Job: {title}}}",
                "android.intent.action.VIEW data=geo:48.1372,11.5756?q=München",
                "android.intent.action.VIEW data=geo:0,0?q=Hauptstraße 1, 80331 München",
                $"android.intent.action.SENDTO data=mailto:anna.schmidt@fahrzeugwerk.example {{android.intent.extra.SUBJECT=Ihre Stellenanzeige: {title}}}",
                "android.intent.action.DIAL data=tel:+49 803 1234-200",
                "android.intent.action.VIEW data=https://www.mividor.de/bewerben/1001",
                "android.intent.action.INSERT type=vnd.android.cursor.dir/raw_contact {name=Frau Anna Schmidt, email=anna.schmidt@fahrzeugwerk.example, phone=+49 803 1234-200, company=Fahrzeugwerk Nord GmbH}",
                "android.intent.action.VIEW data=https://www.mividor.de/jobs/1001.pdf",
            }, host.ExternalIntents.Select(i => i.ToString()));
        }

        [Fact]
        public void OpenedAndSwipedJobsShowAsVisitedInTheList()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.OpenResults();
            // Before anything is opened, the job checked here is still unread.
            Assert.True(phone.Unread(1));

            host.PickItem("jobslist", 2);
            // Swiping the pager to index 2 reaches the third job, as the title confirms.
            host.Swipe("jobslist_pager", 2);
            Assert.Equal("Job 3 von 30", phone.Text("idJobsDetailNavTitle"));
            host.Back();
            // Only the picked job and the one reached by swiping lose their unread mark; the jobs
            // on either side of them keep it.
            Assert.Equal(new[] { true, false, false, true }, Enumerable.Range(0, 4).Select(n => phone.Unread(n)));
        }
    }
}
