/*
 * Serves the department side of the complaint tracker by finding the signed-in department through
 * Session["email"]. Each action loads that department's Departments row and passes it, with
 * complaints, comments or chart data, to a view through the model or ViewData. Profile edits,
 * deletion and comments write back through Entity Framework contexts or the injected IDep. Every
 * action that reads Session["email"] needs it set, since calling ToString on a missing entry
 * throws before any query runs.
 */
using complaint_traking_system.Models;
using Ninject.Activation;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace complaint_traking_system.Controllers
{
    public class Department_PanelController : Controller
    {
        //
        // GET: /Department_Panel/
        CTSEntities4 getdata = new CTSEntities4();
        CTSEntities4 db = new CTSEntities4();
        IDep dep;
        /// <summary>
        /// The IDep implementation is supplied by the controller factory and is used only for
        /// view_my_comp and del_prof.
        /// </summary>
        public Department_PanelController(IDep i)
        {
            dep = i;
        }

        /// <summary>
        /// Find looks up by primary key and gives null when no complaint has this id, so the view
        /// then gets a null model.
        /// </summary>
        public ActionResult Showdetail(int id)
        {
            Complaint complaint = getdata.Complaints.Find(id);
            return View(complaint);
        }

        /// <summary>
        /// Loads every complaint, not only this department's, plus the department rows matching the
        /// session email.
        /// </summary>
        public ActionResult Index()
        {
            string email = Session["email"].ToString();



            CTSEntities4 db = new CTSEntities4();
            var data = db.Complaints.ToList();
            var i = db.Departments.Where(s => s.email == email).ToList();
            ViewData["Admin"] = i;
            ViewData["complaints"] = data;

            return View();
        }
        /// <summary>
        /// Repeats Index's loading but stores the list under "Complaints" and renders the Index
        /// view explicitly.
        /// </summary>
        public ActionResult dEPIndex()
        {
            string email = Session["email"].ToString();



            CTSEntities4 db = new CTSEntities4();
            var data = db.Complaints.ToList();
            var i = db.Departments.Where(s => s.email == email).ToList();
            ViewData["Admin"] = i;
            ViewData["Complaints"] = data;

            return View("Index");
        }


        /// <summary>
        /// The lookup uses the session email and not the email argument.
        /// </summary>
        public ActionResult ViewProfile(string email)
        {


            CTSEntities4 db = new CTSEntities4();

            var x = Session["email"];
            string val = x.ToString();
            var i = db.Departments.Where(s => s.email == val).ToList();
            return View(i);
        }

        public ActionResult UpdateProfile()
        {
            var x = Session["email"];
            string val = x.ToString();
            CTSEntities4 db = new CTSEntities4();
            var i = db.Departments.Where(s => s.email == val).ToList();
            ViewData["depp"] = i;
            return View();
        }

        /// <summary>
        /// Overwrites the signed-in department's profile with the posted fields, and takes the
        /// photo value as the raw "image" request string.
        /// </summary>
        [HttpPost]
        public ActionResult Update_Dep(Department updateObj)
        {

            CTSEntities4 db = new CTSEntities4();

            int key = 0;


            var photoObj = Request["image"];



            string sessionEmail = Session["email"].ToString();
            // If no row matches, key stays 0 and the First call below throws unless a department
            // has dep_id 0.
            var get = db.Departments.Where(s => s.email == sessionEmail).Select(s => s.dep_id);
            foreach (var keyy in get)
            {
                key = keyy;
                break;
            }
            var query = db.Departments.First(x => x.dep_id== key);

            query.name = updateObj.name;
            query.email = updateObj.email;
            query.phone = updateObj.phone;
            query.password = updateObj.password;
            query.secondary_email = updateObj.secondary_email;
            query.city = updateObj.city;
            query.place = updateObj.place;
            query.photo = photoObj;
            db.SaveChanges();
            // Session follows the new email, so later lookups by Session["email"] still find this
            // row after the email changes.
            Session["email"] = query.email;


            return RedirectToAction("UpdateProfile");

        }

        public ActionResult barChart()
        {
            ProductModel p = new ProductModel();
            p.ProductData = new Product();
            p.ProductData = GetChartData();
            p.Department = "Departments Names";
            p.Total_Complaint = "Total Complaints";
            p.SolvedComplaint= "Solved Complaints";
            return View(p);
        }
        /// <summary>
        /// Builds three parallel comma-joined strings from Deps in one pass. For example, rows
        /// (A,5,2) and (B,3,1) give "A,B", "5,3" and "2,1", and the positions line up across the
        /// three strings.
        /// </summary>
        public Product GetChartData()
        {
            Product p = new Product();

            CTSEntities4 db = new CTSEntities4();
            var result = db.Deps.ToList();

            string dep = "";
            string com = "";
            string solCom = "";
            int count = 0;
            foreach (var item in result)
            {
                // The first item gets no leading comma, and each later item is prefixed with one.
                if (count == 0)
                {
                    dep += item.name;
                    com += item.Count;
                    solCom += item.SolvedCom;

                }
                else
                {
                    dep = dep + "," + item.name;
                    com = com + "," + item.Count;
                    solCom += "," + item.SolvedCom;

                }
                count++;

            }
            p.DepName = dep;
            p.TotComplain = com;
            p.SolCompalin = solCom;

            return p;
        }
        public ActionResult ComplaintsDepartment()
        {
            
            var x = Session["email"];
            string val = x.ToString();
            CTSEntities4 db = new CTSEntities4();
            var i = db.Departments.Where(s => s.email == val).ToList();
            // i[0] throws when no department has the session email.
            ViewData["Complaints"] = dep.view_my_comp(i[0].dep_id);

            return View(i);
        }

        public ActionResult DeleteProfile()
        {
            var x = Session["email"];
            string val = x.ToString();
            CTSEntities4 db = new CTSEntities4();
            var i = db.Departments.Where(s => s.email == val).ToList();

            return View(i);
        }

        /// <summary>
        /// ActionName maps this POST to DeleteProfile. Afterwards the GET DeleteProfile queries the
        /// same session email, which finds no row once the deletion has gone through.
        /// </summary>
        [HttpPost, ActionName("DeleteProfile")]
        public ActionResult DeleteProfileRequest()
        {
            string email = Session["email"].ToString();
            // Uses the field context, and First throws when no department has the session email.
            dep.del_prof(db.Departments.First(s => s.email == email));
            return RedirectToAction("DeleteProfile");
        }
        public ActionResult PostCommentDep(int id)
        {

            var sessionEmail = Session["email"];
            string val = sessionEmail.ToString();
            CTSEntities4 db = new CTSEntities4();
            var user = db.Departments.Where(s => s.email == val).ToList();
            var complaint1 = db.Complaints.Where(x => x.complaint_id == id).ToList();

            // SingleOrDefault gives null for an unknown id, and both that and a null u_id make the
            // next line throw.
            var x1 = db.Complaints.Where(s => s.complaint_id == id).SingleOrDefault();
            int user_comment = (int)x1.u_id;

            var data = db.Mobile_User.Where(s => s.u_id == user_comment).ToList();
            var comment = db.Comments.Where(s => s.complaint_id == id).ToList();

            // Fills in each comment's author by the first non-null id, checked in the order user,
            // admin, department. A comment with none of these ids gets all three navigation
            // properties cleared.
            foreach (var item in comment)
            {
                if (item.user_id != null)
                {
                    item.User = db.Users.Where(s => s.user_id == item.user_id).SingleOrDefault();
                }
                else if (item.admin_id != null)
                {
                    item.Admin = db.Admins.Where(s => s.admin_id == item.admin_id).SingleOrDefault();
                }
                else if (item.dep_id != null)
                {
                    item.Department = db.Departments.Where(s => s.dep_id == item.dep_id).SingleOrDefault();
                }
                else
                {
                    item.User = null;
                    item.Admin = null;
                    item.Department = null;
                }
            }
            ViewData["user"] = user;
            ViewData["complaint"] = complaint1;
            ViewData["Mobile_User"] = data;
            ViewData["Comments"] = comment;
            return View();
        }

        public ActionResult PostComment()
        {
            Department department = new Department();
            CTSEntities4 db = new CTSEntities4();
            Comment c1 = new Comment();
            // Comment text and complaint id come from the request. A missing or non-numeric id
            // makes Convert.ToInt32 throw before anything is saved.
            var Text = Request["text"];
            var cid = Request["id"];
            string email = Session["email"].ToString();
            var di = db.Departments.First(s => s.email == email).dep_id.ToString();
            // Date and time are stored as strings formatted from the server's local clock.
            string date = DateTime.Now.ToString("dd.MM.yyyy");
            string time = DateTime.Now.ToString("h:mm:ss tt");
            c1.text = Text;
            c1.date = date;

            c1.time = time;
            c1.dep_id = Convert.ToInt32(di);

            c1.complaint_id = Convert.ToInt32(cid);

            db.Comments.Add(c1);
            // The comment is saved first, so a later failure with the notification does not undo
            // it.
            db.SaveChanges();

            Notification notification = new Notification();
            // Ids are derived from the row count, so with 7 notifications stored the new one gets
            // 8.
            notification.noti_id = db.Notifications.Count() + 1;
            notification.type = "Comment";
            notification.time = time;
            notification.date = date;

            notification.complaint_id = Convert.ToInt32(cid);
            notification.dep_id = Convert.ToInt32(di);
            department = db.Departments.Find(notification.dep_id);

            notification.text = department.name + " has commented on your complaint id " + notification.complaint_id;

            // Any exception from saving the notification is swallowed, and the redirect happens
            // whether or not it was stored.
            try
            {
                db.Notifications.Add(notification);
                db.SaveChanges();
            }
            catch (Exception)
            {

            }

            // Returns to the comment thread for the same complaint, which reloads the comments
            // including the new one.
            return RedirectToAction("PostCommentDep", new { id = cid });
        }
    }
}
