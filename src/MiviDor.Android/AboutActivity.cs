/*
 * Shows the about screen with the installed version name and a tap area that leaves the screen.
 * When the isTest boolean resource is true, it also shows the messaging service's device and push
 * identifiers and a button that fires an example notification. Leaving by back key or tap starts
 * MainActivity tagged with caller "about" and finishes this activity, rather than returning
 * through the back stack.
 */
using System;

using Android.App;
using CysaDex.Core.BusinessLogic;
using Android.Widget;
using Android.OS;
using Android.Views;
using CysaDex.Core.Services;

namespace job.Droid
{
	[Activity(Label = "AboutActivity")]
	public class AboutActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			OverridePendingTransition(Resource.Animation.DelayAnimation, Resource.Animation.SlideOutHorizontal);
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.AboutPage);

			// The version name comes from the package info; flag 0 asks for no extra package
			// details.
			string versionName = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
		
			var versionText = FindViewById<TextView>(Resource.Id.aboutVersionTextView);
			versionText.Text = "App-Version: " + versionName;

			RelativeLayout closeArea = FindViewById<RelativeLayout>(Resource.Id.closeLayout);
			closeArea.Click += (object sender, EventArgs e) => { 
				OnBackPressed();
			};

			// Outside test builds these three views keep whatever visibility the layout gives
			// them.
			if (Resources.GetBoolean(Resource.Boolean.isTest))
			{
				var deviceIdentifierText = FindViewById<TextView>(Resource.Id.aboutDeviceIdentifierTextView);
				deviceIdentifierText.Visibility = ViewStates.Visible;
				deviceIdentifierText.Text = "Device Token: \n" + ServiceProvider.APICloudMessagingService().DeviceID;
				var pushIdentifierText = FindViewById<TextView>(Resource.Id.aboutPushIdentifierTextView);
				pushIdentifierText.Visibility = ViewStates.Visible;
				pushIdentifierText.Text = "Push ID: \n" + ServiceProvider.APICloudMessagingService().PushID;
				var testPushButton = FindViewById<Button>(Resource.Id.testPushButton);
				testPushButton.Visibility = ViewStates.Visible;
				testPushButton.Click += (object sender, EventArgs e) => { 
					TriggerTestNotification();
				};
			}
		}

		/// <summary>
		/// Fires the example only when remote notifications are on; that setting reads as true
		/// until something switches it off. Otherwise it shows a long toast.
		/// </summary>
		void TriggerTestNotification()
		{
			if (Settings.Instance(this).RemoteNotificationsEnabled())
			{
				GCM.GCMHelper.GetInstance(this).TriggerExampleNotification();
			}
			else
			{
				Toast.MakeText(this, "Notifications sind nicht aktiviert!", ToastLength.Long).Show();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Runs on every resume, so coming back to this screen from another one is tracked
			// again.
			TrackingService.Instance().TrackView(Resource.String.AboutActivity);
		}

		/// <summary>
		/// Replaces the default back handling: opens MainActivity with the "about" caller extra and
		/// then finishes this activity.
		/// </summary>
		public override void OnBackPressed()
		{
			var intent = new Android.Content.Intent(this, typeof(job.Droid.UI.MainActivity));
			intent.PutExtra("caller", "about");
			StartActivity(intent);
			Finish();
		}
	}
}
