/*
 * Fills a Job entity from one job object in a server JSON response. It copies the text and number
 * fields, turns two Unix-second timestamps into local times, and builds a plain-text description
 * from up to three optional HTML fragments. It also derives a one-line short description from the
 * task fragment alone. Only "njobid", "saufgabe", "svoraussetzung" and "sabbinder" are checked
 * with ContainsKey before they are read.
 */
using System;
using System.Timers;
using System.Text.RegularExpressions;
using System.Json;

using CysaDex.Core.Database;

namespace CysaDex.Core.BusinessLogic
{
	public static class JobExtensions
	{
		public static void PopulateFromJson(this Job job, JsonValue jsonObject)
		{
			// Sets the default hyphenation control character
			String hyphenationControlCharacter = "\uFEFF";

			job.Title = (String)jsonObject["sjobbez"];
			// Surrounds each character of "(m/w)" with U+FEFF, giving "(" U+FEFF "m" U+FEFF "/"
			// U+FEFF "w" U+FEFF ")". Titles without that exact substring are left unchanged.
			job.Title = job.Title.Replace("(m/w)", "(" + hyphenationControlCharacter + "m" + hyphenationControlCharacter + "/" + hyphenationControlCharacter + "w" + hyphenationControlCharacter + ")");

			job.JobNumber = (String)jsonObject["sjobnr"];

			// When "njobid" is absent, RemoteID keeps whatever value the Job already had.
			if (jsonObject.ContainsKey("njobid"))
				job.RemoteID = (Int32)jsonObject["njobid"];

			// "dtstand" is seconds since the Unix epoch. The base DateTime has Kind Unspecified,
			// which ToLocalTime treats as UTC, so 86400 becomes 1970-01-02 00:00 UTC shifted to
			// local time.
			DateTime dateRaw = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			dateRaw = dateRaw.AddSeconds((Double)jsonObject["dtstand"]);
			dateRaw = dateRaw.ToLocalTime();

			job.LastUpdatedOnServer = dateRaw;

			// A fresh epoch base is needed here because dateRaw already holds the shifted update
			// time.
			dateRaw = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			dateRaw = dateRaw.AddSeconds((Double)jsonObject["dtanlage"]);
			dateRaw = dateRaw.ToLocalTime();

			job.CreatedOnServer = dateRaw;

			job.Distance = (Int32)jsonObject["nentfernung"];

			job.PlaceOfAction = (String)jsonObject["seinsatzort"];

			job.Latitude = (String)jsonObject["nbreite"];
			job.Longitude = (String)jsonObject["nlaenge"];

			// Build description text
			job.DescriptionText = "";

			if (jsonObject.ContainsKey("saufgabe"))
			{
				// Only the mividor app gets section headings, with " \n" lines separating the
				// sections.
				if (AppConfiguration.Instance.app == AppName.mividor)
				{
					job.DescriptionText += "Aufgabengebiet\n \n";
				}
				job.DescriptionText += ((String)jsonObject["saufgabe"]) + "\n";
			}

			if (jsonObject.ContainsKey("svoraussetzung"))
			{
				if (AppConfiguration.Instance.app == AppName.mividor)
				{
					job.DescriptionText += " \nVoraussetzung\n \n";
				}
				job.DescriptionText += ((String)jsonObject["svoraussetzung"]) + "\n";
			}

			if (jsonObject.ContainsKey("sabbinder"))
			{
				job.DescriptionText += ((String)jsonObject["sabbinder"]) + "\n";
			}

			// Hacky formatting of the job description text
			job.DescriptionText = job.DescriptionText.Replace("\n\n", "\n");
			// List items are swapped for markers before the tag-stripping regex so they survive
			// it. The lazy pattern "<.*?>" removes one tag at a time, so "<b>x</b>" becomes "x"
			// rather than being swallowed whole.
			job.DescriptionText = job.DescriptionText.Replace("<li>", "@li-start@");
			job.DescriptionText = job.DescriptionText.Replace("</li>", "@li-end@");
			job.DescriptionText = Regex.Replace(job.DescriptionText, "<.*?>", String.Empty);

			// After the tags are removed, a heading separator followed by an extra blank line is
			// reduced to the separator alone.
			job.DescriptionText = job.DescriptionText.Replace("\n \n\n", "\n \n");

			// Short description is just the Aufgabengebiet
			job.ShortDescriptionText = jsonObject.ContainsKey("saufgabe") ? (String)jsonObject["saufgabe"] ?? "" : "";
			// An absent or null "saufgabe" yields "". Tags are removed, newlines become spaces,
			// and runs of whitespace collapse, so "A\n\nB" becomes "A  B" and then "A B".
			job.ShortDescriptionText = Regex.Replace(job.ShortDescriptionText, "<.*?>", String.Empty);
			job.ShortDescriptionText = job.ShortDescriptionText.Replace("\n", " ");
			job.ShortDescriptionText = Regex.Replace(job.ShortDescriptionText, @"\s{2,}", " ");

			// Company information
			job.OrganisationName = (String)jsonObject["sorganisationbez"];
			job.OfficeName = (String)jsonObject["sniederlassungbez"];
			job.StreetName = (String)jsonObject["sstrasse"];
			job.PostalCode = (String)jsonObject["splz"];
			job.City = (String)jsonObject["sort"];

			job.EMailAdress = (String)jsonObject["semail"];
			job.PhoneNumber = (String)jsonObject["sfon"];
			job.FaxNumber = (String)jsonObject["sfax"];

			// Contact person information
			job.ContactPersonEMailAdress = (String)jsonObject["sanspemail"];
			job.ContactPersonPhoneNumber = (String)jsonObject["sanspfon"];
			job.ContactPersonName = (String)jsonObject["sanspkomplett"];
		}
	}
}
