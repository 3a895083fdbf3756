/*
 * Handles a broadcast by switching remote notifications off, which also unsubscribes through
 * GCMHelper. It then cancels the notification whose id the intent carries, defaulting to 0, and
 * ignores any error from the cancel.
 */
using System;
using Android.Content;
using Android.App;

namespace job.Droid
{
	[BroadcastReceiverAttribute]
	public class CancelNotificationReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			Settings.Instance(context.ApplicationContext).SetRemoteNotificationsEnabled(false);
			int notificationID = intent.GetIntExtra("notificationId", 0);
			var manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
			try
			{
				manager.Cancel(notificationID);
			}
			catch (Exception)
			{

			}
		}
	}
}
