/*
 * Turns an APISettingsRequest into query parameters for the search API. RequestMap does all of the
 * mapping. Populate adds its pairs to a RestRequest. Json writes the same pairs as one flat JSON
 * object with string values. Backslashes and quotes are escaped, and a null value becomes an empty
 * string.
 */
using RestSharp;
using System.Collections.Generic;
using System.Globalization;
using System;
namespace CysaDex.Core.Services
{
	public class APIRequestBuilder
	{
		public void Populate(RestRequest request, APISettingsRequest sRequest)
		{
			foreach (var keyVal in RequestMap(sRequest)) {
				request.AddParameter (keyVal.Key, keyVal.Value);	
			}
		}

		public string Json(APISettingsRequest sRequest) {
			string json = "",
				key,
				values;
			foreach (var keyVal in RequestMap(sRequest)) {
				key = keyVal.Key;
				values = (keyVal.Value ?? "").Replace ("\\", "\\\\").Replace ("\"", "\\\"");
				json += "\"" + key + "\":\"" + values + "\"" + ",";
			}
			json = json.Remove (json.Length-1);
			return "{" + json + "}";
		}

		/// <summary>
		/// A null request gives an empty map. Otherwise q and radius are always present, and
		/// target, range, faculty[…], zip and lat/lon depend on the input.
		/// </summary>
		public Dictionary<string, string> RequestMap(APISettingsRequest sRequest) {
			var retVal = new Dictionary<string,string>();
			if (sRequest == null) {
				return retVal;
			}
			retVal.Add ("q", sRequest.SearchPhrase);
			if (sRequest.TargetGroup != null) {
				var targetgroup = "";
				foreach (var single in sRequest.TargetGroup) {
					targetgroup += single + ",";
				}
				targetgroup = targetgroup.Remove (targetgroup.Length - 1);
				retVal.Add ("target", targetgroup);
			}
			if (sRequest.Departments != null) {
				var departments = "";
				var subdept12 = "";
				var subdept8 = "";
				// Example: ["15", "3000", "9"] gives range "12,8,9", faculty[12] "15" and
				// faculty[8] "3". Values longer than three characters lose "000" and go under 8.
				// The values 8, 9 and 10 go straight into range. Any other value goes under 12.
				foreach (var single in sRequest.Departments) {
					if (single.Length > 3) {
						var subDepartment = single.Replace ("000","");
						if(!departments.Contains ("8")) {
							departments += "8,";
						}
						subdept8 += subDepartment + ",";
					} else {
						if(!single.Equals("8") && !single.Equals("9") && !single.Equals("10")) {
							if(!departments.Contains ("12")) {
								departments += "12,";
							}
							subdept12 += single + ",";
						} else {
							departments += single + ",";
						}
					}
				}
				departments = departments.Remove (departments.Length - 1);
				retVal.Add ("range", departments);
				if (subdept12.Length > 0) {
					subdept12 = subdept12.Remove(subdept12.Length-1);
					retVal.Add ("faculty[12]", subdept12);
				}
				if (subdept8.Length > 0) {
					subdept8 =  subdept8.Remove(subdept8.Length-1);
					retVal.Add ("faculty[8]", subdept8);
				}
			}
			// A non-empty postal code takes precedence. Coordinates are sent only when both are
			// non-zero, formatted with a '.' decimal separator regardless of locale.
			if (sRequest.Postalcode != null && sRequest.Postalcode.Length > 0) {
				retVal.Add ("zip", sRequest.Postalcode);
			} else if (sRequest.Latitude != 0 && sRequest.Longitude != 0) {
				var latitude = Convert.ToString (sRequest.Latitude, CultureInfo.InvariantCulture);
				var longitude = Convert.ToString (sRequest.Longitude, CultureInfo.InvariantCulture);
				retVal.Add ("lat", latitude);
				retVal.Add ("lon", longitude);
			}

			retVal.Add ("radius", "" + sRequest.Radius);
			return retVal;
		}
	}
}
