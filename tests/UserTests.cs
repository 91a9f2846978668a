/*
 * Exercises the citizen panel. xUnit builds a new instance, and so a new client, for every test,
 * and each test first registers and logs in a fresh citizen through NewCitizen. The checks cover
 * the dashboard, sharing and detail pages, commenting on complaint 1, a profile update and search
 * by one word.
 */
using Xunit;

namespace Tests
{
    public class UserTests
    {
        readonly Site citizen = new Site();

        [Fact]
        public void DashboardShowsTheCitizenAndTheComplaints()
        {
            citizen.NewCitizen("Hina");
            string page = citizen.Page("/User_Panel/Index");
            Assert.Contains("Welcome Hina", page);
            Assert.Contains("Street lights off", page);
            Assert.Contains("Welcome Hina", citizen.Page("/User_Panel/user_share"));
            Assert.Contains("Jail Road", citizen.Page("/User_Panel/Showdetail/2"));
        }

        [Fact]
        public void CommentShowsOnPostCommentUserWithItsNotification()
        {
            var other = new Site();
            other.NewCitizen("Other");
            // The commenter id comes from another citizen's comment form, so the id1 posted below
            // belongs to someone else.
            string id = other.CommenterId("/User_Panel/PostCommentUser/1");
            citizen.NewCitizen("Bilal");
            int before = citizen.Notifications(1, 1);
            string text = Site.Unique("Same here ");
            var response = citizen.Post("/User_Panel/PostComment", ("text", text), ("id", "1"), ("id1", id));
            Assert.Equal("/User_Panel/PostCommentUser/1", response.Headers.Location.OriginalString);
            // Despite that id1, the page must show this citizen's name in bold before the text.
            Assert.Matches("<b>Bilal</b>.*" + text, citizen.Page("/User_Panel/PostCommentUser/1"));
            // User 1's notifications naming complaint 1 must rise by exactly one.
            Assert.Equal(before + 1, citizen.Notifications(1, 1));
        }

        [Fact]
        public void ProfileUpdateShowsOnViewProfile()
        {
            citizen.NewCitizen("Sana");
            string email = Site.Unique("moved") + "@test.example";
            var response = citizen.Post("/User_Panel/Update2", ("name", "Sana Khan"), ("email", email), ("phone_", "0311"),
                ("password", "secret1"), ("secondary_email", "s2@test.example"));
            // Update2 answers with a page already showing the new name, and ViewProfile then shows
            // the new phone and email.
            Assert.Contains("Sana Khan", response.Content.ReadAsStringAsync().Result);
            Assert.Contains("0311", citizen.Page("/User_Panel/ViewProfile"));
            Assert.Contains(email, citizen.Page("/User_Panel/ViewProfile"));
        }

        [Fact]
        public void SearchFindsAComplaintByAWordOfItsSubject()
        {
            citizen.NewCitizen("Asad");
            // One word of the subject is enough for GetData to return the complaint as JSON.
            Assert.Contains("\"subject\":\"Street lights off\"", citizen.Page("/User_Panel/GetData?i=lights"));
        }
    }
}
