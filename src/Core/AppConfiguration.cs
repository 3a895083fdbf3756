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
                if (this.app == AppName.Ixrovex)
                {
                    return "https://api.jobs-primary.example/v3/de/jobapp";
                }
                
                return "https://api.jobs-secondary.example/v3/de/jobapp";
            }
        }

        public void Init(DeviceType platform, AppName app)
        {
            this.platform = platform;
            this.app = app;
        }
    }
}
