/*
 * Fetches keyword suggestions over REST and allows one request in flight at a time. getKeywords
 * cancels any running request, stores the callback and starts an async GET. The response handler
 * ignores aborted requests. It hands the callback either the parsed keywords or an empty list on a
 * non-OK status or a parse error. The working flag, the request handle and the stored callback are
 * shared state that cleanup resets after each reported result.
 */
using System;
using RestSharp;
using System.Json;
using System.Collections.Generic;
using System.Net;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Services
{
	public class APIKeywordService_Impl : APIKeywordService
	{
		private RestRequestAsyncHandle currentRequestHandle;
		private Action<List<string>> currentCallback;
		public bool working {
			get;
			private set;
		}

		public APIKeywordService_Impl ()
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

		public void getKeywords (string searchString, int limit, Action<List<string>> callback)
		{
			// Starting a new query aborts the previous one. Its handler then sees Aborted and
			// returns without invoking any callback.
			if (working) {
				cancel ();
			}
			working = true;
			List<string> result = null;
			currentCallback = callback;
			RestClient client = new RestClient (AppConfiguration.Instance.ApiURL + "/keywords");
			var request = new RestRequest ("/");
			request.AddParameter ("q", searchString);
			// A zero or negative limit is sent as "0".
			request.AddParameter ("limit", (limit > 0 ? limit.ToString () : "0"));
			currentRequestHandle = client.ExecuteAsync (request, response => {
				if (response.ResponseStatus == ResponseStatus.Aborted) {
					return;
				}
				var foundError = false;
				if(response.StatusCode != HttpStatusCode.OK) {
					foundError = true;
				} else {
					try {
						JsonValue json = JsonValue.Parse(response.Content);
						// Expects a JSON array of objects that each carry a "keyword" field. Any
						// other shape throws and is reported as a failure.
						result = parseResult(json);
					} catch (Exception) {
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

		private List<string> parseResult(JsonValue json)
		{
			List<string> result = new List<string>();
			if (json == null) {
				return result;
			}

			foreach (JsonValue keyword in json) {
				result.Add(keyword ["keyword"]);
			}
			return result;
		}


		/// <summary>
		/// Failures look the same to the caller as an empty result; the callback always receives a
		/// list, never null.
		/// </summary>
		private void reportFailure()
		{
			reportResult(new List<string>());
			cleanup();
		}

		private void reportResult(List<string> list)
		{
			currentCallback.Invoke(list);
			cleanup();
		}

		private void cleanup() {
			currentCallback = null;
			currentRequestHandle = null;
			working = false;
		}
	}


}
