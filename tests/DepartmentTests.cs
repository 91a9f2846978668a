/*
 * Exercises the department panel. Each test begins with NewDepartment, which files a request, has
 * the admin approve it, and logs this client in with the mailed password, so each test works on a
 * fresh department. The checks cover the dashboard, the department's own complaint list, a comment
 * with its mobile notification, a profile update, and a delete request that locks the department
 * out once approved.
 */
using Xunit;

namespace Tests
{
    public class DepartmentTests
    {
        readonly Site department = new Site();

        [Fact]
        public void DashboardShowsTheDepartmentAndItsComplaints()
        {
            department.NewDepartment("Water");
            Assert.Contains("Welcome Water", department.Page("/Department_Panel/Index"));
            Assert.Contains("Burst water pipe", department.Page("/Department_Panel/dEPIndex"));
            string own = department.Page("/Department_Panel/ComplaintsDepartment");
            Assert.Contains("Burst water pipe", own);
            // The seeded pothole complaint must be missing, so this list holds only complaints
            // tied to the logged-in department.
            Assert.DoesNotContain("Deep pothole", own);
        }

        [Fact]
        public void CommentLandsOnPostCommentDepWithItsNotification()
        {
            department.NewDepartment("Roads");
            // Counts user 1's notifications naming complaint 3 and expects one more after the
            // comment.
            int before = department.Notifications(1, 3);
            string text = Site.Unique("Filled ");
            var response = department.Post("/Department_Panel/PostComment", ("text", text), ("id", "3"), ("id1", "1"));
            Assert.Equal("/Department_Panel/PostCommentDep/3", response.Headers.Location.OriginalString);
            // The comment page shows the department's name in bold as the author.
            Assert.Contains("<b>Roads</b>", department.Page("/Department_Panel/PostCommentDep/3"));
            Assert.Contains(text, department.Page("/Department_Panel/PostCommentDep/3"));
            Assert.Equal(before + 1, department.Notifications(1, 3));
        }

        [Fact]
        public void ProfileUpdateShowsOnViewProfileUnderTheNewEmail()
        {
            department.NewDepartment("Sewerage");
            string email = Site.Unique("moved") + "@test.example";
            department.Post("/Department_Panel/Update_Dep", ("name", "Sewerage Board"), ("email", email), ("password", "12345"),
                ("secondary_email", "s2@test.example"), ("phone", "0300"), ("place", "Ravi Road"), ("city", "Lahore"), ("image", "s.png"));
            // The session stays valid after Update_Dep changes the login email, and ViewProfile
            // must show the new name and email.
            string page = department.Page("/Department_Panel/ViewProfile");
            Assert.Contains("Sewerage Board", page);
            Assert.Contains(email, page);
            Assert.Contains("Sewerage Board", department.Page("/Department_Panel/UpdateProfile"));
        }

        [Fact]
        public void ApprovedDeleteRequestRemovesTheDepartment()
        {
            var (email, password) = department.NewDepartment("Transport");
            Assert.Contains("Send delete request", department.Page("/Department_Panel/DeleteProfile"));
            department.Post("/Department_Panel/DeleteProfile");
            var admin = new Site();
            admin.Login("admin@cts.example", "admin123");
            // A dashboard row lists the request type, the department name and then its email.
            // Matches treats the dots in the email as any character.
            Assert.Matches("<td>Delete Request</td><td>Transport</td><td>" + email, admin.Page("/Admin_Panel/Index_Admin"));
            admin.Get("/Admin_Panel/approve?request_id=" + admin.RequestId(email));
            // After the delete is approved, the old credentials only redirect home.
            Assert.Equal("/", new Site().Login(email, password));
        }
    }
}
