/*
 * Checks the public home page and the flows it starts: the seeded complaint list, the membership
 * table in the SQLite file, login routing for each account kind, citizen registration with photo
 * upload, department requests, Forget Password mail and the contact form. Mail is checked by
 * polling the mail log file through Site.MailArrived.
 */
using System.Net;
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
        public void MembershipFilterLeavesItsTableInTheDatabase()
        {
            new Site().Page("/");
            // Loading the home page first lets the global membership filter run. Then the sqlite3
            // tool, which must be on the PATH, prints the stored CREATE statement for UserProfile
            // from the site's database file.
            var sqlite = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sqlite3",
                new[] { System.IO.Path.Combine(Site.Root, "src/complaint_traking_system/App_Data/cts.db"), "SELECT sql FROM sqlite_master WHERE name = 'UserProfile'" }) { RedirectStandardOutput = true });
            Assert.Contains("UserId", sqlite.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void LoginSendsEachAccountToItsPanelAndAWrongOneHome()
        {
            Assert.Equal("/Admin_Panel/Index_Admin", new Site().Login("admin@cts.example", "admin123"));
            Assert.Equal("/Department_Panel", new Site().Login("water@cts.example", "12345"));
            Assert.Equal("/", new Site().Login("admin@cts.example", "wrong"));
            // Empty credentials also redirect home rather than failing.
            Assert.Equal("/", new Site().Login("", ""));
        }

        /// <summary>
        /// Reads the stored photo name from the profile page. \S* also matches an empty name, which
        /// is how a refused upload shows.
        /// </summary>
        static string Photo(Site citizen) =>
            System.Text.RegularExpressions.Regex.Match(citizen.Page("/User_Panel/ViewProfile"), "Photo: (\\S*)</p>").Groups[1].Value;

        [Fact]
        public void RegisteredCitizenLogsInAndThePhotoLandsInDataUnderItsOwnName()
        {
            var site = new Site();
            var other = new Site();
            string photo = Site.Unique("photo") + ".png";
            site.NewCitizen("Zara", photo);
            other.NewCitizen("Zoya", photo);
            // Two citizens upload the same file name and must get different stored names, so one
            // upload cannot replace the other.
            Assert.NotEqual(Photo(site), Photo(other));
            Assert.Equal(HttpStatusCode.OK, site.Get("/Data/" + Photo(site)).StatusCode);
            // NewCitizen logs this client in as the new citizen, whose .html upload leaves the
            // profile without a photo.
            other.NewCitizen("Hana", "note.html");
            Assert.Equal("", Photo(other));
        }

        [Fact]
        public void RegistrationWithMismatchedPasswordsAndARequestWithEmptyFieldsSaveNothing()
        {
            var site = new Site();
            string email = Site.Unique("citizen") + "@test.example";
            site.PostMultipart("/Home/add", "p.png", ("name", "Mis"), ("email", email), ("email1", "second." + email), ("ph", "0300"),
                ("password", "secret1"), ("repassword", "secret2"), ("image", "yes"));
            // password and repassword differ, so no account may exist and the login falls back
            // home.
            Assert.Equal("/", site.Login(email, "secret1"));
            string dep = Site.Unique("dep") + "@test.example";
            // The request has empty secondary email, phone, city and place, so it must not reach
            // the admin dashboard.
            site.PostMultipart("/Home/addDep", "dep.png", ("depname", "Empty"), ("depemail", dep), ("secemail", ""), ("mobno", ""), ("depcity", ""), ("place", ""), ("image", "yes"));
            site.Login("admin@cts.example", "admin123");
            Assert.DoesNotContain(dep, site.Page("/Admin_Panel/Index_Admin"));
        }

        [Fact]
        public void DepartmentRequestReachesTheAdminDashboard()
        {
            string email = Site.FileRequest("Gas");
            var admin = new Site();
            admin.Login("admin@cts.example", "admin123");
            Assert.Matches("<td>Add Request</td><td>Gas</td><td>" + email, admin.Page("/Admin_Panel/Index_Admin"));
        }

        [Fact]
        public void ForgottenPasswordIsMailedToTheSecondaryEmail()
        {
            var site = new Site();
            string email = site.NewCitizen("Forgetful");
            // Forget Password mails the password to the secondary address given in semail.
            Assert.Contains("Password is sent", site.Post("/Home/ForgetPassword", ("email", email), ("semail", "second." + email)).Content.ReadAsStringAsync().Result);
            Assert.True(Site.MailArrived("To: second." + email));
            // A seeded department account is looked up the same way.
            site.Post("/Home/ForgetPassword", ("email", "water@cts.example"), ("semail", "water.backup@cts.example"));
            Assert.True(Site.MailArrived("To: water.backup@cts.example"));
            Assert.Contains("Invalid Email", site.Post("/Home/ForgetPassword", ("email", "nobody@test.example"), ("semail", "x@test.example")).Content.ReadAsStringAsync().Result);
            string twin = Site.Unique("twin") + "@test.example", password = Site.Unique("pw");
            // The twin reuses the first citizen's secondary email but has its own primary email
            // and a unique password.
            site.PostMultipart("/Home/add", "t.png", ("name", "Twin"), ("email", twin), ("email1", "second." + email), ("ph", "0300"),
                ("password", password), ("repassword", password), ("image", "yes"));
            site.Post("/Home/ForgetPassword", ("email", twin), ("semail", "second." + email));
            // The mail must carry the twin's password, so the lookup matches on the primary email
            // and not on the secondary one alone.
            Assert.True(Site.MailArrived("Your Password is " + password));
        }

        [Fact]
        public void ContactMessageReachesTheHelpDesk()
        {
            string comment = Site.Unique("hello desk ");
            var response = new Site().Post("/Home/ContactUs", ("email", "visitor@test.example"), ("comment", comment));
            // A valid message redirects home, and its comment text must appear in the mail log.
            Assert.Equal("/", response.Headers.Location.OriginalString);
            Assert.True(Site.MailArrived("Comment : " + comment));
            var visitor = new Site();
            visitor.Post("/Home/ContactUs", ("email", "not-an-email"), ("comment", comment));
            // The error appears on the visitor's next home page load, which uses the same client
            // and its cookies.
            Assert.Contains("Email is Incorrect", visitor.Page("/"));
        }
    }
}
