/*
 * Drives the admin panel over HTTP as the seeded admin account. xUnit builds a new instance for
 * every test, so the constructor logs in each time and checks the redirect to the dashboard. The
 * tests approve or discard department requests, search complaints as JSON, comment and count the
 * citizen's notifications, read the chart and detail pages, and upload profile photos. They depend
 * on seeded rows such as complaint 2 and user 1, and on the mail log for passwords.
 */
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
            // After approval the request drops out of this page's list. The new department is
            // refused with a guessed 12345 and gets in only with the mailed password.
            Assert.DoesNotContain(email, admin.Page("/Admin_Panel/admin_share"));
            Assert.Equal("/", new Site().Login(email, "12345"));
            Assert.Equal("/Department_Panel", new Site().Login(email, Site.MailedPassword(email)));
        }

        [Fact]
        public void DiscardRemovesTheRequestWithoutADepartment()
        {
            string email = Site.FileRequest("Parks");
            admin.Get("/Admin_Panel/discard?request_id=" + admin.RequestId(email));
            Assert.DoesNotContain(email, admin.Page("/Admin_Panel/Index_Admin"));
            // Invalid Email from Forget Password shows that no account was made from the discarded
            // request.
            Assert.Contains("Invalid Email", admin.Post("/Home/ForgetPassword", ("email", email), ("semail", "second." + email)).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void SearchAnswersMatchingComplaintsAsJson()
        {
            Assert.Contains("\"subject\":\"Deep pothole\"", admin.Page("/Admin_Panel/GetData?i=ROUNDABOUT"));
            Assert.Equal("[]", admin.Page("/Admin_Panel/GetData?i=nowhere-to-be-found"));
            // An empty term gives an empty body, not an empty JSON array.
            Assert.Equal("", admin.Page("/Admin_Panel/GetData?i="));
        }

        [Fact]
        public void CommentShowsAndNotifiesTheCitizen()
        {
            // Counts user 1's notifications naming complaint 2, so the comment must add exactly
            // one.
            int before = admin.Notifications(1, 2);
            string text = Site.Unique("Crew sent ");
            // id is the complaint and id1 the commenter id that the form posts, and the redirect
            // returns to that complaint's comment page.
            var response = admin.Post("/Admin_Panel/PostComment", ("text", text), ("id", "2"), ("id1", "99"));
            Assert.Equal("/Admin_Panel/PostCommentAdmin/2", response.Headers.Location.OriginalString);
            string page = admin.Page("/Admin_Panel/PostCommentAdmin/2");
            Assert.Contains(text, page);
            // The author shown is the admin's name, even though id1 was posted as 99.
            Assert.Contains("Posted by Ali Raza", page);
            Assert.Equal(before + 1, admin.Notifications(1, 2));
        }

        [Fact]
        public void ChartAndDetailShowTheSeededFigures()
        {
            string chart = admin.Page("/Admin_Panel/barChart");
            Assert.Contains("Water,Electricity,Roads", chart);
            // Both number series follow the same category order as the labels above.
            Assert.Contains("12,9,5", chart);
            Assert.Contains("7,4,5", chart);
            Assert.Contains("Street lights off", admin.Page("/Admin_Panel/Showdetail/2"));
        }

        [Fact]
        public void ProfileUpdateIsStoredWithItsPhoto()
        {
            string city = Site.Unique("City");
            // Posts the profile form with the given upload file name and returns the refreshed
            // profile page.
            string Update(string photo)
            {
                admin.PostMultipart("/Admin_Panel/Update_Ad", photo, ("name", "Site Admin"), ("passowrd", "admin123"), ("secondary_email", "a2@test.example"),
                    ("phone", "0300"), ("houseNo", "1"), ("street", "Main"), ("city", city), ("image", "yes"));
                return admin.Page("/Admin_Panel/UpdateProfile");
            }
            string page = Update("admin.png");
            Assert.Contains(city, page);
            // Reads the stored photo name, a run of word characters ending in .png, which must
            // then be served under /Data/.
            string stored = System.Text.RegularExpressions.Regex.Match(page, "Photo: (\\w+\\.png)</p>").Groups[1].Value;
            Assert.Equal(HttpStatusCode.OK, admin.Get("/Data/" + stored).StatusCode);
            // An .html upload leaves the photo name empty, so the label runs straight into </p>.
            Assert.Contains("Photo: </p>", Update("admin.html"));
        }
    }
}
