/*
 * Posts a complaint through the web form without logging in. The test checks that the form shows a
 * subject field, the reply says it was posted, and the unique subject appears in both the
 * complaint list and the home page.
 */
using Xunit;

namespace Tests
{
    public class ComplaintTests
    {
        [Fact]
        public void PostedComplaintShowsInTheListAndOnTheHomePage()
        {
            var site = new Site();
            Assert.Contains("name=\"subject\"", site.Page("/Complaint/Complaints"));
            string subject = Site.Unique("Broken bench ");
            var response = site.Post("/Complaint/Complaints2", ("subject", subject), ("detail", "In the park"), ("status", "Pending"),
                ("cat_id", "1"), ("d_id", "1"), ("u_id", "1"), ("lat", "31.5"), ("longitude", "74.3"));
            Assert.Contains("has been posted", response.Content.ReadAsStringAsync().Result);
            Assert.Contains(subject, site.Page("/Complaint/showComplaints"));
            Assert.Contains(subject, site.Page("/"));
        }
    }
}
