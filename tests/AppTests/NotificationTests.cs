using System.Linq;
using Xunit;

namespace AppTests
{
    // J8 notifications on/off in the search mask, J13 push notifications
    public class NotificationTests
    {
        /// <summary>
        /// Key under which the app posts its job push notification; the tests look it up in
        /// host.Notifications by this key.
        /// </summary>
        const int PushNotification = 55667788;

        static string Last(Phone phone, string prefix)
        {
            // The server appends to Requests from its own thread, so reads take the same lock;
            // Last throws when nothing matches, so callers first wait until the request must have
            // arrived.
            lock (phone.Server.Requests)
                return phone.Server.Requests.Last(r => r.StartsWith(prefix));
        }

        [Fact]
        public void TheToggleUnsubscribesThenSubscribesTheCurrentSettingsAndNewJobsOpenTheirList()
        {
            using var phone = new Phone();
            var host = phone.Start();
            // The device id saved in the "prefs" preferences is the key the server's subscription
            // check uses.
            var device = host.Prefs("prefs").GetString("id_key", "");
            // the first start's count may be asked before its subscription arrives; the next start has both
            phone.Until(() => phone.Server.IsSubscribed(device));
            // Restarting gives a start whose count request comes after the subscription, so "12
            // neue Jobs" can be awaited reliably.
            host.Kill();
            host = phone.Start();
            phone.Until(() => phone.Text("newJobsTextView") == "12 neue Jobs");

            // The first tap switches notifications off: the checkbox is cleared, the new-jobs
            // layout is hidden, and a pushstatus request with status "0" unsubscribes the device.
            host.Tap("activateNotifications_button");
            Assert.False(phone.Checked("notificationActivatedCheckBox"));
            Assert.False(phone.Shown("newJobsFoundLayout"));
            phone.Until(() => !phone.Server.IsSubscribed(device));
            Assert.Contains("\"status\":\"0\"", Last(phone, "POST /pushstatus"));

            // Switching back on subscribes with the current mask settings, so the new phrase must
            // appear in the addpush body and in the saved notification settings.
            host.TypeText("searchPhraseTextView", "Ingenieur");
            host.PressDone("searchPhraseTextView");
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "11 Jobs ansehen");
            host.Tap("activateNotifications_button");
            Assert.True(phone.Checked("notificationActivatedCheckBox"));
            phone.Until(() => phone.Server.IsSubscribed(device));
            Assert.Contains("\"q\":\"Ingenieur\"", Last(phone, "POST /addpush"));
            Assert.Equal("Ingenieur", (string)phone.SavedSettings("notification_search_settings")["SearchPhrase"]);
            Assert.True(host.Prefs("prefs").GetBoolean("notifications", false));

            host.Tap("newJobsFoundLayout");
            phone.Until(() => phone.Top == "JobsActivity" && phone.Text("idJobsDetailNavTitle") == "Job 1 von 5");
            // After coming back the new-jobs text shows the same 5 jobs the list had, and a second
            // tap is counted in analytics with that number.
            host.Back();
            phone.Until(() => phone.Top == "MainActivity" && phone.Text("newJobsTextView") == "5 neue Jobs");
            host.Tap("newJobsFoundLayout");
            Assert.Contains("event Benachrichtigungen/Neue Jobs geöffnet/5", host.AnalyticsHits);
        }

        [Fact]
        public void APushShowsItsJobTitlesAndTappingItOpensTheNewJobs()
        {
            using var phone = new Phone();
            var host = phone.Start();
            var gcm = host.Prefs("gcm_prefs");
            // The push registration is stored with the stub's id prefix and app version 1 at
            // startup.
            Assert.StartsWith("stub-registration-", gcm.GetString("key_registration_id", ""));
            Assert.Equal(1, gcm.GetInt("key_app_version", 0));

            // The first argument is the job count for the title; each further string becomes one
            // line, so "B, C" stays a single line and its comma does not split it.
            host.DeliverPush(2, "A", "B, C");
            phone.Until(() => host.Notifications.ContainsKey(PushNotification));
            var notification = host.Notifications[PushNotification];
            Assert.Equal("2 neue Jobs", notification.ContentTitle);
            Assert.Equal(new[] { "A", "B, C" }, notification.Lines.Select(l => l.Trim()));
            Assert.Equal("Abbrechen", notification.Actions.Single().Title);

            host.TapNotification(PushNotification);
            phone.Until(() => phone.Top == "JobsActivity" && phone.Text("idJobsDetailNavTitle") == "Job 1 von 12");
            // Opening the notification also removes it, and the analytics event carries the pushed
            // count of 2.
            Assert.False(host.Notifications.ContainsKey(PushNotification));
            Assert.Contains("event Benachrichtigung/Benachrichtigung geöffnet/2", host.AnalyticsHits);
        }

        [Fact]
        public void TheCancelActionTurnsNotificationsOffAndLaterPushesAreIgnored()
        {
            using var phone = new Phone();
            var host = phone.Start();
            var device = host.Prefs("prefs").GetString("id_key", "");
            host.DeliverPush(1, "A");
            phone.Until(() => host.Notifications.ContainsKey(PushNotification));
            // A count of 1 uses the singular title.
            Assert.Equal("1 neuer Job", host.Notifications[PushNotification].ContentTitle);

            // Action 0 is the notification's only action, "Abbrechen".
            host.TapNotificationAction(PushNotification, 0);
            Assert.Empty(host.Notifications);
            // The default is true here, so the assert only passes when the app has actually
            // written false.
            Assert.False(host.Prefs("prefs").GetBoolean("notifications", true));
            phone.Until(() => !phone.Server.IsSubscribed(device));

            host.DeliverPush(2, "C", "D");
            // Checked right after delivery without waiting: once notifications are off, a push
            // adds nothing.
            Assert.Empty(host.Notifications);
        }
    }
}
