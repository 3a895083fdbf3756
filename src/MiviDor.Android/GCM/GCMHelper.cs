/*
 * Wraps the cloud messaging service for Android as a process-wide singleton. On first use it fills
 * in the app name, device ID, device type and stored registration ID, then forwards profile
 * updates, test notifications and unsubscribes to the service. The registration ID is persisted in
 * private shared preferences together with the app version it was saved under, so after a version
 * change the stored ID reads as empty. RegisterForGCM only starts registration; the ID arrives
 * later in GCMIntentService, which writes it back through RegistrationId.
 */
using Android.Content;
using Android.Util;

using System;
using CysaDex.Core.Services;
using CysaDex.Core.BusinessLogic;
using Android.App;
using Android.OS;

namespace job.Droid.GCM
{
    class GCMHelper
    {
        static readonly string TAG = "GCM";
        static readonly string GCMPrefs = "gcm_prefs";
        static readonly string KeyAppVersion = "key_app_version";
        static readonly string KeyGCMRegId = "key_registration_id";

        /// <summary>
        /// Created by the first GetInstance call and reused afterwards, so the context from later
        /// calls is ignored.
        /// </summary>
        static GCMHelper instance;
        APICloudMessagingService CloudService;
        Context appContext;

        public static GCMHelper GetInstance(Context appContext)
        {
            if (instance == null)
            {
                instance = new GCMHelper(appContext);
            }

            return instance;
        }

        private GCMHelper(Context appContext)
        {
            this.appContext = appContext;
            CloudService = ServiceProvider.APICloudMessagingService();
        
            // Requires the application object to derive from BaseApplication; otherwise the cast
            // throws InvalidCastException.
            CloudService.Name = ((BaseApplication)appContext.ApplicationContext).AppName;
			CloudService.DeviceID = Settings.Instance (appContext).UniqueId;

            Log.Info(TAG, "DeviceToken: " + CloudService.DeviceID);

            // If PushID is still null, the getter loads the ID saved for the current app version,
            // which is an empty string when none matches.
            CloudService.PushID = RegistrationId;

            Log.Info(TAG, "Push ID (Initial): " + CloudService.PushID);

            CloudService.Type = DeviceType.Android;
        }

        public void RegisterForGCM(Context context)
        {
            string projectId = context.Resources.GetString(Resource.String.gcm_sender_id);

            Intent registrationIntent = new Intent("com.google.android.c2dm.intent.REGISTER");

            // Restricting the intent to the Google Services Framework package sends the
            // registration request only to that service.
            registrationIntent.SetPackage("com.google.android.gsf");
            registrationIntent.PutExtra("sender", projectId);
            registrationIntent.PutExtra("app", PendingIntent.GetBroadcast(context, 0, new Intent(), 0));

            // No ID is returned here; it arrives later as a REGISTRATION broadcast handled in
            // GCMIntentService.
            context.StartService(registrationIntent);   
        }

        public string RegistrationId
        {
            get
            {
                // Only null triggers a load, so an empty string returned once is kept and later
                // reads return it without checking preferences again.
                if (CloudService.PushID == null)
                {
                    CloudService.PushID = GetRegistrationId(true);
                }

                return CloudService.PushID;
            }

            set
            {
                CloudService.PushID = value;

                ISharedPreferences prefs = GetGCMPreferences();
                // Unlike the constructor, this casts appContext itself, so the context given to
                // GetInstance must be the application object.
                int appVersion = ((BaseApplication)appContext).AppVersion;

                ISharedPreferencesEditor editor = prefs.Edit();

                editor.PutString(KeyGCMRegId, value);
                // Saving the version with the ID lets GetRegistrationId reject the ID after an app
                // update.
                editor.PutInt(KeyAppVersion, appVersion);
                editor.Commit();
            }
        }

        /// <summary>
        /// Example: an ID saved under version 12 with the app now at 13 yields an empty string when
        /// onlyForCurrentAppVersion is true, and the saved ID when it is false.
        /// </summary>
        public string GetRegistrationId(bool onlyForCurrentAppVersion)
        {
            ISharedPreferences gcmPreferences = GetGCMPreferences();
            string registrationId = gcmPreferences.GetString(KeyGCMRegId, "");

            if (registrationId == null || registrationId.Equals(""))
            {
                // No previous registrationId set in GCM Preferences
                return "";
            }

            if (onlyForCurrentAppVersion)
            {
                // Falls back to -1 when no version was stored, so such an ID only counts as
                // current if AppVersion is also -1.
                int enteredBuildNumber = gcmPreferences.GetInt(KeyAppVersion, -1);
                int actualAppBuildNumber = ((BaseApplication)appContext).AppVersion;

                if (enteredBuildNumber != actualAppBuildNumber)
                {
                    // Different App Version from GCM Preferences
                    return "";
                }
            }

            return registrationId;
        }

        ISharedPreferences GetGCMPreferences()
        {
            return appContext.GetSharedPreferences(GCMPrefs, FileCreationMode.Private);
        }

        /// <summary>
        /// Converts the search settings into a request, stores it on the service and subscribes,
        /// passing the Android API level as a string such as "23".
        /// </summary>
        public void UpdateRemoteProfile(CysaDex.Core.Database.SearchSettings ss, Action<bool> callback = null)
        {
            APISettingsRequest request = new APISettingsRequest();
            request.LoadSearchSettings(ss);

            CloudService.SettingsRequest = request;

            CloudService.Subscribe(callback, ((int)Build.VERSION.SdkInt).ToString());
        }

        public void TriggerExampleNotification(Action<bool> callback = null)
        {
            // Only exceptions thrown synchronously by TriggerNotification reach this catch; they
            // are reported as callback(false) when a callback is given.
            try
            {
                CloudService.TriggerNotification(callback, 0, "2015-12-12 10:00:00");
            }
            catch (Exception e)
            {
                System.Console.Write("Exception in TriggerNotification :" + e.Message);
                if (callback != null)
                    callback(false);
            }
            
        }

        public void Unsubscribe(Action<bool> callback = null)
        {
            CloudService.Unsubscribe(callback);
        }
    }
}
