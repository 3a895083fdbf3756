/*
 * At process start, initializes the shared app configuration with the Android device type and an
 * AppName parsed from a string resource, then sets up UIHelper. It also keeps a list of newly
 * downloaded jobs and a flag in memory for other code to set and read; neither outlives the
 * process.
 */
using Android.App;
using Android.Content.PM;
using System;
using job;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using System.Collections.Generic;

namespace job.Droid
{
	[Application(Debuggable = false, Label = "@string/app_title")]
	class BaseApplication : Application
	{
		List<CysaDex.Core.Database.Job> newJobsList = new List<CysaDex.Core.Database.Job>();
		public BaseApplication(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{ }

		public override void OnCreate()
		{
			base.OnCreate();
			AppConfiguration.Instance.Init(DeviceType.Android, AppName);
			UIHelper.Init(this);
		}

		public AppName AppName
		{
			get
			{
				string appString = Resources.GetString(Resource.String.app_name);
				// Enum.Parse throws unless the app_name string exactly matches an AppName member
				// name.
				return (AppName)Enum.Parse(typeof(AppName), appString);
			}
		}
		public int AppVersion
		{
			get
			{
				return PackageManager.GetPackageInfo(PackageName, 0).VersionCode;
			}
		}
		public bool NewJobsDisplayedFirstTime { get; set; }

		public void SetNewJobs(List<CysaDex.Core.Database.Job> downloadedJobList)
		{
			newJobsList = downloadedJobList;
		}
		public List<CysaDex.Core.Database.Job> GetNewJobs()
		{
			return newJobsList;
		}
	}
}
