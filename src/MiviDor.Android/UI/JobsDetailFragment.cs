/*
 * Shows one job as a detail page, or a blank placeholder page with a status hint, depending on the
 * values given to NewInstance. OnCreate reads the page index, type and message from the argument
 * bundle and resolves Job: for Jobs pages the index covers the application's new jobs first and
 * then the ordered search results, and for Favorites pages it indexes the ordered favorites.
 * OnCreateView inflates either the placeholder or the detail layout and fills title, place, office
 * and description, then OnViewCreated wires the maps, mail, call, apply, add-contact and PDF
 * items. Becoming visible tracks an analytics view and marks the page read once, and favorite
 * changes reported by JobManager refresh the heart icon from OnCreate until OnDestroy.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;
using System.IO;
using System.Timers;
using Java.Lang;
using CysaDex.Core.Database;
using CysaDex.Core.BusinessLogic;
using Android.Content;
using job.Droid.Util;
using System.Threading;
using System.Json;

namespace job.Droid.UI
{
	public class JobsDetailFragment : Android.App.Fragment
	{
		/// <summary>
		/// Decides which layout OnCreateView inflates: Blank gets the placeholder layout, the other
		/// two the detail layout; the int values travel through the argument bundle and are cast
		/// back in OnCreate, so they must stay stable.
		/// </summary>
		public enum FragmentType{
			Jobs = 1,
			Favorites = 2,
			Blank = 3
		}

		/// <summary>
		/// Only read for Blank pages: NoFavorites and FindMore each reveal one hint text, NoMessage
		/// hides both.
		/// </summary>
		public enum StatusMessage{
			NoMessage = 1,
			FindMore = 2,
			NoFavorites = 3
		}			

		FragmentType Type;
		StatusMessage message;
		/// <summary>
		/// Zero-based page position; for Jobs pages it runs over new jobs first, then search
		/// results.
		/// </summary>
		int number;

		/// <summary>
		/// Its UpdatedFavorites event is subscribed in OnCreate and must be unsubscribed in
		/// OnDestroy.
		/// </summary>
		private CysaDex.Core.BusinessLogic.JobManager JobManager = ManagerProvider.JobManager();

		/// <summary>
		/// Stays null for Blank pages and whenever the index no longer resolves; most methods below
		/// return early on null.
		/// </summary>
		public Job Job;
		bool isTablet = false;

		ImageView shareButton;


		/// <summary>
		/// Values go into Arguments rather than fields because Android keeps Arguments when it
		/// recreates the fragment, and OnCreate reads them back from there.
		/// </summary>
		public static JobsDetailFragment NewInstance (int num, FragmentType type, StatusMessage message)
		{
			var fragment = new JobsDetailFragment{ };
			Bundle args = new Bundle();
			args.PutInt("num", num);
			args.PutInt ("type", (int)type);
			args.PutInt ("message", (int)message);
			fragment.Arguments = args;
			return fragment;
		}			



		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			isTablet = this.Resources.GetBoolean (Resource.Boolean.isTablet);

			// Without arguments the page falls back to Blank with no message, so the default index
			// of 1 is never used.
			number = Arguments != null ? Arguments.GetInt("num") : 1;
			Type = (FragmentType) (Arguments != null ? Arguments.GetInt("type") : (int)FragmentType.Blank);
			message = (StatusMessage) (Arguments != null ? Arguments.GetInt("message") : (int)StatusMessage.NoMessage);
			if (Type == FragmentType.Jobs) {
				int numSearchJobs = JobManager.GetOrderedSearchResults ().Count;
				List<Job> jobs = ((BaseApplication)Activity.ApplicationContext).GetNewJobs();
				int numNewJobs = jobs.Count;
				// number -> number of pages. this is between 1 and job counts (search + new).. but the job could have been deleted inbetween our decision to call it..
				// so first check if the number is still in boundries
				if (number >= (numSearchJobs + numNewJobs)) {
					number = (numSearchJobs + numNewJobs) - 1;
				}

				// Indices below numNewJobs pick a new job; the rest are shifted down, so with 2
				// new jobs index 3 reads search result 1.
				if (number >= 0 && number < numNewJobs) {
					Job = jobs [number];
				} else if (number >= 0) {
					Job = JobManager.GetOrderedSearchResults () [number - numNewJobs];
				} 

			} else if (Type == FragmentType.Favorites && JobManager.GetOrderedFavorites().Count >= number){
				// same with favorites: might have been deleted...
				try {
					Job = JobManager.GetOrderedFavorites () [number];
				} catch(System.Exception exception){}
			}
			// Blank pages never subscribe; OnDestroy unsubscribes anyway, which is a no-op for a
			// handler that was never added.
			if (Type == FragmentType.Jobs || Type == FragmentType.Favorites) {
				JobManager.UpdatedFavorites += HandleFavoriteUpdate;
			}
		}

		public override void OnResume () {
			base.OnResume ();

		}

		/// <summary>
		/// Keeps this page's heart icon and the activity's favorites badge in step whenever
		/// JobManager reports a favorites change.
		/// </summary>
		void HandleFavoriteUpdate(object o, EventArgs args){
			UpdateFavoriteButton ();
		}

		public override void OnStart() {
			base.OnStart();
		}

		public override void OnPause() {
			base.OnPause();
		}

		public override void OnStop() {
			base.OnStop();
		}

		public override void OnDestroy() {
			// Unsubscribing here stops later favorite changes from reaching a destroyed fragment
			// and drops the event's reference to it.
			JobManager.UpdatedFavorites -= HandleFavoriteUpdate;
			base.OnDestroy();
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater,
		                                                Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			View layout;
			if (Type == FragmentType.Blank) {
				layout = inflater.Inflate (Resource.Layout.blank_detail_fragment_layout, null);

				View noFavoritesTV = layout.FindViewById(Resource.Id.noFavoritesTV);
				View findMoreTV = layout.FindViewById(Resource.Id.findMoreTV);
				// At most one of the two hint texts is visible; NoMessage hides both.
				noFavoritesTV.Visibility = message == StatusMessage.NoFavorites ? ViewStates.Visible : ViewStates.Gone;
				findMoreTV.Visibility = message == StatusMessage.FindMore ? ViewStates.Visible : ViewStates.Gone;
				if (message == StatusMessage.FindMore) {
					TextView newSearchText = layout.FindViewById<TextView> (Resource.Id.newSearchText);
					newSearchText.SetTypeface (FontLoader.Instance(Activity).Medium, TypefaceStyle.Normal);
					newSearchText.Click += delegate {
						Activity.StartActivity (typeof(MainActivity));
					};
				}
			} else {
				layout = inflater.Inflate (Resource.Layout.detail_fragment_layout, null);
				SetupView(layout);
				var configuration = inflater.Context.Resources.Configuration;
				// An unresolved job still inflates and sets up the detail layout but hides it,
				// leaving an empty page.
				if (Job == null) {
					layout.Visibility = ViewStates.Gone;
				} 
			}

			// Any exception while wiring the share button is swallowed, so layouts without it are
			// still returned.
			try{
				shareButton = layout.FindViewById<ImageView>(Resource.Id.ShareImage);
				UIHelper.ExpandClickableArea (shareButton, 15);
				// The handler reads Job at tap time, so it always shares the job this page
				// currently holds.
				shareButton.Click += (sender, e) => {
					SharingHelper sharingHelper = new SharingHelper(Activity);
					sharingHelper.ShareJob(Job);
					TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_JobShared_FromDetail, Job.JobNumber);
				};
			}catch(System.Exception e){
			}
			return layout;
		}



		/// <summary>
		/// Confirmation step used for one app configuration before DownloadPDF; only an OK button
		/// is added, which starts the download.
		/// </summary>
		public void ShowPDFDownloadDialog ()
		{
			Android.App.AlertDialog alert = new Android.App.AlertDialog.Builder (Activity).Create ();
			alert.SetTitle (Activity.Resources.GetString (Resource.String.Job_PDF));
			alert.SetMessage (Activity.Resources.GetString (Resource.String.pdf_download_msg));
			alert.SetButton ("OK",  (object s, DialogClickEventArgs ev) => {
				DownloadPDF();
			});
			alert.Show ();
		}

		public void DownloadPDF(){
			try{
				// The PDF address is a string resource formatted with the job's RemoteID and
				// handed to whatever app handles ActionView; if none does, a toast is shown
				// instead. The tracking call after the catch runs in both cases.
				Android.Net.Uri webpage = Android.Net.Uri.Parse(Activity.Resources.GetString(Resource.String.pdf_url, Job.RemoteID));
				Intent downloadIntent = new Intent (Intent.ActionView, webpage);
				Activity.StartActivity(downloadIntent);
			}catch(Android.Content.ActivityNotFoundException e){
				Toast.MakeText (Activity, "PDF oder kompatibler PDF Reader wurde nicht gefunden.", ToastLength.Long).Show ();
			}
			TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_PDFMenu_Downloaded, Job.JobNumber);
		}

		public override void OnAttach (Android.App.Activity activity)
		{
			base.OnAttach (activity);
		}

		/// <summary>
		/// Returning before base.OnViewCreated on a null Job skips all button wiring, since the
		/// hidden layout needs none.
		/// </summary>
		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			if (Job == null) {
				return;
			}

			base.OnViewCreated (view, savedInstanceState);

			if (Type != FragmentType.Blank) {
				SetupSharingButtons ();
				// Already visited jobs are marked read at once, without the one-second delay used
				// when the page becomes visible.
				if (Job.WasVisited) {
					SetBackgroundRead (false);
				}
			}
		}

		public void DidBecomeVisible() {
			// defunct
		}

		/// <summary>
		/// Pager adapters set this hint when a page is shown or hidden; each switch to true tracks
		/// a view and starts marking the page read.
		/// </summary>
		public override bool UserVisibleHint {
			get {
				return base.UserVisibleHint;
			}
			set {
				if (value == true) {
					this.Track ();
				}
				base.UserVisibleHint = value;
			}
		}

		public void Track()
		{
			if (Job == null) {
				return;
			}

			// Favorites pages report under the favorite category, all other pages under job
			// detail.
			int category = (Type == FragmentType.Favorites ? Resource.String.Analytics_Category_Jobfavorite : Resource.String.Analytics_Category_Jobdetail);
			TrackingService.Instance().TrackEvent(category, Resource.String.Analytics_Action_ViewJobOnDetail, Job.JobNumber);
			SetBackgroundRead (true);
		}

		/// <summary>
		/// Makes SetBackgroundRead run at most once: the flag is set before any delay, so a second
		/// call during the wait also returns early.
		/// </summary>
		bool BackgroundIsInReadState = false;
		void SetBackgroundRead(bool delay){
			if (this.BackgroundIsInReadState) {
				return;
			}
			this.BackgroundIsInReadState = true;
			if(!delay){
				this.PerformSetBackgroundResource();
			}else{
				// A one-shot timer (AutoReset false) fires on a pool thread, so the update is
				// posted to the UI thread; if the fragment is detached by then, Activity is null
				// and nothing runs.
				System.Timers.Timer timer = new System.Timers.Timer (1000);
				timer.AutoReset = false;
				timer.Elapsed += delegate {
					var activity = this.Activity;
					if (activity != null) {
						activity.RunOnUiThread(() => this.PerformSetBackgroundResource());
					}
				};
				timer.Start ();
			}
		}

		void PerformSetBackgroundResource(){
			if (this.View == null) {
				return;
			}
		}

		TextView TitleView;
		TextView PlaceView;
		LinearLayout textLayout;
		TextView ContactTitleView;
		ImageButton FavoritesButton;

		/// <summary>
		/// Relies on Job already being resolved in OnCreate, because ConfigureView fills the texts
		/// from it and SetupButtons draws the heart from its favorite state.
		/// </summary>
		void SetupView(View view){
			FavoritesButton = view.FindViewById<ImageButton> (Resource.Id.FavoritesButton);

			TitleView = view.FindViewById<TextView> (Resource.Id.TitleView);
			PlaceView = view.FindViewById<TextView> (Resource.Id.PlaceView);

			textLayout = view.FindViewById<LinearLayout> (Resource.Id.TextLayout);
			ContactTitleView = view.FindViewById<TextView> (Resource.Id.ContactTitleView);

			if (isTablet) {
				ContactTitleView.SetTypeface (FontLoader.Instance (Activity).Regular, TypefaceStyle.Normal);
			}
			SetupButtons (view);
			ConfigureView ();
		}

		void ConfigureView(){
			if (Job == null) {
				return;
			}
			TitleView.SetText (Job.Title, TextView.BufferType.Normal);
			TitleView.SetTypeface (FontLoader.Instance (Activity).Regular, TypefaceStyle.Normal);
			PlaceView.SetText (Job.PlaceOfAction, TextView.BufferType.Normal);
			// Office label and office name are placed on two lines.
			ContactTitleView.SetText (Activity.Resources.GetString (Resource.String.Job_OfficeName) + " \n" + Job.OfficeName, TextView.BufferType.Normal);

			// The description text is parsed into separate views added to textLayout.
			JobDescriptionParser.ExtractBulletPoints (Job.DescriptionText, textLayout, Activity);
		}

		void SetupButtons(View view){
			// Toggling before the IsFavorited check means the analytics action reflects the new
			// state: a job that just became a favorite logs the added action.
			FavoritesButton.Click += (sender, e) => {
				JobManager.ToggleJobsFavorite (Job);
				UpdateFavoriteButton ();
				int action = 0;
				if(Job.IsFavorited){
					action = Resource.String.Analytics_Action_JobAddedFavorite_FromDetail;
				}else{
					action = Resource.String.Analytics_Action_JobRemovedFavorite_FromDetail;
				}
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobfavorite, action, Job.JobNumber);
			};
			UpdateFavoriteButton ();
		}

		/// <summary>
		/// The null checks let this run from the favorites event before the view exists or on pages
		/// without a job. The badge refresh only works when hosted by JobsActivity; otherwise the
		/// cast yields null and the exception is swallowed.
		/// </summary>
		void UpdateFavoriteButton(){
			if (Job != null && FavoritesButton != null) {
				FavoritesButton.SetImageResource (Job.IsFavorited ? Resource.Drawable.ico_heartfull_grey_44 : Resource.Drawable.ico_heartfull_blank_44);
			}
			try{
				(Activity as JobsActivity).GetViewController().UpdateFavoritesBadge();
			}catch(System.Exception e){};
		}

		void SetupSharingButtons ()
		{
			if (Job == null) {
				return;
			}
			// Reads the fragment's View, so this is only called from OnViewCreated, once the
			// detail layout exists.
			View view = View;
			Button showMapsButton = view.FindViewById<Button>(Resource.Id.ShowMapsButton);
			showMapsButton.Click += (sender, e) => {
				SharingHelper sharingHelper = new SharingHelper(Activity);
				sharingHelper.OpenMapsForJob(Job);
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_MapsMenu_Selected, Job.JobNumber);
			};

			ContactItemTwoLines mapsContactItem = view.FindViewById<ContactItemTwoLines>(Resource.Id.MapsContactItem);
			mapsContactItem.Click += (sender, e) => {
				SharingHelper sharingHelper = new SharingHelper(Activity);
				sharingHelper.OpenMapsForContactPersonForJob(Job);
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_MariasMenu_MapsForContact_Selected, Job.JobNumber);
			};
			mapsContactItem.SetType (ContactItemTwoLines.Type.MapContact);
			mapsContactItem.TitleView.SetText (Job.StreetName, TextView.BufferType.Normal);
			mapsContactItem.TitleSecondLineView.SetText (Job.City, TextView.BufferType.Normal);

			ContactItemSingleLine mailContactItem = view.FindViewById<ContactItemSingleLine>(Resource.Id.MailContactItem);
			mailContactItem.Click += (sender, e) => {
				SharingHelper sharingHelper = new SharingHelper(Activity);
				sharingHelper.MessageContactPersonForJob (Job, Settings.Instance (Activity.ApplicationContext).SavedSearchSettings());
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_MariasMenu_MessageContact_Selected, Job.JobNumber);
			};
			mailContactItem.SetType (ContactItemSingleLine.Type.MessageContact);
			mailContactItem.TitleView.SetText (Job.EMailAdress, TextView.BufferType.Normal);
			// The address text gets its own handler doing the same as the item, so a tap on either
			// opens the message.
			mailContactItem.TitleView.Click += (sender, e) => {
				SharingHelper sharingHelper = new SharingHelper(Activity);
				sharingHelper.MessageContactPersonForJob (Job, Settings.Instance (Activity.ApplicationContext).SavedSearchSettings());
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_MariasMenu_MessageContact_Selected, Job.JobNumber);
			};

			ContactItem callContactItem = view.FindViewById<ContactItem>(Resource.Id.CallContactItem);
			callContactItem.Click += (sender, e) => {
				SharingHelper sharingHelper = new SharingHelper(Activity);
				sharingHelper.CallContactPersonOfJob (Job);
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_MariasMenu_CallContact_Selected, Job.JobNumber);
			};
			callContactItem.SetType (ContactItem.Type.CallContact);
			callContactItem.TitleView.SetText (Job.PhoneNumber, TextView.BufferType.Normal);

			ContactItem applyOnlineItem = view.FindViewById<ContactItem>(Resource.Id.ApplyOnlineItem);
			applyOnlineItem.Click += (sender, e) => {
				SharingHelper sharingHelper = new SharingHelper(Activity);
				sharingHelper.ApplyOnlineForJob (Job);
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_MariasMenu_ApplyOnline_Selected, Job.JobNumber);
			};
			applyOnlineItem.SetType (ContactItem.Type.ApplyOnline);
			applyOnlineItem.TitleView.SetText (Resource.String.apply_online, TextView.BufferType.Normal);

			ContactItem addContactItem = view.FindViewById<ContactItem>(Resource.Id.AddContactItem);
			addContactItem.Click += (sender, e) => {
				SharingHelper sharingHelper = new SharingHelper(Activity);
				sharingHelper.AddContactOfJob (Job);
				TrackingService.Instance().TrackEvent(Resource.String.Analytics_Category_Jobdetail, Resource.String.Analytics_Action_PDFMenu_AddContact_Selected, Job.JobNumber);
			};
			addContactItem.SetType (ContactItem.Type.AddContact);
			addContactItem.TitleView.SetText (Job.ContactPersonName, TextView.BufferType.Normal);

			ContactItem PDFItem = view.FindViewById<ContactItem>(Resource.Id.PDFItem);
			PDFItem.Click += (sender, e) => {
				// Only the mividor app configuration asks for confirmation; others open the PDF
				// directly.
				if(AppConfiguration.Instance.app == AppName.mividor){
					ShowPDFDownloadDialog();
				}else{
					DownloadPDF ();
				}
			};
			PDFItem.SetType (ContactItem.Type.Download);
			PDFItem.TitleView.SetText (Resource.String.Job_PDF, TextView.BufferType.Normal);
		}
	}
}
