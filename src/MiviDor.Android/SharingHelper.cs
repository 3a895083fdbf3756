/*
 * Turns a job into Android intents launched from one activity: a share chooser, map searches for
 * the workplace and for the contact address, an e-mail draft, the phone dialer, the online
 * application page and a prefilled new-contact form. Contact e-mail and phone use the contact
 * person's fields and fall back to the job's general ones when those are null or empty. Every
 * launch goes through Start, so a missing app gives a toast instead of an exception.
 */
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Widget;
using CysaDex.Core.Database;

namespace job.Droid
{
	class SharingHelper
	{
		Activity activity;

		public SharingHelper(Activity activity)
		{
			this.activity = activity;
		}

		public void ShareJob(Job job)
		{
			string title = activity.Resources.GetString(Resource.String.sharing_share_job_title, job.Title);
			Intent intent = new Intent(Intent.ActionSend);
			intent.SetType("text/plain");
			intent.PutExtra(Intent.ExtraSubject, title);
			intent.PutExtra(Intent.ExtraText, activity.Resources.GetString(Resource.String.sharing_share_text, job.Title) + "\n" + activity.Resources.GetString(Resource.String.job_url, job.RemoteID));
			// The chooser shows an app list each time, with the title as its heading; the share
			// text is the message and the job link joined by a newline.
			Start(Intent.CreateChooser(intent, title), Resource.String.sharing_no_sharing);
		}

		public void OpenMapsForJob(Job job)
		{
			string geo = "geo:" + job.Latitude + "," + job.Longitude + "?q=" + job.PlaceOfAction;
			Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(geo)), Resource.String.sharing_no_maps);
		}

		public void OpenMapsForContactPersonForJob(Job job)
		{
			// The 0,0 point with a q query makes the maps app search for the address text instead
			// of showing fixed coordinates.
			string geo = "geo:0,0?q=" + job.StreetName + ", " + job.PostalCode + " " + job.City;
			Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(geo)), Resource.String.sharing_no_maps);
		}

		public void MessageContactPersonForJob(Job job, SearchSettings searchSettings)
		{
			// SENDTO with a mailto URI is handled only by e-mail apps; the draft gets a subject
			// built from the job title.
			Intent intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:" + ContactEMail(job)));
			intent.PutExtra(Intent.ExtraSubject, activity.Resources.GetString(Resource.String.contact_email_subject, job.Title));
			Start(intent, Resource.String.sharing_no_mail);
		}

		public void CallContactPersonOfJob(Job job)
		{
			Start(new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + ContactPhone(job))), Resource.String.sharing_no_phone);
		}

		public void ApplyOnlineForJob(Job job)
		{
			string url = activity.Resources.GetString(Resource.String.application_url, job.RemoteID);
			Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)), Resource.String.sharing_no_sharing);
		}

		public void AddContactOfJob(Job job)
		{
			Intent intent = new Intent(Intent.ActionInsert);
			// With ACTION_INSERT this type opens the contacts app's new-contact form, filled from
			// the extras; the user still has to save it.
			intent.SetType(ContactsContract.RawContacts.ContentType);
			intent.PutExtra(ContactsContract.Intents.Insert.Name, job.ContactPersonName);
			intent.PutExtra(ContactsContract.Intents.Insert.Email, ContactEMail(job));
			intent.PutExtra(ContactsContract.Intents.Insert.Phone, ContactPhone(job));
			intent.PutExtra(ContactsContract.Intents.Insert.Company, job.OrganisationName);
			Start(intent, Resource.String.sharing_no_contacts);
		}

		string ContactEMail(Job job)
		{
			// Example: an empty contact address gives the job's address, even when that one is
			// also empty or null.
			return string.IsNullOrEmpty(job.ContactPersonEMailAdress) ? job.EMailAdress : job.ContactPersonEMailAdress;
		}

		string ContactPhone(Job job)
		{
			return string.IsNullOrEmpty(job.ContactPersonPhoneNumber) ? job.PhoneNumber : job.ContactPersonPhoneNumber;
		}

		void Start(Intent intent, int noAppMessage)
		{
			try
			{
				activity.StartActivity(intent);
			}
			catch (ActivityNotFoundException)
			{
				// With no app for the intent, StartActivity throws ActivityNotFoundException, and
				// the user sees the given message as a long toast instead.
				Toast.MakeText(activity, noAppMessage, ToastLength.Long).Show();
			}
		}
	}
}
