using System.Linq;
using Android.Content;
using Xunit;

namespace AppTests
{
    // J11: favourites; their validation against /deleted
    public class FavoritesTests
    {
        [Fact]
        public void StarsFromListAndDetailAreListedNewestFirstAndOpenInThePager()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.OpenResults();
            // The star button is pressed in the list row itself; job 1003 below is starred from
            // its detail instead, so both ways are covered.
            host.Tap("jobs_favorite_imageButton[1]"); // job 1002, from the list
            host.PickItem("jobslist", 3);              // job 1003, from its detail
            host.Tap("FavoritesButton");
            Assert.Equal("2", phone.Text("idJobsDetailFavoritesNoOfJobs"));

            host.Tap("idJobsDetailFavoritesButton");
            // Waiting for exactly one /deleted request proves the screen validates once, with the
            // ids newest first: 1003 was starred after 1002.
            phone.Until(() => phone.Top == "FavoritesActivity" && phone.Requests("GET /deleted?c=mividor&ids=[1003,1002]") == 1);
            Assert.Equal("Lieblingsjob 1 von 2", phone.Text("titleView"));
            Assert.StartsWith("Softwareentwickler Embedded Systems", phone.Text("job_title_textview[0]"));
            Assert.StartsWith("Vertriebsmitarbeiter", phone.Text("job_title_textview[1]"));
            Assert.Empty(host.Dialogs);

            // Item 1 opens "2 von 2", so this list has no header row, unlike jobslist.
            host.PickItem("resultsListView", 1);
            Assert.True(phone.Shown("resultsPager"));
            Assert.Equal("Lieblingsjob 2 von 2", phone.Text("titleView"));
            Assert.StartsWith("Vertriebsmitarbeiter", phone.Text("TitleView"));
            // The first Back only closes the pager; the second leaves the favourites screen.
            host.Back();
            Assert.False(phone.Shown("resultsPager"));
            Assert.True(phone.Shown("resultsListContainer"));
            host.Back();
            phone.Until(() => phone.Top == "JobsActivity");
            // the closed favourites screen no longer listens to the app's job manager
            var core = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(host.TopActivity.GetType().Assembly).Assemblies.Single(a => a.GetName().Name == "CysaDex.Core");
            var manager = core.GetType("CysaDex.Core.BusinessLogic.ManagerProvider").GetMethod("JobManager").Invoke(null, null);
            // This is the backing field of the UpdatedFavorites event; its invocation list holds
            // every subscriber still registered.
            var handlers = (System.Delegate)manager.GetType().GetField("UpdatedFavorites", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);
            Assert.DoesNotContain(handlers.GetInvocationList(), h => h.Target.GetType().Name == "FavoritesViewController");
        }

        [Fact]
        public void AFavouriteTheServerNoLongerHoldsIsDroppedWithADialog()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.OpenResults();
            host.Tap("jobs_favorite_imageButton[1]"); // job 1002
            host.Tap("jobs_favorite_imageButton[2]"); // job 1003
            host.Tap("jobs_favorite_imageButton[3]"); // job 1004
            host.Back();
            phone.Until(() => phone.Top == "MainActivity" && phone.Text("favButton") == "3 Lieblingsjobs");
            // The job is removed only after it was starred, so the next validation has to drop it.
            phone.Server.RemoveJob(1002);

            host.Tap("favButton");
            // Three favourites minus the removed one give "1 von 2", with exactly one dialog.
            phone.Until(() => host.Dialogs.Count == 1 && phone.Text("titleView") == "Lieblingsjob 1 von 2");
            Assert.Equal("Lieblingsjobs aktualisiert", host.Dialogs[0].Title);
            Assert.Equal("Einige Lieblingsjobs sind nicht mehr verfügbar und wurden entfernt.", host.Dialogs[0].Message);
            Assert.StartsWith("Ingenieur Fahrzeugtechnik", phone.Text("job_title_textview[0]"));
            host.PressDialogButton(DialogButtonType.Positive);

            // the favourites screen opened again: only the new one answers the validation
            host.Back();
            phone.Server.RemoveJob(1004);
            host.Tap("favButton");
            phone.Until(() => host.Dialogs.Count > 0 && phone.Text("titleView") == "Lieblingsjob 1 von 1");
            // Extra pumping gives a late dialog from the closed screen time to show, so Single
            // proves only the new screen answered.
            host.Pump(200);
            Assert.Single(host.Dialogs);
            Assert.StartsWith("Softwareentwickler Embedded Systems", phone.Text("job_title_textview[0]"));
            host.PressDialogButton(DialogButtonType.Positive);

            // Job 1003 is the only favourite left, so unstarring it empties the list.
            host.Tap("jobs_favorite_imageButton[0]"); // the last one unstarred in the favourites list
            phone.Until(() => phone.Text("titleView") == "Noch keine Lieblingsjobs");
            Assert.True(phone.Shown("statusNoResult"));
            Assert.False(phone.Shown("resultsListContainer"));
        }
    }
}
