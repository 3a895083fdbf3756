/*
 * Launch screen: it increments an open counter, registers for push messages when the settings
 * allow it, then waits for the API validation status on the UI thread. An APIGone status shows a
 * blocking update dialog; any other status opens the next screen and finishes this one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using CysaDex.Core.Services;
using job.Droid.GCM;

namespace job.Droid.UI
{
	[Activity(Label = "@string/app_title", MainLauncher = true, Name = "job.Droid.UI.SplashScreenActivity")]
	public class SplashScreenActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.SplashScreenLayout);

			var prefs = GetSharedPreferences("cysadex", FileCreationMode.Private);
			var editor = prefs.Edit();
			// A missing counter reads as 0, so the first launch stores 1.
			editor.PutInt("app_opened_counter", prefs.GetInt("app_opened_counter", 0) + 1);
			editor.Commit();

			// The helper gives the job API service the brand, device id and platform every request carries, also with notifications off
			var gcmHelper = GCMHelper.GetInstance(ApplicationContext);
			if (Settings.Instance(ApplicationContext).RemoteNotificationsEnabled())
			{
				gcmHelper.RegisterForGCM(this);
			}

			ServiceProvider.APIValidationService().ValidateAPI(status => RunOnUiThread(() =>
			{
				if (status == APIValidationServiceStatus.APIGone)
				{
					ShowForceUpdateDialog();
				}
				else
				{
					OpenStartScreen();
				}
			}));
		}

		void ShowForceUpdateDialog()
		{
			// The dialog cannot be cancelled and its one button only opens the store link, so this
			// path never calls OpenStartScreen.
			new AlertDialog.Builder(this)
				.SetTitle(Resource.String.force_update_dialog_title)
				.SetMessage(Resource.String.force_update_dialog_content)
				.SetCancelable(false)
				.SetPositiveButton(Resource.String.force_update_dialog_download, (object sender, DialogClickEventArgs args) =>
				{
					StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(Resources.GetString(Resource.String.force_update_store))));
				})
				.Create()
				.Show();
		}

		void OpenStartScreen()
		{
			Intent intent;
			// A launch from a notification goes to the jobs list and passes its count on under the
			// same key.
			if (Intent.GetBooleanExtra("notification", false))
			{
				intent = new Intent(this, typeof(JobsActivity));
				intent.PutExtra("notification", true);
				intent.PutExtra("notitification_amount", Intent.GetIntExtra("notitification_amount", 0));
			}
			else
			{
				// With no saved value, the SearchMask default leads to MainActivity, as does any
				// value other than Jobs or Favorites.
				int lastScreen = GetSharedPreferences(Prefs.Global, FileCreationMode.Private).GetInt(Prefs.KeyLastScreen, (int)KeyLastScreenValue.SearchMask);
				if (lastScreen == (int)KeyLastScreenValue.Jobs)
				{
					intent = new Intent(this, typeof(JobsActivity));
				}
				else if (lastScreen == (int)KeyLastScreenValue.Favorites)
				{
					intent = new Intent(this, typeof(FavoritesActivity));
				}
				else
				{
					intent = new Intent(this, typeof(MainActivity));
				}
			}
			StartActivity(intent);
			// Finishing here keeps Back on the next screen from returning to the splash screen.
			Finish();
		}
	}
}
