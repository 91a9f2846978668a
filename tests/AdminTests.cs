using System.Net;
using Xunit;

namespace Tests
{
    public class AdminTests
    {
        readonly Site admin = new Site();

        public AdminTests() => Assert.Equal("/Admin_Panel/Index_Admin", admin.Login("admin@cts.example", "admin123"));

        [Fact]
        public void ApprovingAnAddRequestLetsTheDepartmentLogIn()
        {
            string email = Site.FileRequest("Parks");
            string id = admin.RequestId(email);
            Assert.Contains(email, admin.Page("/Admin_Panel/viewRequest?request_id=" + id));
            Assert.Equal("/Admin_Panel/Index_Admin", admin.Get("/Admin_Panel/approve?request_id=" + id).Headers.Location.OriginalString);
            Assert.DoesNotContain(email, admin.Page("/Admin_Panel/admin_share"));
            Assert.Equal("/Department_Panel", new Site().Login(email, "12345"));
        }

        [Fact]
        public void DiscardRemovesTheRequestWithoutADepartment()
        {
            string email = Site.FileRequest("Parks");
            admin.Get("/Admin_Panel/discard?request_id=" + admin.RequestId(email));
            Assert.DoesNotContain(email, admin.Page("/Admin_Panel/Index_Admin"));
            Assert.Equal("/", new Site().Login(email, "12345"));
        }

        [Fact]
        public void SearchAnswersMatchingComplaintsAsJson()
        {
            Assert.Contains("\"subject\":\"Deep pothole\"", admin.Page("/Admin_Panel/GetData?i=ROUNDABOUT"));
            Assert.Equal("[]", admin.Page("/Admin_Panel/GetData?i=nowhere-to-be-found"));
            Assert.Equal("", admin.Page("/Admin_Panel/GetData?i="));
        }

        [Fact]
        public void CommentShowsAndNotifiesTheCitizen()
        {
            int before = admin.Notifications(1, 2);
            string text = Site.Unique("Crew sent ");
            var response = admin.Post("/Admin_Panel/PostComment", ("text", text), ("id", "2"), ("id1", "1"));
            Assert.Equal("/Admin_Panel/PostCommentAdmin/2", response.Headers.Location.OriginalString);
            string page = admin.Page("/Admin_Panel/PostCommentAdmin/2");
            Assert.Contains(text, page);
            Assert.Contains("Posted by Ali Raza", page);
            Assert.Equal(before + 1, admin.Notifications(1, 2));
        }

        [Fact]
        public void ChartAndDetailShowTheSeededFigures()
        {
            string chart = admin.Page("/Admin_Panel/barChart");
            Assert.Contains("Water,Electricity,Roads", chart);
            Assert.Contains("12,9,5", chart);
            Assert.Contains("7,4,5", chart);
            Assert.Contains("Street lights off", admin.Page("/Admin_Panel/Showdetail/2"));
        }

        [Fact]
        public void ProfileUpdateIsStoredWithItsPhoto()
        {
            string city = Site.Unique("City");
            string photo = Site.Unique("admin") + ".png";
            admin.PostMultipart("/Admin_Panel/Update_Ad", photo, ("name", "Site Admin"), ("passowrd", "admin123"), ("secondary_email", "a2@test.example"),
                ("phone", "0300"), ("houseNo", "1"), ("street", "Main"), ("city", city), ("image", "yes"));
            string page = admin.Page("/Admin_Panel/UpdateProfile");
            Assert.Contains(city, page);
            Assert.Contains(photo, page);
            Assert.Equal(HttpStatusCode.OK, admin.Get("/Data/" + photo).StatusCode);
        }
    }
}
