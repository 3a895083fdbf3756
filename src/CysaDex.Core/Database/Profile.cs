/*
 * Saved search profile. Its search settings are kept as a JSON string so they fit in one column.
 */
using System;
using SQLite;

namespace CysaDex.Core.Database
{
	public class Profile : Entity
	{
		public string Name { get; set; }
		public int NumberOfJobsAvailable { get; set; }
		public string SerializedSearchSettings { get; set; }
		public DateTime CreatedDate { get; set; }
		public DateTime LastSearchedForJobs { get; set; }

		public Profile() {
			// Building a default SearchSettings reads the target group and department
			// repositories, so a Profile can only be constructed once the database is available.
			this.SetSearchSettings (new SearchSettings ());
			this.CreatedDate = System.DateTime.Now;
			this.LastSearchedForJobs = System.DateTime.Now;
		}

		/// <summary>
		/// Returns a fresh copy each call. Edits to it are only stored after passing it back
		/// through SetSearchSettings.
		/// </summary>
		public SearchSettings SearchSettings() {
			var retVal = new SearchSettings ();
			retVal.Deserialize (this.SerializedSearchSettings);
			return retVal;
		}

		public void SetSearchSettings(SearchSettings searchSettings) {
			this.SerializedSearchSettings = searchSettings.Serialize ();
		}
	}
}
