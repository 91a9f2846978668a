using Xunit;

namespace Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomePageListsTheComplaints()
        {
            string page = new Site().Page("/");
            Assert.Contains("Burst water pipe", page);
            Assert.Contains("Deep pothole", page);
        }

        [Fact]
        public void LoginSendsEachAccountToItsPanelAndAWrongOneHome()
        {
            Assert.Equal("/Admin_Panel/Index_Admin", new Site().Login("admin@cts.example", "admin123"));
            Assert.Equal("/Department_Panel", new Site().Login("water@cts.example", "12345"));
            Assert.Equal("/", new Site().Login("admin@cts.example", "wrong"));
            Assert.Equal("/", new Site().Login("", ""));
        }
    }
}
