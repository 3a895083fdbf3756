/*
 * Holds one process-wide configuration object, filled by Init with the platform and app, and
 * derives the API base URL from it. ApiURL is recomputed on every read: a non-empty JOBAPP_API_URL
 * wins, and otherwise the app value picks one of two fixed URLs.
 */
namespace CysaDex.Core.BusinessLogic
{
    public class AppConfiguration
    {
        private static AppConfiguration _instance = new AppConfiguration();
        public static AppConfiguration Instance { get { return _instance; } }

        public DeviceType platform;
        public AppName app;

        public string ApiURL
        {
            get
            {
                // JOBAPP_API_URL points the app at another server, such as the job API stand-in on this machine
                string overrideURL = System.Environment.GetEnvironmentVariable("JOBAPP_API_URL");
                if (!string.IsNullOrEmpty(overrideURL))
                {
                    return overrideURL;
                }

                if (this.app == AppName.ixrovex)
                {
                    return "https://api.jobs-primary.example/v3/de/jobapp";
                }
                
                return "https://api.jobs-secondary.example/v3/de/jobapp";
            }
        }

        /// <summary>
        /// Call this before reading ApiURL, because until then app holds the enum's default value,
        /// which decides the URL.
        /// </summary>
        public void Init(DeviceType platform, AppName app)
        {
            this.platform = platform;
            this.app = app;
        }
    }
}
