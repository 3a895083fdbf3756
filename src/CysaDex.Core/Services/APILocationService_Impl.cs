using System;
using RestSharp;
using System.Json;
using System.Collections.Generic;
using System.Net;
using CysaDex.Core.BusinessLogic;
using System.Globalization;

namespace CysaDex.Core.Services
{
	/// <summary>
	/// Keeps at most one city lookup per instance. A new getLocations aborts the previous request,
	/// so only the latest lookup's callback runs.
	/// </summary>
	public class APILocationService_Impl : APILocationService
	{
		private RestRequestAsyncHandle currentRequestHandle;
		private Action<List<APILocationServiceResultItem>> currentCallback;

		public bool working {
			get;
			private set;
		}

		public APILocationService_Impl ()
		{
			working = false;
		}

		public void cancel ()
		{
			if (currentRequestHandle != null) {
				currentRequestHandle.Abort ();
			}
			currentRequestHandle = null;
			working = false;
		}

		public void getLocations (string location, Action<List<APILocationServiceResultItem>> callback)
		{
			if (working) {
				cancel ();
			}
			working = true;
			List<APILocationServiceResultItem> result = null;
			currentCallback = callback;
			RestClient client = new RestClient (AppConfiguration.Instance.ApiURL + "/cities");
			var request = new RestRequest ("/");
			request.AddParameter ("q", location);
			currentRequestHandle = client.ExecuteAsync (request, response => {
				if (response.ResponseStatus == ResponseStatus.Aborted) {
					return;
				}
				var foundError = false;
				if(response.StatusCode != HttpStatusCode.OK) {
					foundError = true;
				} else {
					// A missing field or an unparsable coordinate throws, and the whole lookup is
					// then reported as a failure.
					try {
						JsonValue json = JsonValue.Parse(response.Content);
						result = parseResult(json);
					} catch (System.Exception) {
						foundError = true;
					}
				}

				working = false;
				currentRequestHandle = null;
				if (foundError) {
					reportFailure();
					return;
				}

				reportResult(result);
			});
		}

		private List<APILocationServiceResultItem> parseResult(JsonValue json)
		{
			List<APILocationServiceResultItem> result = new List<APILocationServiceResultItem>();
			if (json == null) {
				return result;
			}

			foreach (JsonValue resultObject in json) {
				APILocationServiceResultItem_Impl item = new APILocationServiceResultItem_Impl ();
				item.name = (string)resultObject ["sortbez"];
				// Coordinates arrive as strings. Invariant culture makes "47.5" read as 47.5 even
				// on devices whose locale uses a comma as the decimal separator.
				item.latitude = (float)Convert.ToDecimal ((string)resultObject ["nbreite"], CultureInfo.InvariantCulture);
				item.longitude = (float)Convert.ToDecimal ((string)resultObject ["nlaenge"], CultureInfo.InvariantCulture);
				item.country = (string)resultObject ["slandnr"];
				result.Add (item);
			}
			return result;
		}


		private void reportFailure()
		{
			// Failure delivers an empty list, the same as a lookup with no matches.
			reportResult(new List<APILocationServiceResultItem>());
			cleanup();
		}

		private void reportResult(List<APILocationServiceResultItem> list)
		{
			currentCallback.Invoke (list);
			cleanup();
		}

		private void cleanup() {
			currentCallback = null;
			currentRequestHandle = null;
			working = false;
		}
	}
}
