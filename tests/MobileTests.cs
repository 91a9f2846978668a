/*
 * Covers the two mobile back ends. The separate services application, reached through
 * Site.Services, takes JSON bodies for SignUp, SignIn, Register and Notification. The web site's
 * Mobile controller takes a JSON string inside a form field. The last test ties them together: a
 * user signed up through the web endpoint files a complaint, the admin comments on it, and both
 * the services notification list and the web notification feed must report the comment.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class MobileTests
    {
        readonly Site app = new Site();

        /// <summary>
        /// Posts a sign-up with a fixed name and phone and returns the raw reply. Email and
        /// password are pasted into the JSON as they are, so they must not contain quotes.
        /// </summary>
        string SignUp(string email, string password) =>
            app.PostJson(Site.Services + "/api/SignUp", "{\"name\":\"Nadia\",\"email\":\"" + email + "\",\"password\":\"" + password + "\",\"phone\":\"0300\"}").Content.ReadAsStringAsync().Result;

        [Fact]
        public void ServicesSignUpThenSignIn()
        {
            string email = Site.Unique("nadia") + "@test.example";
            string signUp = SignUp(email, "secret12");
            Assert.Contains("You have successfully signed up", signUp);
            // Neither reply may echo the password back.
            Assert.DoesNotContain("secret12", signUp);
            string signIn = app.PostJson(Site.Services + "/api/SignIn", "{\"email\":\"" + email + "\",\"password\":\"secret12\"}").Content.ReadAsStringAsync().Result;
            Assert.Contains("You have successfully signed in", signIn);
            Assert.DoesNotContain("secret12", signIn);
            Assert.Contains("Invalid Username or password", app.PostJson(Site.Services + "/api/SignIn", "{\"email\":\"" + email + "\",\"password\":\"wrong12\"}").Content.ReadAsStringAsync().Result);
            // A body with no password is refused as a null field.
            Assert.Contains("Fields cannot be null", app.PostJson(Site.Services + "/api/SignIn", "{\"email\":\"" + email + "\"}").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ServicesSignUpRefusesEachBadInput()
        {
            Assert.Contains("Fields cannot be null", app.PostJson(Site.Services + "/api/SignUp", "{\"email\":\"nadia@test.example\"}").Content.ReadAsStringAsync().Result);
            // A three-letter password gets the length message, while the eight-letter secret12
            // passes elsewhere.
            Assert.Contains("Password must be greater than 6 letters", SignUp("nadia@test.example", "123"));
            Assert.Contains("You have entered Invalid email", SignUp("not-an-email", "secret12"));
            string email = Site.Unique("twice") + "@test.example";
            SignUp(email, "secret12");
            // The second sign-up with the same email is refused.
            Assert.Contains("Username/Email already exists", SignUp(email, "secret12"));
        }

        [Fact]
        public void ServicesRegisterShowsOnTheHomePageAndRefusesANullSubject()
        {
            string subject = Site.Unique("Open manhole ");
            // The reply JSON must say Success. The subject must then show on the web home page, so
            // both applications see the same complaints.
            string answer = app.PostJson(Site.Services + "/api/Register", "{\"subject\":\"" + subject + "\",\"detail\":\"On Ferozepur Road\",\"status\":\"Pending\",\"u_id\":1,\"d_id\":3,\"cat_id\":3,\"lat\":31.4,\"longitude\":74.3}").Content.ReadAsStringAsync().Result;
            Assert.Contains("\"status\":\"Success\"", answer);
            Assert.Contains(subject, app.Page("/"));
            // A body without subject is refused as a null field.
            Assert.Contains("Fields cannot be null", app.PostJson(Site.Services + "/api/Register", "{\"detail\":\"no subject\"}").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void WebSignUpLoginAndComplaintComeBackWithTheirNotifications()
        {
            string email = Site.Unique("omar") + "@test.example";
            string user = app.Post("/Mobile/sign_up", ("mobile_user", "{\"name\":\"Omar\",\"phone\":\"0300\",\"email\":\"" + email + "\",\"password\":\"omarpass\"}")).Content.ReadAsStringAsync().Result;
            // sign_up answers the stored user as JSON, and its u_id is kept for the later calls.
            int uid = int.Parse(Regex.Match(user, "\"u_id\":(\\d+)").Groups[1].Value);
            Assert.Contains("\"u_id\":" + uid, app.Post("/Mobile/Login", ("mobile_user", "{\"email\":\"" + email + "\",\"password\":\"omarpass\"}")).Content.ReadAsStringAsync().Result);
            // A wrong password gets an empty body here, unlike the message the services SignIn
            // returns.
            Assert.Equal("", app.Post("/Mobile/Login", ("mobile_user", "{\"email\":\"" + email + "\",\"password\":\"wrong\"}")).Content.ReadAsStringAsync().Result);
            // A user just created has no notifications yet.
            Assert.Contains("No Notifications Found", app.Page(Site.Services + "/api/Notification?uid=" + uid));

            string subject = Site.Unique("Garbage pile ");
            string stored = app.Post("/Mobile/register_complaint", ("complaint_obj", "{\"subject\":\"" + subject + "\",\"detail\":\"Behind the market\",\"status\":\"Pending\",\"date\":\"1.12.2026\",\"time\":\"9:00 AM\",\"u_id\":" + uid + ",\"d_id\":1,\"cat_id\":1,\"lat\":31.5,\"longitude\":74.3}")).Content.ReadAsStringAsync().Result;
            // The complaint travels as a JSON string in complaint_obj, and the reply is the JSON
            // string "Success", quotes included.
            Assert.Equal("\"Success\"", stored);
            // The complaint's id is found by searching its unique subject through GetData.
            int complaintId = int.Parse(Regex.Match(app.Page("/Admin_Panel/GetData?i=" + subject), "\"complaint_id\":(\\d+)").Groups[1].Value);

            var admin = new Site();
            admin.Login("admin@cts.example", "admin123");
            admin.Post("/Admin_Panel/PostComment", ("text", "Noted"), ("id", complaintId.ToString()), ("id1", "1"));
            // The admin's comment must appear in the services list and exactly once in the web
            // feed for this user and complaint.
            Assert.Contains("has commented on your complaint id " + complaintId, app.Page(Site.Services + "/api/Notification?uid=" + uid));
            Assert.Equal(1, app.Notifications(uid, complaintId));
        }
    }
}
