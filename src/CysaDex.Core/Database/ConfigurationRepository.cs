/*
 * Keeps the local data's API version in a single Configuration row with RemoteID 1 and migrates
 * saved search settings while that version is below 3. APIVersionChanged reports whether a
 * migration is due. ValidatedSearchSettings rebuilds the target group and department tables and
 * remaps the saved IDs, and UpdateAPIVersion then records version 3. If UpdateAPIVersion runs
 * first, ValidatedSearchSettings just passes the settings through unchanged.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using SQLite;

namespace CysaDex.Core.Database
{
	public class ConfigurationRepository : Repository<Configuration>
	{
		private const double currentAPIVersion = 3;
		private const int remoteID = 1;

		public ConfigurationRepository() : base()
		{
		}

		public override void Setup()
		{
			base.Setup();
		}

		/// <summary>
		/// Returns (changed, settings). It gives (false, null) when empty input only triggers a
		/// table reset, (true, migrated JSON) after remapping, and (false, input) when the data is
		/// already at version 3.
		/// </summary>
		public Tuple<bool,string> ValidatedSearchSettings(string searchSettings)
		{
			Configuration configuration = GetItemWithRemoteID(remoteID);

			if (configuration == null || configuration.APIVersion < currentAPIVersion)
			{
				if (searchSettings == null || searchSettings.Equals(""))
				{
					// Setup and save default database entries
					JobDatabase.Database().TargetGroupRepository.deleteAllItems();
					JobDatabase.Database().TargetGroupRepository.Setup();

					JobDatabase.Database().DepartmentRepository.deleteAllItems();
					JobDatabase.Database().DepartmentRepository.Setup();

					return Tuple.Create(false, (string)null);
				}
				else
				{
					SearchSettings newSearchSettings = new SearchSettings();
					newSearchSettings.Deserialize(searchSettings);

					// The IDs are captured before the tables are wiped, because the entity objects
					// point at rows deleted below. For example, saved target group 4 later becomes
					// 6, 7 and 8.
					List<int> targetGroupIDs = newSearchSettings.TargetGroups.Select(x => x.RemoteID).ToList();
					List<int> departmentIDs = newSearchSettings.Departments.Select(x => x.RemoteID).ToList();

					targetGroupIDs = TargetGroupRepository.ValidatedRemoteIDs(targetGroupIDs);
					departmentIDs = DepartmentRepository.ValidatedRemoteIDs(departmentIDs);

					// Remove this objects to prevent a crash
					newSearchSettings.TargetGroups = null;
					newSearchSettings.Departments = null;

					// Setup and save default database entries
					JobDatabase.Database().TargetGroupRepository.deleteAllItems();
					JobDatabase.Database().TargetGroupRepository.Setup();

					JobDatabase.Database().DepartmentRepository.deleteAllItems();
					JobDatabase.Database().DepartmentRepository.Setup();

					// Bring back validated objects
					newSearchSettings.TargetGroups = JobDatabase.Database().TargetGroupRepository.GetItemsWithRemoteIDs(targetGroupIDs);
					newSearchSettings.Departments = JobDatabase.Database().DepartmentRepository.GetItemsWithRemoteIDs(departmentIDs);

					return Tuple.Create(true, newSearchSettings.Serialize());
				}
			}
			else
			{
				// If we're already on the latest version, just pass back the searchSettings as is
				return Tuple.Create(false, searchSettings);
			}
		}

		public Boolean APIVersionChanged()
		{
			Configuration configuration = GetItemWithRemoteID(remoteID);

			return (configuration == null || configuration.APIVersion < currentAPIVersion);
		}

		public void UpdateAPIVersion()
		{
			// Creates the row with RemoteID 1 if it is missing. SaveItemOnRemoteID then updates
			// the existing row instead of inserting a second one.
			Configuration configuration = GetItemWithRemoteID(remoteID);
			if (configuration == null)
			{
				configuration = new Configuration()
				{
					RemoteID = remoteID
				};
			}

			configuration.APIVersion = currentAPIVersion;
			SaveItemOnRemoteID(configuration);
		}
	}
}
