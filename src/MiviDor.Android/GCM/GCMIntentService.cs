/*
 * Handles push messaging intents in a background IntentService, started by the broadcast receiver
 * through RunIntentInService, which first acquires a shared partial wake lock. A REGISTRATION
 * intent compares the new ID with the stored one, unsubscribes when it has changed, and saves the
 * new ID through GCMHelper. A RECEIVE intent reads a job count and a bracketed list of quoted job
 * entries, then posts a notification that opens the splash screen; from API level 16 it lists each
 * entry in inbox style. The wake lock is released in a finally block once the intent is handled.
 */
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;

using System;
using CysaDex.Core.Database;

namespace job.Droid.GCM
{
    [Service]
    public class GCMIntentService : IntentService
    {

        static readonly string TAG = "GCM";
        /// <summary>
        /// A fixed ID makes each new notification replace the previous one instead of stacking, and
        /// the cancel receiver is given the same ID.
        /// </summary>
        static readonly int notificationId = 55667788;
        private static PowerManager.WakeLock sWakeLock;
        private static object LOCK = new object();

        /// <summary>
        /// Acquires the wake lock before starting the service, so the device stays awake from the
        /// broadcast until OnHandleIntent releases it.
        /// </summary>
        public static void RunIntentInService(Android.Content.Context context, Intent intent)
        {
            // The lock keeps concurrent callers from creating two wake lock objects; every later
            // call reuses the first one.
            lock (LOCK)
            {
                if (sWakeLock == null)
                {
                    var pm = PowerManager.FromContext(context);
                    sWakeLock = pm.NewWakeLock(WakeLockFlags.Partial, "My WakeLock Tag");
                }
            }

            // Wake locks are reference-counted by default, so this Acquire pairs with the Release
            // in the finally block of OnHandleIntent.
            sWakeLock.Acquire();
            // Redirecting the received intent keeps its action and extras, so OnHandleIntent sees
            // the original push messaging action.
            intent.SetClass(context, typeof(GCMIntentService));
            context.StartService(intent);
        }

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                Context context = ApplicationContext;
                string action = intent.Action;

                // Any other action, such as RETRY, falls through both branches, and only the wake
                // lock is released.
                if (action.Equals("com.google.android.c2dm.intent.REGISTRATION"))
                {
                    string registrationId = intent.GetStringExtra("registration_id");
                    // Passing false ignores the app version, so any stored ID is compared with the
                    // incoming one.
                    string oldRegistrationId = GCMHelper.GetInstance(context).GetRegistrationId(false);

                    // Unsubscribes only when a non-empty stored ID differs from the incoming one,
                    // for example stored "A" and received "B"; a first registration with nothing
                    // stored skips this, and the unsubscribe is issued before the new ID is saved
                    // below.
                    if (oldRegistrationId != null && oldRegistrationId.Length > 0 && !oldRegistrationId.Equals(registrationId))
                    {
                        GCMHelper.GetInstance(context).Unsubscribe(null);
                    }

                    // A missing or empty ID is not saved, so the stored ID stays in place.
                    if (registrationId != null && registrationId.Length > 0)
                    {
                        GCMHelper.GetInstance(context).RegistrationId = registrationId;
                    }
                }
                else if (action.Equals("com.google.android.c2dm.intent.RECEIVE"))
                {
                    string jobs = intent.GetStringExtra("jobs");
                    int count = 0;

                    try
                    {
                        // A null count string converts to 0, while non-numeric text or a value
                        // above 32767 throws and is caught below, so no notification is shown.
                        count = System.Convert.ToInt16(intent.GetStringExtra("count"));
                        NotifyUser(count, jobs);
                    }
                    catch (System.Exception e)
                    {
                        System.Console.WriteLine("EXCEPTION in Notifications: " + e.Message);
                    }
                }
            }
            finally
            {
                // Release the power lock, so phone can go back to sleep.
                lock (LOCK)
                {
                    if (sWakeLock != null)
                    {  
                        sWakeLock.Release();
                    }
                }
            }
        }

        /// <summary>
        /// Example: the input ["A","B"] with jobCount 2 loses its brackets, splits into "A" and "B"
        /// with their quotes, and returns the entries "A " and "B ". The array has jobCount slots,
        /// so fewer entries leave null slots, and more entries than slots throw in the loop;
        /// exceptions reach the catch around NotifyUser.
        /// </summary>
        public string[] ParseJobContent(string unparsedJobContent, int jobCount)
        {
            string[] jobList = new string[jobCount];
            string parsedJob = "";

            // remove '[' and ']' from beginning and end of string
            if (unparsedJobContent.Length > 2)
            {
                // Strings of two characters or fewer, such as "[]", are left unchanged.
                unparsedJobContent = unparsedJobContent.Substring(1, unparsedJobContent.Length - 2);
            } 
            // Splits only at commas with a quote on both sides, so a comma inside an entry, as in
            // "a, b","c", stays in that entry.
            string[] jobs = System.Text.RegularExpressions.Regex.Split(unparsedJobContent, "(?<=\"),(?=\")");

            int iterator = 0;
            foreach (string job in jobs)
            {
                System.Console.WriteLine(job.Substring(1, job.Length - 1) + "\n");
                // Drops only the leading quote; the closing quote stays and becomes a trailing
                // space two steps later.
                parsedJob = job.Substring(1, job.Length - 1);
                // Escape backslashes are removed first, so an escaped quote inside an entry also
                // turns into a space.
                parsedJob = parsedJob.Replace("\\", "");
                parsedJob = parsedJob.Replace('"', ' ');

                jobList[iterator] = parsedJob;
                iterator++;
            }

            return jobList;
        }

        protected void NotifyUser(int newJobs, string jobs)
        {
            Intent intentDisplayJobs = new Intent(this, typeof(
                job.Droid.UI.SplashScreenActivity));
            intentDisplayJobs.PutExtra("notification", true);
            intentDisplayJobs.PutExtra("notitification_amount", newJobs);
            string content = String.Format("{0} neue Jobs", newJobs);
            // Exactly one job uses the singular text; every other count, including 0, uses the
            // plural format, so 3 gives "3 neue Jobs".
            if (newJobs == 1)
            {
                content = "1 neuer Job";
            }

            Intent intentCancelNoti = new Intent(this, 
                typeof(CancelNotificationReceiver));
            intentCancelNoti.PutExtra("notificationId", notificationId);
            // Request code 0 with UpdateCurrent reuses any existing pending broadcast and
            // refreshes its extras rather than creating another one.
            PendingIntent cancelNotificationIntent = PendingIntent.GetBroadcast(this, 0, intentCancelNoti, PendingIntentFlags.UpdateCurrent);

            Android.Support.V4.App.TaskStackBuilder stackBuilder = Android.Support.V4.App.TaskStackBuilder.Create(this);
            // Tapping the notification launches the splash screen with the notification extras
            // through this stack.
            stackBuilder.AddNextIntent(intentDisplayJobs);

            PendingIntent pIntent = stackBuilder.GetPendingIntent(0,(int) PendingIntentFlags.UpdateCurrent);
            NotificationCompat.Builder mBuilder;
            // Below API level 16 the notification is built without the inbox list, and the jobs
            // string is never parsed, so malformed job content cannot stop this notification.
            if ((int)Build.VERSION.SdkInt < 16)
            {
                mBuilder = new NotificationCompat.Builder(this)
                .SetAutoCancel(true)
                .SetContentIntent(pIntent)
                .SetContentTitle(content)
                .SetNumber(newJobs)
                .SetOnlyAlertOnce(true)
                .SetLights(Color.Red.ToArgb(), 100, 3000)
                .SetTicker(Resources.GetString(Resource.String.notification_neue_stellenanzeigen))
                .SetSmallIcon(Resource.Drawable.notification)
                .AddAction(Resource.Drawable.ic_zum_notification, Resources.GetString(Resource.String.cancel), cancelNotificationIntent)
                .SetContentText(Resources.GetString(Resource.String.notification_verschicke_stellenangebote));

                NotificationManager mNotificationManager =
                    (NotificationManager)GetSystemService(Context.NotificationService);
                mNotificationManager.Notify(notificationId, mBuilder.Build());
                return;
            }

            NotificationCompat.InboxStyle inboxStyle =
                    new NotificationCompat.InboxStyle();
            // The job count sizes the array, so it must be at least the number of entries in the
            // jobs string.
            string[] joblist = ParseJobContent(jobs, newJobs);

            inboxStyle.SetBigContentTitle(content);
            for (int i = 0; i < joblist.Length; i++)
            {
                inboxStyle.AddLine(joblist[i]);
            }

            mBuilder =
                    new NotificationCompat.Builder(this)
                        .SetAutoCancel(true)
                        .SetContentIntent(pIntent)
                        .SetContentTitle(content)
                        .SetOnlyAlertOnce(true)
                        .SetLights(Color.Red.ToArgb(), 100, 3000)
                        .SetTicker(Resources.GetString(Resource.String.notification_neue_stellenanzeigen))
                        .SetNumber(newJobs)
                        .SetSmallIcon(Resource.Drawable.notification)
                        .SetPriority((int) NotificationPriority.Default)
                        .AddAction(Resource.Drawable.ic_zum_notification, GetString(Resource.String.cancel), cancelNotificationIntent)
                        .SetContentText(Resources.GetString(Resource.String.notification_verschicke_stellenangebote))
                        .SetStyle(inboxStyle);

            NotificationManager notificationManager =
                    (NotificationManager)GetSystemService(Context.NotificationService);
            // Posting under the same fixed ID replaces any notification this service showed
            // earlier.
            notificationManager.Notify(notificationId, mBuilder.Build());
        }
    }
}
