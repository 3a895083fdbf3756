using System.Linq;
using Android.Content;
using Xunit;

namespace AppTests
{
    // J1: the launcher starts the app
    public class StartTests
    {
        [Fact]
        public void TheLauncherOpensTheSearchMaskWithTheBrandsChoices()
        {
            using var phone = new Phone();
            var host = phone.Start();

            Assert.Equal("MainActivity", phone.Top);
            // Index 4 is the fifth department button, and its label must match this brand's
            // choices.
            Assert.Equal("Technik", phone.Text("departmentButtonLabel[4]"));
            Assert.Equal(1, host.Prefs("cysadex").GetInt("app_opened_counter", 0));
            Assert.Equal(1, phone.Requests("GET /status"));
            Assert.StartsWith("stub-registration-", host.Prefs("gcm_prefs").GetString("key_registration_id", ""));
            // The job count comes in asynchronously after start, so the test waits for it instead
            // of asserting it at once.
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "30 Jobs ansehen");
        }

        [Fact]
        public void ARestartOpensTheLastScreen()
        {
            using var phone = new Phone();
            var host = phone.Start();
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "30 Jobs ansehen");
            host.Tap("JobsButtonLayout");
            phone.Until(() => phone.Top == "JobsActivity");
            host.Kill();

            phone.Start();
            phone.Until(() => phone.Top == "JobsActivity" && phone.Text("idJobsDetailNavTitle") == "Job 1 von 30");
        }

        [Fact]
        public void WithTheApiGoneItOnlyAsksForAnUpdateFromTheStore()
        {
            using var phone = new Phone();
            phone.Server.ApiGone = true;
            var host = phone.Start();
            phone.Until(() => host.Dialogs.Count > 0);

            // After the update prompt no search has been sent, and pressing the positive button
            // leaves the splash screen on top.
            Assert.Equal("SplashScreenActivity", phone.Top);
            Assert.Equal("Update erforderlich", host.Dialogs.Single().Title);
            Assert.Equal(0, phone.Requests("GET /search"));
            host.PressDialogButton(DialogButtonType.Positive);
            var intent = host.ExternalIntents.Single();
            Assert.Equal(Intent.ActionView, intent.Action);
            Assert.Equal("market://details?id=com.cysadex.mividor", intent.Data.ToString());
            Assert.Equal("SplashScreenActivity", phone.Top);
        }
    }
}
