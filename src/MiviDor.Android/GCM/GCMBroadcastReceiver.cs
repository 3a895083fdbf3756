/*
 * Receives push messaging broadcasts for incoming messages, registration results and retries. When
 * remote notifications are enabled in settings, it hands each intent to GCMIntentService, which
 * takes a wake lock first, so the work happens in a background service rather than in the
 * receiver.
 */
using Android.App;
using Android.Content;

namespace job.Droid.GCM
{
	/// <summary>
	/// The permission means only senders holding the SEND permission can deliver these broadcasts
	/// to the receiver.
	/// </summary>
	[BroadcastReceiver(Permission="com.google.android.c2dm.permission.SEND"),
        IntentFilter(new [] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new string[] { "@PACKAGE_NAME@" }),
        IntentFilter(new [] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new string[] { "@PACKAGE_NAME@" }),
		IntentFilter(new [] { "com.google.android.gcm.intent.RETRY" }, Categories = new string[] { "@PACKAGE_NAME@" })]
	public class GCMBroadcastReceiver : BroadcastReceiver
	{
        private const string TAG = "PushHandlerBroadcastReceiver";

        public override void OnReceive (Context context, Intent intent)
        {
            // With notifications disabled the method returns early, so no wake lock is taken, no
            // service starts and no result is set.
            if (!Settings.Instance (context.ApplicationContext).RemoteNotificationsEnabled ())
				return;

			intent.PutExtra("type", "running");
            // Take care of the WAKE_LOCKing 
            GCMIntentService.RunIntentInService (context, intent);
            SetResult (Result.Ok, null, null);
        }
    }
}
