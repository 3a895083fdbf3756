/*
 * Queries a remote job API over HTTP with RestSharp and hands parsed JSON back through callbacks.
 * GetJobs sends the SettingsRequest fields and the paging options to the search endpoint, then
 * passes the reply through convertResult and reportResult to the callback it stored. ValidateJobs
 * and GetNewJobs each send one standalone request and call their own callback directly, without
 * touching Working or the stored handle. Working stops GetJobs searches from overlapping, and
 * Cancel aborts the pending search and clears that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using System.Net;
using System.Json;
using CysaDex.Core.Database;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Services
{
    public class APIJobService_Impl : APIJobService
    {
        /// <summary>
        /// Set when GetJobs sends a request; cleared by cleanup, by the GetJobs response handler
        /// and by Cancel.
        /// </summary>
        public bool Working { get; private set; }

        /// <summary>
        /// Handle of the pending search request only, kept so Cancel can abort it.
        /// </summary>
        RestSharp.RestRequestAsyncHandle currentRequestHandle;
        /// <summary>
        /// Callback of the most recent GetJobs call; reportResult takes it and cleanup clears it.
        /// </summary>
        Action<APIJobServiceResult> currentCallback;

        /// <summary>
        /// Fills each search request from SettingsRequest before the fixed parameters are added.
        /// </summary>
        APIRequestBuilder Builder;

        //Search options
        public bool FetchFullResults { get; set; }

        public string SearchPhrase { get; set; }
        public List<string> TargetGroups { get; set; }
        public List<string> Departments { get; set; }

        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public int Radius { get; set; }
        public string Postalcode { get; set; }
        public bool SortByNewest { get; set; }

        public APISettingsRequest SettingsRequest { get; set; }

        //Paging options

        public int Quantity { get; set; }
        /// <summary>
        /// Sent as the "limit" parameter; its default depends on which app is configured.
        /// </summary>
        public int Limit { get; set; }
        /// <summary>
        /// Sent as "start" and copied into each search result's Offset by convertResult.
        /// </summary>
        public int Offset { get; set; }

        public APIJobService_Impl()
        {
            Working = false;

            FetchFullResults = true;
            Quantity = 20;
            // The first page is requested with start=1.
            Offset = 1;

            if (AppConfiguration.Instance.app == AppName.ixrovex)
            {
                Limit = 250;
            }
            else
            {
                Limit = 100;
            }

            Builder = new APIRequestBuilder();
        }

        /// <summary>
        /// An aborted request completes with ResponseStatus.Aborted, which the GetJobs handler
        /// ignores, so the stored callback is not invoked; currentCallback stays set until the next
        /// GetJobs replaces it.
        /// </summary>
        public void Cancel()
        {
            if (currentRequestHandle != null)
            {
                currentRequestHandle.Abort();
            }
            currentRequestHandle = null;
            Working = false;
        }

        public void ValidateJobs(IReadOnlyList<Job> jobs, Action<APIJobServiceResult> callback)
        {
            // A null or empty list returns at once, and the callback is never called.
            if (jobs == null || jobs.Count == 0) return;

            var client = new RestClient(AppConfiguration.Instance.ApiURL + "/deleted");
            var request = new RestRequest("/", Method.GET);

            request.AddParameter("c", AppConfiguration.Instance.app == AppName.ixrovex ? "ixrovex" : "mividor");

            // Builds a bracketed id list: ids 5 and 9 give "[5,9," and then "[5,9]". The list is
            // known to be non-empty here, so Remove always drops a trailing comma.
            string ids = "[";
            foreach (var job in jobs)
            {
                ids += job.RemoteID + ",";
            }
            ids = ids.Remove(ids.Length - 1);
            ids += "]";
            request.AddParameter("ids", ids);

            client.ExecuteAsync(request, response =>
            {
                bool error = false;

                // deleted jobs contained within the response content
                List<int> deletedJobIDs = new List<int>();

                APIServiceResult_Impl result = null;

                // Http Status Code 200 means a successful result
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    error = true;
                }
                else
                {
                    // Content is the raw response data. This can be anything depending on the API.
                    JsonValue json = null;
                    try
                    {
                        json = JsonValue.Parse(response.Content);
                    }
                    catch
                    {
                        Console.WriteLine(response.Content);
                        error = true;
                    }

                    if (json == null || error)
                    {
                        error = true;
                    }
                    else
                    {
                        // Strips the outer brackets from the JSON text and parses what remains, so
                        // "[3,7]" becomes "3,7]", then "3,7", then the ids 3 and 7; for "[]",
                        // RemoveEmptyEntries yields an empty list.
                        string jsonString = json.ToString().Substring(1);
                        deletedJobIDs = jsonString.Remove(jsonString.Length - 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                    }
                }

                if (error)
                {
                    // Every failure, whether a bad status or unparsable content, is reported as
                    // NoNetwork.
                    result = new APIServiceResult_Impl(APIJobServiceResultStatus.NoNetwork);
                }
                else
                {
                    result = new APIServiceResult_Impl(APIJobServiceResultStatus.OK);
                }
                // On error this is still the empty list created above, so callers always receive a
                // list.
                result.deletedJobIDs = deletedJobIDs;
                // Call callback:
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        /// <summary>
        /// Identifies the device to the server with the cloud messaging service's name, device id
        /// and platform. Unlike GetJobs, there is no Working guard, so calls may overlap.
        /// </summary>
        public void GetNewJobs(Action<APIJobServiceResult> callback)
        {
            var client = new RestClient(AppConfiguration.Instance.ApiURL+"/getnew");
            var request = new RestRequest("/", Method.GET);

            var cloudMessaging = ServiceProvider.APICloudMessagingService();
            request.AddParameter("c", cloudMessaging.Name == AppName.ixrovex ? "ixrovex" : "mividor");
            request.AddParameter("device", cloudMessaging.DeviceID);
            request.AddParameter("devicetype", cloudMessaging.Type == DeviceType.iOS ? "ios" : "android");

            client.ExecuteAsync(request, response =>
            {
                bool error = false;
                APIServiceResult_Impl result = null;

                // Http Status Code 200 means a successful result
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    error = true;
                }
                else
                {
                    JsonValue json = null;
                    try
                    {
                        json = JsonValue.Parse(response.Content);
                    }
                    catch
                    {
                        Console.WriteLine(response.Content);
                        error = true;
                    }

                    if (json == null || error)
                    {
                        error = true;
                    }
                    else
                    {
                        result = new APIServiceResult_Impl(APIJobServiceResultStatus.OK);
                        convertResult(json, result);
                    }
                }
                if (error)
                {
                    // On success, Jobs is left as convertResult set it and may be null, because
                    // this path does not pass through reportResult.
                    result = new APIServiceResult_Impl(APIJobServiceResultStatus.NoNetwork);
                }
                // Call callback:
                if (callback != null)
                {
                    callback(result);
                }

            });
        }

        /// <summary>
        /// The callback is stored before the Working check, so a call made during an active search
        /// sends no request but redirects the pending result to the newer callback.
        /// </summary>
        public void GetJobs(Action<APIJobServiceResult> callback, bool activeUserSearch = false)
        {
            currentCallback = callback;

            if (Working)
            {
                return;
            }
            Working = true;

            var client = new RestClient(AppConfiguration.Instance.ApiURL+"/search");

            var request = new RestRequest("/", Method.GET);

            // The builder's parameters go in first, and the fixed paging and device parameters are
            // added after them.
            Builder.Populate(request, SettingsRequest);

            var cloudMessaging = ServiceProvider.APICloudMessagingService();
            request.AddParameter("c", cloudMessaging.Name == AppName.ixrovex ? "ixrovex" : "mividor");
            request.AddParameter("quantity", Quantity);
            request.AddParameter("limit", Limit);
            request.AddParameter("lang", "1");
            request.AddParameter("start", Offset);
            request.AddParameter("device", cloudMessaging.DeviceID);
            request.AddParameter("devicetype", cloudMessaging.Type == DeviceType.iOS ? "ios" : "android");
            request.AddParameter("active_user_search", activeUserSearch);

            APIServiceResult_Impl result = null;

            // The handle is kept so that Cancel can abort this request.
            currentRequestHandle = client.ExecuteAsync(request, response =>
            {
                // A request aborted by Cancel ends here, and Cancel has already cleared Working.
                if (response.ResponseStatus == ResponseStatus.Aborted)
                {
                    return;
                }
                bool error = false;

                // Http Status Code 200 means a successful result
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    error = true;
                }
                else
                {
                    // Content is the raw response data. This can be anything depending on the API.
                    JsonValue json = null;
                    try
                    {
                        json = JsonValue.Parse(response.Content);
                    }
                    catch
                    {
                        Console.WriteLine(response.Content);
                        error = true;
                    }

                    if (json == null || error)
                    {
                        error = true;
                    }
                    else
                    {
                        result = new APIServiceResult_Impl(APIJobServiceResultStatus.OK);
                        convertResult(json, result);
                    }
                }

                // Clears the handle before reporting, so a Cancel from inside the callback has
                // nothing to abort.
                currentRequestHandle = null;
                if (error)
                {
                    reportFailure(APIJobServiceResultStatus.NoNetwork);
                }
                else
                {
                    reportSuccess(result);
                }
                Working = false;
                return;
            });
        }

        /// <summary>
        /// Copies matches, the total count, the current Offset and the optional search sentence
        /// into the result; "matches" may be missing, leaving Jobs unset.
        /// </summary>
        private void convertResult(JsonValue json, APIServiceResult_Impl result)
        {
            // Jobs key may not always be set
            if (json.ContainsKey("matches"))
            {
                result.Jobs = json["matches"];
            }
            // Read without a ContainsKey check, unlike the two optional keys.
            result.AmountTotal = (int)json["total_found"];
            result.Offset = Offset;

            if (json.ContainsKey("combined_search_sentence"))
            {
                result.SearchSentence = (string)json["combined_search_sentence"];
            }
        }

        /// <summary>
        /// A null result becomes an empty OK result, so the callback always gets an object.
        /// </summary>
        private void reportSuccess(APIServiceResult_Impl result)
        {
            if (result == null)
            {
                result = new APIServiceResult_Impl(APIJobServiceResultStatus.OK);
            }
            reportResult(result);
        }

        private void reportFailure(APIJobServiceResultStatus status)
        {
            var result = new APIServiceResult_Impl(status);
            reportResult(result);
        }

        private void reportResult(APIServiceResult_Impl result)
        {
            // The callback is captured before cleanup nulls the field. The callback therefore runs
            // with Working already false and may start a new search.
            var cb = currentCallback;
            cleanup();

            // The search callback always receives a non-null Jobs array, empty when the server
            // sent no matches.
            if (result.Jobs == null)
            {
                result.Jobs = new System.Json.JsonArray();
            }

            if (cb != null)
            {
                cb(result);
            }
        }

        /// <summary>
        /// Resets all search state, so the service can accept a new GetJobs call.
        /// </summary>
        void cleanup()
        {
            currentCallback = null;
            currentRequestHandle = null;
            Working = false;
        }
    }
}
