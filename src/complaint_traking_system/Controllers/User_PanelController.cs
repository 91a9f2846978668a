/*
 * Serves the signed-in user's pages: complaint search, complaint details, profile view and edit,
 * and complaint comments. Almost every action takes the current user from Session["email"], so a
 * signed-in session is a precondition; without it the ToString call on the missing value throws.
 * Each action opens its own CTSEntities4 context and passes results to views through ViewData or
 * the model. PostComment saves a comment and a notification, then redirects to PostCommentUser,
 * which reloads the complaint with its comments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using complaint_traking_system.Models;


namespace complaint_traking_system.Controllers
{
    public class User_PanelController : Controller
    {
        // GET: /User_Panel/
        IHome obj;
        /// <summary>
        /// The injected IHome is used only by ViewProfile and Update2, to load a user's profile by
        /// email.
        /// </summary>
        public User_PanelController(IHome i)
        { this.obj = i; }

        /// <summary>
        /// Matches complaints whose detail or subject contains the search text, ignoring case; for
        /// example "leak" matches a subject of "Water LEAK". A null or empty search returns JSON
        /// null rather than an empty list.
        /// </summary>
        public JsonResult GetData(string i)
        {
            CTSEntities4 db = new CTSEntities4();
            String searchString = i;


            List<Complaint> ab = new List<Complaint>();
            if (!(String.IsNullOrEmpty(searchString)))
            {
                ab = db.Complaints.Where(s => s.detail.ToUpper().Contains(searchString.ToUpper()) || s.subject.ToUpper().Contains(searchString.ToUpper())).ToList();
                return Json(ab, JsonRequestBehavior.AllowGet);
            }
            else
            { ab = null; return Json(ab, JsonRequestBehavior.AllowGet); }
        }

        /// <summary>
        /// Find looks up by primary key and yields null when no complaint has that id, so the view
        /// receives null.
        /// </summary>
        public ActionResult Showdetail(int id)
        {
            CTSEntities4 db = new CTSEntities4();
            Complaint comp = db.Complaints.Find(id);
            return View(comp);
        }


        /// <summary>
        /// The email parameter is never read; the user comes from the session, and every complaint
        /// is loaded with no filter.
        /// </summary>
        public ActionResult Index(string email)
        {
            var empEmail = Session["email"];
            string Email = empEmail.ToString();
            CTSEntities4 db = new CTSEntities4();


            List<User> user = db.Users.Where(a => a.email == Email).ToList();
            List<Complaint> Complaints = db.Complaints.ToList();
            ViewData["Complaints"] = Complaints;
            ViewData["Admin"] = user;
            return View();
        }
        /// <summary>
        /// Fills the same ViewData as Index and differs only in the view it renders.
        /// </summary>
        public ActionResult user_share(string email)
        {
            var empEmail = Session["email"];
            string Email = empEmail.ToString();
            CTSEntities4 db = new CTSEntities4();
            List<User> user = db.Users.Where(a => a.email == Email).ToList();
            List<Complaint> Complaints = db.Complaints.ToList();
            ViewData["Complaints"] = Complaints;
            ViewData["Admin"] = user;
            return View();
        }

        public ActionResult ViewProfile()
        {
            var empEmail = Session["email"];
            string Email = empEmail.ToString();
            return View(obj.getUser(Email));
        }

        public ActionResult UpdateProfile()
        {
            var empEmail = Session["email"];
            string Email = empEmail.ToString();
            CTSEntities4 db = new CTSEntities4();
            List<User> user = db.Users.Where(s => s.email == Email).ToList();
            ViewData["user"] = user;
            return View();
        }




        /// <summary>
        /// Overwrites name, email, phone, password and secondary email with the posted values, so a
        /// field left blank in the form becomes blank in the database.
        /// </summary>
        public ActionResult Update2(User updateObj)
        {
            CTSEntities4 db = new CTSEntities4();
            int key = 0;
            var empEmail = Session["email"];
            string email1 = empEmail.ToString();
            // The loop keeps only the first matching id; if no user has the session email, key
            // stays 0 and First throws unless a user with id 0 exists.
            List<int> UserId = db.Users.Where(s => s.email == email1).Select(s => s.user_id).ToList();

            foreach (int id in UserId)
            {
                key = id;
                break;
            }

            User user = db.Users.First(x => x.user_id == key);
            user.name = updateObj.name;
            user.email = updateObj.email;
            user.phone_ = updateObj.phone_;
            user.password = updateObj.password;
            user.secondary_email = updateObj.secondary_email;

            db.SaveChanges();
            // The session is moved to the new email after saving, so later session lookups still
            // find this user when the email changed.
            Session["email"] = user.email;

            return View(obj.getUser(user.email));
        }

        public ActionResult PostCommentUser(int id)
        {

            CTSEntities4 db = new CTSEntities4();

            var empEmail = Session["email"];
            string Email = empEmail.ToString();
            List<User> user = db.Users.Where(s => s.email == Email).ToList();
            List<Complaint> complaint = db.Complaints.Where(x => x.complaint_id == id).ToList();
            // If no complaint has this id, compData is null and reading u_id throws.
            Complaint compData = db.Complaints.Where(s => s.complaint_id == id).SingleOrDefault();

            int user_comment = Convert.ToInt32(compData.u_id);
            List<Mobile_User> Mobile_User = db.Mobile_User.Where(s => s.u_id == user_comment).ToList();
            List<Comment> Comments = db.Comments.Where(s => s.complaint_id == id).ToList();

            // Each comment's author is resolved in a fixed order: user, then admin, then
            // department; only the first non-null id is loaded.
            foreach (Comment o in Comments)
            {
                if (o.user_id != null)
                { o.User = db.Users.Where(s => s.user_id == o.user_id).SingleOrDefault(); }

                else if (o.admin_id != null)
                { o.Admin = db.Admins.Where(s => s.admin_id == o.admin_id).SingleOrDefault(); }

                else if (o.dep_id != null)
                { o.Department = db.Departments.Where(s => s.dep_id == o.dep_id).SingleOrDefault(); }

                else { o.User = null; o.Admin = null; o.Department = null; }
            }

            ViewData["user"] = user;
            ViewData["complaint"] = complaint;
            ViewData["Mobile_User"] = Mobile_User;
            ViewData["Comments"] = Comments;



            return View();
        }

        /// <summary>
        /// The comment text and complaint id come from the request fields "text" and "id", and the
        /// author is the user with the session email.
        /// </summary>
        public ActionResult PostComment()
        {
            User user = new User();
            CTSEntities4 db = new CTSEntities4();
            String a = Request["text"];
            String id = Request["id"];
            string Email = Session["email"].ToString();
            String id1 = db.Users.First(s => s.email == Email).user_id.ToString();
            // Date and time are stored as text, day.month.year with dots and 12-hour time with an
            // AM/PM marker.
            string d = DateTime.Now.ToString("dd.MM.yyyy");
            string t = DateTime.Now.ToString("h:mm:ss tt");
            Comment Comments = new Comment
            {
                text = a,
                date = d,
                time = t,
                user_id = Convert.ToInt32(id1),



                complaint_id = Convert.ToInt32(id),


            };
            db.Comments.Add(Comments);
            // The comment is saved before the notification is built, so it stays stored even if
            // the notification save fails.
            db.SaveChanges();
            Notification n = new Notification
            {
                noti_id = db.Notifications.Count() + 1,
                type = "Comment",
                time = t,
                date = d,
                complaint_id = Convert.ToInt32(id),
                user_id = Convert.ToInt32(id1),

            };
            user = db.Users.Find(n.user_id);
            n.text = user.name + " has commented on your complaint id " + n.complaint_id;
            // Any error while saving the notification is discarded, so the redirect still happens.
            try
            {
                db.Notifications.Add(n);
                db.SaveChanges();
            }
            catch { }
            return RedirectToAction("PostCommentUser", new { id = id });
        }
        public ActionResult ComplaintsUser()
        {
            return View();
        }
        public ActionResult DeleteProfileUser()
        {
            return View();
        }

    }
}
