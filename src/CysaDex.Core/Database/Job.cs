/*
 * Job listing row persisted through sqlite-net attributes, holding the listing text, location,
 * organisation and contact details, and server timestamps. Local flags track favourites and
 * visits. The constructor starts every job as neither favourited nor visited.
 */
using System;
using SQLite;

namespace CysaDex.Core.Database
{
	public class Job : Entity
	{
		public Job ()
		{
			IsFavorited = false;
			WasVisited = false;
		}

		public string Title { get; set; }
		public string JobNumber { get; set; }

		public int Distance { get; set; }

		public String PlaceOfAction { get; set; }
		public String Latitude { get; set; }
		public String Longitude { get; set; }

		public String DescriptionText { get; set; }
		public string ShortDescriptionText { get; set; }

		public String OrganisationName { get; set; }
		public String OfficeName { get; set; }
		public String StreetName { get; set; }
		public String PostalCode { get; set; }
		public String City { get; set; }
		public String EMailAdress { get; set; }
		public String PhoneNumber { get; set; }
		public String FaxNumber { get; set; }

		public String ContactPersonEMailAdress { get; set; }
		public String ContactPersonPhoneNumber { get; set; }
		public String ContactPersonName { get; set; }

		/// <summary>
		/// Indexed so lookups that filter on favourite or visited state can use an index instead of
		/// scanning every row.
		/// </summary>
		[Indexed]
		public bool IsFavorited { get; set; }
		[Indexed]
		public bool WasVisited { get; set; }

		public DateTime LastUpdatedOnServer { get; set; }

		public DateTime CreatedOnServer { get; set; }

		public DateTime AddedToFavoritesDate { get; set; }

		public bool PartOfMostRecentResults { get; set; }

		public int Weight { get; set; }
	}
}
