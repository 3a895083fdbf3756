using System.Linq;
using Xunit;

namespace AppTests
{
    // J1: the launcher starts the app
    public class StartTests
    {
        [Fact]
        public void TheLauncherOpensTheSearchMaskWithTheBrandsChoices()
        {
            using var phone = new Phone();
            var host = phone.Start();

            Assert.Equal("MainActivity", phone.Top);
            Assert.Equal("Technik", phone.Text("departmentButtonLabel[4]"));
            Assert.Equal(1, host.Prefs("cysadex").GetInt("app_opened_counter", 0));
            Assert.Equal(1, phone.Requests("GET /status"));
            Assert.StartsWith("stub-registration-", host.Prefs("gcm_prefs").GetString("key_registration_id", ""));
            phone.Until(() => phone.Text("ProgressAndNumJobsText") == "30 Jobs ansehen");
        }
    }
}
