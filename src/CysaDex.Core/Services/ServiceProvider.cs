namespace CysaDex.Core.Services
{
	public class ServiceProvider
	{
		// Each caller gets a job service of its own, so that one request does not cancel another
		public static APIJobService APIJobService()
		{
			return new APIJobService_Impl();
		}

		/// <summary>
		/// Always the shared instance, so Name, DeviceID and Type set by the platform code are seen
		/// by the job service requests.
		/// </summary>
		public static APICloudMessagingService APICloudMessagingService()
		{
			return APICloudMessagingService_Impl.SharedInstance();
		}

		/// <summary>
		/// A new instance per call, so cancel only affects requests started through that instance.
		/// </summary>
		public static APIKeywordService APIKeywordService()
		{
			return new APIKeywordService_Impl();
		}

		public static APILocationService APILocationService()
		{
			return new APILocationService_Impl();
		}

		public static APIValidationService APIValidationService()
		{
			return new APIValidationService_Impl();
		}
	}
}
