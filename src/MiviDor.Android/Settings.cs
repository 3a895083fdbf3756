/*
 * Process-wide singleton over one private shared-preferences file. The file holds the serialized
 * search settings, a separate copy saved for notifications with its save date, the notifications
 * switch, a generated id and two popup flags. The first Instance call fixes the Context used for
 * every later read and write; later arguments are ignored. Each setter commits synchronously,
 * while InitialHideMask and NewestFirst live only in memory.
 */
using Android.App;
using Android.Content;
using System;
using CysaDex.Core.Services;
using System.Linq;

namespace job.Droid
{
	class Settings
	{
		static Settings _instance;
		Context appContext;
		string PrefsFileName = "prefs";
		string SettingsKey = "search_settings";
		string NotificationSettingsKey = "notification_search_settings";
		string NotificationSettingsDateKey = "notification_search_settings_date";
		string NotificationsKey = "notifications";
		string IDKey = "id_key";
		string ShownPopupsKey = "shown_popups";
		string FirstPopupShownKey = "first_popup_shown";

		public static Settings Instance(Context appContext)
		{
			if (_instance == null)
			{
				_instance = new Settings();
				_instance.InitialHideMask = false;
				_instance.appContext = appContext;
			}
			return _instance;
		}

		/// <summary>
		/// When the stored API version has changed, the saved string goes through the repository's
		/// validation, the settings are deserialized from the validated string if one comes back,
		/// and the stored version is updated. With notifications on, the remote profile is also
		/// refreshed from the result. Otherwise a non-empty string is deserialized as is, and a
		/// missing one yields default settings.
		/// </summary>
		public CysaDex.Core.Database.SearchSettings SavedSearchSettings()
		{
			var jss = new CysaDex.Core.Database.SearchSettings();
			var serializedJss = SharedPreferences().GetString(SettingsKey, "");
			var configRepo = CysaDex.Core.Database.JobDatabase.Database().ConfigurationRepository;
			if (configRepo.APIVersionChanged())
			{
				var validated = CysaDex.Core.Database.JobDatabase.Database().ConfigurationRepository.ValidatedSearchSettings(serializedJss);
				if (validated.Item1)
				{
					serializedJss = validated.Item2;
				}
				if (validated.Item2 != null)
				{
					jss.Deserialize(validated.Item2);
				}
				configRepo.UpdateAPIVersion();
				if (RemoteNotificationsEnabled())
				{
					GCM.GCMHelper.GetInstance(appContext).UpdateRemoteProfile(jss);
				}
			}
			else
			{
				if (serializedJss != null && !serializedJss.Equals(""))
				{
					jss.Deserialize(serializedJss);
				}
			}
			return jss;
		}

		public void SaveSearchSettings(CysaDex.Core.Database.SearchSettings ss)
		{
			var serializedSettings = ss.Serialize();
			var editor = SharedPreferences().Edit();
			editor.PutString(SettingsKey, serializedSettings);
			editor.Commit();
		}

		public void SaveNotificationSearchSettings(CysaDex.Core.Database.SearchSettings nss)
		{
			var serializedSettings = nss.Serialize();
			var editor = SharedPreferences().Edit();
			editor.PutString(NotificationSettingsKey, serializedSettings);
			editor.Commit();
		}

		public CysaDex.Core.Database.SearchSettings SavedNotificationSearchSettings()
		{
			var njss = new CysaDex.Core.Database.SearchSettings();
			// The null default tells never-saved apart from saved; in that case the method returns
			// null rather than empty settings.
			var serializedNSS = SharedPreferences().GetString(NotificationSettingsKey, null);
			if (serializedNSS != null)
			{
				njss.Deserialize(serializedNSS);
			}
			else
			{
				return null;
			}
			return njss;
		}

		public void SaveNotificationSearchSettingsDate(DateTime date)
		{
			var editor = SharedPreferences().Edit();
			// Stored as a long date string in the current culture's format, so the time of day is
			// dropped and callers get the text back unparsed.
			editor.PutString(NotificationSettingsDateKey, date.ToLongDateString());
			editor.Commit();
		}

		public string SavedNotificationSearchSettingsDate()
		{
			var date = SharedPreferences().GetString(NotificationSettingsDateKey, null);
			if (date != null)
			{
				return date;
			}
			else
			{
				return null;
			}
		}

		public void SetRemoteNotificationsEnabled(bool enabled)
		{
			var editor = SharedPreferences().Edit();
			editor.PutBoolean(NotificationsKey, enabled);
			editor.Commit();
			// Disabling unsubscribes through GCMHelper after the flag is committed; enabling only
			// stores the flag.
			if (!enabled)
			{
				GCM.GCMHelper.GetInstance(appContext).Unsubscribe();
			}
		}

		public bool RemoteNotificationsEnabled()
		{
			// Defaults to true, so notifications count as enabled until switched off.
			return SharedPreferences().GetBoolean(NotificationsKey, true);
		}

		public bool InitialHideMask { get; set; }
		public bool NewestFirst { get; set; }
		/// <summary>
		/// On the first read with no stored value, builds 32 characters drawn from A-Z and 0-9 with
		/// System.Random and commits them. Every later read returns that stored value.
		/// </summary>
		public string UniqueId
		{
			get
			{
				var id = SharedPreferences().GetString(IDKey, "");
				if (id.Length == 0)
				{
					const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
					Random random = new Random();
					id = new string(Enumerable.Repeat(chars, 32).Select(s => s[random.Next(s.Length)]).ToArray());
					var editor = SharedPreferences().Edit();
					editor.PutString(IDKey, id);
					editor.Commit();
				}
				return id;
			}
		}

		public bool FirstPopupShown()
		{
			return SharedPreferences().GetBoolean(FirstPopupShownKey, false);
		}

		public void SetFirstPopupShown()
		{
			var editor = SharedPreferences().Edit();
			editor.PutBoolean(FirstPopupShownKey, true);
			editor.Commit();
		}

		public bool ShownPopups()
		{
			return SharedPreferences().GetBoolean(ShownPopupsKey, false);
		}

		public void SetPopupsShown()
		{
			var editor = SharedPreferences().Edit();
			editor.PutBoolean(ShownPopupsKey, true);
			editor.Commit();
		}

		ISharedPreferences SharedPreferences()
		{
			return appContext.GetSharedPreferences(PrefsFileName, FileCreationMode.Private);
		}
	}
}
