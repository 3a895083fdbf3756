/*
 * Holds the user's search criteria: phrase, postal code or location, radius, and selected target
 * groups and departments. It converts them to and from JSON for storage in Profile. The
 * constructor reads JobDatabase, so creating an instance needs the database ready. An instance
 * starts with every stored target group and department selected and a radius of 100. Reset instead
 * clears both selections. updateWithDictionary applies key/value input on top of the current
 * state. analyticsString reports which criteria differ from that all-selected default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Json;
using SQLite;

namespace CysaDex.Core.Database
{
	public class SearchSettings : Serializable
	{
		public string SearchPhrase { get; set; }
		public string PostalCode { get; set; }
		public Location Location { get; set; }
		public int SearchRadius { get; set; }
		public string FormattedSearchSentence { get; set; }
		public HashSet<TargetGroup> TargetGroups { get; set; }
		public HashSet<Department> Departments { get; set; }

		public SearchSettings() {
			TargetGroups = new HashSet<TargetGroup>();
			Departments = new HashSet<Department> ();

			SearchPhrase = "";
			SearchRadius = 100;

			// Selecting every item by default means an unfiltered search; analyticsString treats
			// the full count as "no filter".
			foreach (TargetGroup targetGroup in JobDatabase.Database().TargetGroupRepository.GetOrderedItems()) {
				TargetGroups.Add(targetGroup);
			}
			foreach (Department department in JobDatabase.Database().DepartmentRepository.GetOrderedItems()) {
				Departments.Add(department);
			}
		}
		
		/// <summary>
		/// Leaves both sets empty rather than refilled from the repositories, so the state after
		/// Reset differs from the state after the constructor.
		/// </summary>
		public void Reset() {
			TargetGroups = new HashSet<TargetGroup>();
			Departments = new HashSet<Department>();
			this.SearchPhrase = "";
			this.SearchRadius = 100;
			this.PostalCode = null;
			this.Location = null;
		}

		public string Serialize()
		{
			JsonValue json = new JsonObject();

			json["SearchPhrase"] = SearchPhrase;
			json["PostalCode"] = PostalCode;
			json["SearchRadius"] = SearchRadius;
			json["FormattedSearchSentence"] = FormattedSearchSentence;
			if (this.Location != null) {
				// Location is embedded as a JSON string, not a nested object; Deserialize passes
				// that string back to Location.Deserialize. A null Location writes no key at all.
				json["Location"] = this.Location.Serialize ();
			}

			JsonArray TargetGroupsArray = new JsonArray();
			foreach (TargetGroup targetGroup in TargetGroups) {
				// Each array element is the group's own JSON text, which is why Deserialize
				// iterates the array as strings.
				TargetGroupsArray.Add (targetGroup.Serialize());
			}
			json ["TargetGroups"] = TargetGroupsArray;

			JsonArray DepartmentsArray = new JsonArray ();
			foreach (Department department in Departments) {
				DepartmentsArray.Add (department.Serialize ());
			}
			json ["Departments"] = DepartmentsArray;
		
			return json.ToString ();
		}

		public void Deserialize(string serializedObject)
		{
			// SearchPhrase, TargetGroups and Departments are required. The other keys are optional
			// and leave the current values untouched when absent. An empty TargetGroups or
			// Departments array keeps the constructor's full selection instead of yielding an
			// empty set.
			JsonValue json = JsonValue.Parse (serializedObject);

			SearchPhrase = json["SearchPhrase"];
			if (json.ContainsKey ("FormattedSearchSentence")) {
				FormattedSearchSentence = json ["FormattedSearchSentence"];
			}
			if (json.ContainsKey ("SearchRadius")) {
				SearchRadius = json ["SearchRadius"];
			}
			if (json.ContainsKey ("Location")) {
				Location = new Location ();
				Location.Deserialize (json ["Location"]);
			}
			if (json.ContainsKey ("PostalCode")) {
				PostalCode = json ["PostalCode"];
			}

			JsonArray TargetGroupsArray = (JsonArray)json ["TargetGroups"];
			if(TargetGroupsArray.Count > 0) {
				//need to do this because user might delete a target group again
				TargetGroups = new HashSet<TargetGroup>();
			}
			foreach (string targetGroup in TargetGroupsArray) {
				var targetGroupObj = new TargetGroup();
				targetGroupObj.Deserialize(targetGroup);
				if(!TargetGroups.Contains(targetGroupObj)) {
					TargetGroups.Add (targetGroupObj);
				}
			}

			JsonArray DepartmentsArray = (JsonArray)json ["Departments"];
			if(DepartmentsArray.Count > 0) {
				//need to do this because user might delete a department again
				Departments = new HashSet<Department>();
			}
			foreach (string department in DepartmentsArray) {
				var departmentObj = new Department ();
				departmentObj.Deserialize (department);
				if(!Departments.Contains(departmentObj)) {
					Departments.Add (departmentObj);
				}
			}
		}

		/// <summary>
		/// Keys must be lower case. A non-numeric radius or ID makes int.Parse throw. IDs with no
		/// matching row are skipped without error. Example: "departments" = "12,99" keeps only
		/// department 12 if no row has RemoteID 99.
		/// </summary>
		public void updateWithDictionary(Dictionary<string, string> dict){
			if (dict.ContainsKey("searchphrase")) {
				SearchPhrase = dict["searchphrase"];
			}

			if (dict.ContainsKey("searchradius")) {
				SearchRadius = int.Parse(dict["searchradius"]);
			}

			if (dict.ContainsKey("targetgroups")) {
				var targetGroupRepo = JobDatabase.Database().TargetGroupRepository;
				TargetGroups.Clear();
				var searchtargetgroups = dict["targetgroups"].Split(',');
				foreach(string searchtargetgroup in searchtargetgroups) {
					var tg = targetGroupRepo.GetItemWithRemoteID(int.Parse(searchtargetgroup));
					if(tg != null) {
						TargetGroups.Add (tg);
					}
				}
			}

			if (dict.ContainsKey("departments")) {
				var departmentsRepo = JobDatabase.Database().DepartmentRepository;
				Departments.Clear();
				var searchdepartments = dict["departments"].Split(',');
				foreach(string searchdepartment in searchdepartments) {
					var department = departmentsRepo.GetItemWithRemoteID(int.Parse(searchdepartment));
					if(department != null) {
						Departments.Add (department);
					}
				}
			}

			// Both lat and long must be present. Invariant culture means "52.5" parses the same
			// under any device locale. A missing locationname leaves the empty default name.
			if (dict.ContainsKey("lat") && dict.ContainsKey("long")) {
				var location = new Location();
				location.Latitude = float.Parse(dict["lat"], System.Globalization.CultureInfo.InvariantCulture);
				location.Longitude = float.Parse(dict["long"], System.Globalization.CultureInfo.InvariantCulture);
				if(dict.ContainsKey("locationname")) {
					location.Name = dict["locationname"];
				}

				Location = location;
			}
		}

		/// <summary>
		/// Each part reads "true" only when that criterion narrows the search. Example: 18
		/// departments stored, 3 selected, no phrase, no location and all groups selected gives
		/// "TargetGroups: false, SearchPhrase: false, Location: false, Departments: true". The
		/// Substring call drops the final ", ".
		/// </summary>
		public string analyticsString() {
			var retstr = "";
			var targetGroupsCount = JobDatabase.Database ().TargetGroupRepository.GetOrderedItems ().Count;
			var departmentsCount = JobDatabase.Database().DepartmentRepository.GetOrderedItems().Count;
				retstr += string.Format ("TargetGroups: {0}, ", TargetGroups.Count == targetGroupsCount ? "false" : "true");
				retstr += string.Format ("SearchPhrase: {0}, ", SearchPhrase == null || SearchPhrase == "" ? "false" : "true");
				retstr += string.Format ("Location: {0}, ", Location == null ? "false" : "true");
				retstr += string.Format ("Departments: {0}, ", Departments.Count == departmentsCount ? "false" : "true");
				retstr = retstr.Substring (0, retstr.Length - 2);
			return retstr;
		}

		/// <summary>
		/// The doubles are narrowed to float. Any existing location name is dropped because a new
		/// Location replaces the old one.
		/// </summary>
		public void SetCoordinates(double latitude, double longitude) {
			var location = new Location ();
			location.Latitude = (float)latitude;
			location.Longitude = (float)longitude;
			Location = location;
		}
	}

}
