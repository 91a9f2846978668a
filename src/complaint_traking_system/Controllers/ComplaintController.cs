/*
 * Renders a complaint form, stamps each posted complaint with the current local date and time as
 * text before passing it to the injected IHome, and lists every complaint read directly from a new
 * CTSEntities4 context.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using complaint_traking_system.Models;
namespace complaint_traking_system.Controllers
{
    public class ComplaintController : Controller
    {
        public static Boolean isLogin;
        private IHome obj;
        public ComplaintController(IHome i)
        {
            this.obj = i;
        }

        public ActionResult Complaints()
        {
            return View();
        }

        public ActionResult Complaints2(Complaint obj1)
        {
            DateTime myDateTime = System.DateTime.Now;
            // Takes the first short-date and short-time pattern of the current culture.
            string date = myDateTime.GetDateTimeFormats('d')[0];
            string time = myDateTime.GetDateTimeFormats('t')[0];
            obj1.date = date;
            obj1.time = time;
            // If postComplaint returns false, the Index view is rendered instead.
            if (obj.postComplaint(obj1))
            {
                return View();
            }
            return View("Index");
        }
        public ActionResult showComplaints()
        {
            CTSEntities4 a = new CTSEntities4();
            return View(a.Complaints.ToList());

        }
   
    }
}
