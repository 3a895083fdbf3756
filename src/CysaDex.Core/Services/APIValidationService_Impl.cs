/*
 * Checks the API's status endpoint and reports APIGone only for 410 Gone or 404 Not Found. Any
 * other status code, including success, yields OK.
 */
using System;
using RestSharp;
using CysaDex.Core.BusinessLogic;
using System.Net;


namespace CysaDex.Core.Services
{
    public class APIValidationService_Impl : APIValidationService
    {
        public void ValidateAPI(Action<APIValidationServiceStatus> callback)
        {
            RestClient client = new RestClient(AppConfiguration.Instance.ApiURL + "/status");
            var request = new RestRequest("/");
            client.ExecuteAsync(request, response =>
            {
                APIValidationServiceStatus status = APIValidationServiceStatus.OK;
                if (response.StatusCode == HttpStatusCode.Gone || response.StatusCode == HttpStatusCode.NotFound)
                {
                    status = APIValidationServiceStatus.APIGone;
                }
                callback(status);
            });
        }
    }
}
