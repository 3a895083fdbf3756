/*
 * Registers and unregisters this device for push notifications with the configured API, and can
 * ask the server to send a push. Each public call builds a JSON POST body from the SettingsRequest
 * map plus device fields, sends it asynchronously through RestSharp, and reports success to an
 * optional callback. The Working flag and currentRequestHandle are shared by all three calls, so
 * only one request runs at a time. DeviceID, PushID, Type and Name should be set before calling.
 */
using System;
using RestSharp;
using System.Security.Cryptography;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Services
{
	public class APICloudMessagingService_Impl : APICloudMessagingService 
	{
		/// <summary>
		/// Instance returned by SharedInstance; the public constructor still allows separate
		/// instances, each with its own Working flag.
		/// </summary>
		private static APICloudMessagingService_Impl _apiCloudMessagingServiceImp = new APICloudMessagingService_Impl ();

		/// <summary>
		/// Handle of the request in flight, or null when idle; each response callback clears it.
		/// </summary>
		private RestSharp.RestRequestAsyncHandle currentRequestHandle;
		private APIRequestBuilder Builder;
		public static APICloudMessagingService_Impl SharedInstance()
		{
			return _apiCloudMessagingServiceImp;
		}

		public  bool Working { get; set;}
		public  APISettingsRequest SettingsRequest { get; set;}

		public string PushID { get; set;}
		public string DeviceID { get; set;}

		public DeviceType Type { get; set;}
		public AppName Name { get; set;}



		#region Public methods and Properties

		public APICloudMessagingService_Impl()
		{
			Working = false;
			Builder = new APIRequestBuilder ();
		}

		/// <summary>
		/// Resets Working even when no request is running, so the next call can proceed.
		/// </summary>
		public void Cancel()
		{
			if (currentRequestHandle != null)
				currentRequestHandle.Abort ();

			currentRequestHandle = null;
			Working = false;
		}

		public void TriggerNotification (System.Action<bool> callback, int delayInSeconds=0,string pushJobsNewerThan="2015-12-12 10:00:00")
		{
			// A call made while another request is pending returns at once, and its callback is
			// never invoked.
			if (Working)
				return;

			Working = true;

			var client = new RestClient (AppConfiguration.Instance.ApiURL + "/triggerpush");
			var request = new RestRequest ("/", Method.POST);
			request.RequestFormat = DataFormat.Json;

			var parameters = Builder.RequestMap (SettingsRequest);

			// Any Name other than ixrovex is sent as mividor, and any Type other than iOS is sent
			// as android.
			parameters.Add ("c", Name == AppName.ixrovex ? "ixrovex" : "mividor");
			parameters.Add ("device", DeviceID);
			parameters.Add ("pushid", PushID);
			parameters.Add ("devicetype", Type == DeviceType.iOS ? "ios" : "android");

			// A zero delay leaves the field out entirely; a delay of 30 is sent as the string
			// "30".
			if (delayInSeconds != 0)
				parameters.Add ("delay", string.Format("{0}",delayInSeconds));
			parameters.Add ("push_jobs_newer_than", pushJobsNewerThan);
			
			request.AddBody (parameters);

			currentRequestHandle = client.ExecuteAsync (request, (response) => {
				// Both 200 and 203 count as success here, while Unsubscribe accepts only 200.
				var noerror = response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NonAuthoritativeInformation;

				if (noerror)
					Console.WriteLine ("triggertest succeeded, device token: " + DeviceID);
				else 
					Console.WriteLine ("triggertest failed, device token: " + DeviceID);

				Console.WriteLine ("status code: " + response.StatusCode);

				// Cleared before the callback runs, so the callback may start another request.
				currentRequestHandle = null;
				Working = false;

				if (callback != null)
					callback (noerror);

			});
		}

		public void Subscribe (System.Action<bool> callback, string systemVersion)
		{
			if (Working)
				return;

			Working = true;

			var client = new RestClient (AppConfiguration.Instance.ApiURL + "/addpush");
			var request = new RestRequest ("/", Method.POST);
			request.RequestFormat = DataFormat.Json;

			var parameters = Builder.RequestMap (SettingsRequest);

			parameters.Add ("c", Name == AppName.ixrovex ? "ixrovex" : "mividor");
			parameters.Add ("device", DeviceID);
			parameters.Add ("pushid", PushID);
			parameters.Add ("devicetype", Type == DeviceType.iOS ? "ios" : "android");

			// Unlike TriggerNotification, no delay or job date is sent; the system version is sent
			// instead.
			parameters.Add ("version", systemVersion);


			request.AddBody (parameters);

			currentRequestHandle = client.ExecuteAsync (request, (response) => {
				var noerror = response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NonAuthoritativeInformation;

				if (!noerror)
					Console.WriteLine ("Sending test push notificaton failed");
				else 
					Console.WriteLine ("Test push was sent to device id: " + DeviceID);

				currentRequestHandle = null;
				Working = false;

				if (callback != null)
					callback (noerror);

			});
		}

		public void Unsubscribe (System.Action<bool> callback)
		{
			if (Working)
				return;

			Working = true;

			var client = new RestClient (AppConfiguration.Instance.ApiURL + "/pushstatus");
			var request = new RestRequest ("/", Method.POST);
			request.RequestFormat = DataFormat.Json;

			var parameters = Builder.RequestMap (SettingsRequest);

			parameters.Add ("c", Name == AppName.ixrovex ? "ixrovex" : "mividor");
			parameters.Add ("device", DeviceID);
			parameters.Add ("devicetype", Type == DeviceType.iOS ? "ios" : "android");
			// Unsubscribing posts status 0 to /pushstatus, and unlike the other two calls it does
			// not send pushid.
			parameters.Add ("status", "0");

			request.AddBody (parameters);

			currentRequestHandle = client.ExecuteAsync (request, (response) => {
				var noerror = response.StatusCode == System.Net.HttpStatusCode.OK;

				if (noerror){
					Console.WriteLine ("Unsubscribe succeeded for device id: " + DeviceID);
				}
				else{
					Console.WriteLine ("Unsubscribe failed with status " + response.StatusCode + ", for device id: " + DeviceID);
				}

				currentRequestHandle = null;
				Working = false;

				if (callback != null)
					callback (noerror);

			});
		}

		#endregion


	}
}
