/*
 * Serves the admin side of the complaint tracking site. It searches complaints as JSON, shows the
 * dashboard, approves or discards department requests, builds bar-chart data, posts admin comments
 * with a notification, and updates the admin profile with uploaded photos. The signed-in admin is
 * always found through Session["email"]. Most actions open their own CTSEntities4 context. Request
 * handling and the request list go through the IAdmin in obj.
 */
using complaint_traking_system.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.IO;

namespace complaint_traking_system.Controllers
{
    public class Admin_PanelController : Controller
    {

        /// <summary>
        /// Assigned only by the constructor that takes an IAdmin. Index_Admin, admin_share,
        /// viewRequest, approve and discard all call through it.
        /// </summary>
        IAdmin obj;
        /// <summary>
        /// Shared context used by Showdetail; the other actions create their own.
        /// </summary>
        CTSEntities4 getdata = new CTSEntities4();
        public Admin_PanelController()
        {

        }

        public Admin_PanelController(IAdmin i)
        {
            obj = i;
        }

        /// <summary>
        /// Returns complaints whose detail or subject contains i, ignoring case by upper-casing
        /// both sides. For example, "leak" matches a subject of "Water Leak". A null or empty i
        /// returns JSON null rather than an empty list.
        /// </summary>
        public JsonResult GetData(string i)
        {
            CTSEntities4 obj = new CTSEntities4();
            string searchString = i;
            List<Complaint> model = new List<Complaint>();
            if (!string.IsNullOrEmpty(searchString))
            {
                model = obj.Complaints.Where(s => s.detail.ToUpper().Contains(searchString.ToUpper()) ||
                                                 s.subject.ToUpper().Contains(searchString.ToUpper())).ToList();
                return Json(model, JsonRequestBehavior.AllowGet);
            }
            else
            {
                model = null;
                return Json(model, JsonRequestBehavior.AllowGet);
            }

        }


        public ActionResult Index_Admin(string email)
        {
            // The admin is identified from the session value, not from the email parameter.
            var e = Session["email"];
            string v = e.ToString();

            CTSEntities4 obj = new CTSEntities4();

            List<Admin> a = obj.Admins.Where(p => p.email == v).ToList();
            List<Complaint> c = obj.Complaints.ToList();

            ViewData["Complaints"] = c;
            ViewData["Admin"] = a;
            // Pending requests come from the IAdmin implementation, not from the local context.
            ViewData["Requests"] = this.obj.getRequests();

            return View();
        }

        /// <summary>
        /// Loads the same three ViewData entries as Index_Admin but renders the admin_share view.
        /// </summary>
        public ActionResult admin_share(string email)
        {
            var value = Session["email"];
            string email2 = value.ToString();

            CTSEntities4 obj = new CTSEntities4();

            List<Admin> a = obj.Admins.Where(p => p.email == email2).ToList();
            List<Complaint> c = obj.Complaints.ToList();
            ViewData["Complaints"] = c;
            ViewData["Admin"] = a;
            ViewData["Requests"] = this.obj.getRequests();
            return View();
        }

        public ActionResult viewRequest(Request req)
        {
            // The request is reloaded by id, so only request_id from the bound model is used.
            Request r = this.obj.view_request(req.request_id);
            return View(r);
        }

        public ActionResult approve(Request req)
        {
            // The stored type string picks the action: "Add Request" adds a department, "Delete
            // Request" removes one, and any other type returns to the dashboard with the request
            // kept.
            Request r = this.obj.view_request(req.request_id);
            if(r.type.Equals("Add Request")){
                if (this.obj.addDep(r))
                {
                    // The request is deleted only after the department change succeeds. If either
                    // step returns false, the admin is sent back to the request page, passing r as
                    // route values.
                    if (this.obj.delReq(r))
                    {
                        return RedirectToAction("Index_Admin");
                    }
                    else
                    {
                        return RedirectToAction("viewRequest", r);
                    }
                }
                else
                {
                    return RedirectToAction("viewRequest", r);
                }
    
            }
            else if(r.type.Equals("Delete Request")){
                if (this.obj.delDep(r))
                {
                    if (this.obj.delReq(r))
                    {
                        return RedirectToAction("Index_Admin");
                    }
                    else
                    {
                        return RedirectToAction("viewRequest", r);
                    }
                }
                else
                {
                    return RedirectToAction("viewRequest", r);
                }
              
            }
            else
            {
                return RedirectToAction("Index_Admin");
            }

           
        }

        public ActionResult discard(Request req)
        {
            // Removes the request without touching any department.
            Request r = this.obj.view_request(req.request_id);
            if (this.obj.delReq(r))
            {
                return RedirectToAction("Index_Admin");
            }
            else
            {
                return RedirectToAction("viewRequest", r);
            }
        }


        public ActionResult Showdetail(int id)
        {
            // Find looks up the complaint by its primary key.
            var complaint = getdata.Complaints.Find(id);
            return View(complaint);

        }


        public ActionResult barChart()
        {

            ProductModel obj = new ProductModel();
            obj.ProductData = new Product();
            // The chart view gets three parallel comma-separated strings from GetChartData and
            // three fixed axis and series labels.
            obj.ProductData = GetChartData();
            obj.Department = "Departments Names";
            obj.Total_Complaint = "Total Complaints";
            obj.SolvedComplaint = "Solved Complaints";

            return View(obj);
        }

        /// <summary>
        /// Walks every Dep row once and appends name, Count and SolvedCom to three strings in the
        /// same order, so position n in each string belongs to the same department. With deps
        /// A(5,2) and B(3,1), the strings are "A,B", "5,3" and "2,1". No departments gives three
        /// empty strings.
        /// </summary>
        public Product GetChartData()
        {
            Product obj = new Product();
            CTSEntities4 dc = new CTSEntities4();

            List<Dep> li = dc.Deps.ToList();
            
            string DepName = "";
            string TotalComplaint = "";
            string SolvedComplaint = "";
            int i = 0;

            foreach (var p in li)
            {
                // The first item is written without a leading comma; every later item is prefixed
                // with one.
                if (i == 0)
                {
               
                    DepName = DepName + p.name;
                    TotalComplaint = TotalComplaint + p.Count;
                    SolvedComplaint = SolvedComplaint + p.SolvedCom;
                }
                else
                {
        
                    DepName = DepName + "," + p.name;
                    TotalComplaint = TotalComplaint + "," + p.Count;
                    SolvedComplaint = SolvedComplaint + "," + p.SolvedCom;
                }
 
                i++;

            }
            obj.DepName = DepName;
            obj.TotComplain = TotalComplaint;
            obj.SolCompalin = SolvedComplaint;

            return obj;
        }





        /// <summary>
        /// Gathers everything the comment page needs: the signed-in admin, the complaint, the
        /// mobile user who filed it (through its u_id), and all comments on it.
        /// </summary>
        public ActionResult PostCommentAdmin(int id)
        {
            CTSEntities4 db = new CTSEntities4();

            var value = Session["email"];
            string email = value.ToString();
            var a = db.Admins.Where(s => s.email == email).ToList();
            var com = db.Complaints.Where(x => x.complaint_id == id).ToList();
            var c = db.Complaints.Where(s => s.complaint_id == id).SingleOrDefault();
            int uid =(int)c.u_id;
            var uu = db.Mobile_User.Where(s => s.u_id == uid).ToList();
            var comment = db.Comments.Where(s => s.complaint_id == id).ToList();

            // Each comment gets exactly one author attached. The checks run in order user, then
            // admin, then department, so a comment with both user_id and admin_id shows the user.
            foreach (var o in comment)
            {
                if (o.user_id != null)
                {
                    o.User = db.Users.Where(s => s.user_id == o.user_id).SingleOrDefault();
                }
                else if (o.admin_id != null)
                {
                    o.Admin = db.Admins.Where(s => s.admin_id == o.admin_id).SingleOrDefault();
                }
                else if (o.dep_id != null)
                {
                    o.Department = db.Departments.Where(s => s.dep_id == o.dep_id).SingleOrDefault();
                }
                else
                {
                    o.User = null;
                    o.Admin = null;
                    o.Department = null;
                }

            }

            ViewData["user"] = a;
            ViewData["complaint"] = com;
            ViewData["Mobile_User"] = uu;
            ViewData["Comments"] = comment;
            return View();
        }

        /// <summary>
        /// Reads the comment text and complaint id from the request fields "text" and "id". The
        /// author is the admin matching the session email.
        /// </summary>
        public ActionResult PostComment()
        {
            Admin admin = new Admin();
            CTSEntities4 obj = new CTSEntities4();
            Comment comment = new Comment();
            string text = Request["text"];
            string complaintId = Request["id"];
            string email = Session["email"].ToString();
            string adminId = obj.Admins.First(s => s.email == email).admin_id.ToString();
            // Date and time are stored as formatted strings, such as "dd.MM.yyyy" and a 12-hour
            // clock with AM/PM.
            string date = DateTime.Now.ToString("dd.MM.yyyy");
            string time = DateTime.Now.ToString("h:mm:ss tt");
            comment.text = text;
            comment.date = date;
            comment.time = time;
            comment.admin_id = Convert.ToInt32(adminId);
            comment.complaint_id = Convert.ToInt32(complaintId);
            obj.Comments.Add(comment);
            // The comment is saved on its own first, so it stays stored even if the notification
            // step fails.
            obj.SaveChanges();
            Notification notification = new Notification();
            // The new id is the current row count plus one. With 7 notifications it becomes 8.
            notification.noti_id = obj.Notifications.Count() + 1;
            notification.type = "Comment";
            notification.time = time;
            notification.date = date;
            notification.complaint_id = Convert.ToInt32(complaintId);
            notification.admin_id = Convert.ToInt32(adminId);
            admin = obj.Admins.Find(notification.admin_id);
            notification.text = admin.name + " has commented on your complaint id " + notification.complaint_id;
            // Any error while saving the notification is caught and ignored. The redirect still
            // happens.
            try
            {
                obj.Notifications.Add(notification);
                obj.SaveChanges();
            }
            catch
            {
            }
            // Returns to the comment page for the same complaint, so the new comment appears.
            return RedirectToAction("PostCommentAdmin", new
            {
                id = complaintId
            });
        }


        public ActionResult UpdateProfile()
        {
            var e = Session["email"];
            string email = e.ToString();

            CTSEntities4 obj = new CTSEntities4();

            List<Admin> a = obj.Admins.Where(s => s.email == email).ToList();

            // The admin record is passed under the key "depp", which the view reads.
            ViewData["depp"] = a;
            return View();
        }


        public ActionResult Update_Ad(Admin updateObj)
        {
            CTSEntities4 e = new CTSEntities4();

            int key = 0;
            string em = Session["email"].ToString();

            // The first admin_id that matches the session email becomes the key. With no match,
            // key stays 0.
            var searchingID = from b in e.Admins where b.email == em select b.admin_id;
            List<int> id = searchingID.ToList();
            foreach (int i in id)
            {
                key = i;
                break;
            }

            var value = Request["image"];
            var all = e.Admins.First(x => x.admin_id == key);
            all.name = updateObj.name;
            // The email is always kept from the session; any email in the posted form is ignored.
            all.email = em;
            all.phone = updateObj.phone;
            all.passowrd = updateObj.passowrd;
            all.secondary_email = updateObj.secondary_email;
            all.city = updateObj.city;
            all.houseNo = updateObj.houseNo;
            all.street = updateObj.street;
            string photo = null;
            // Photos are replaced only when the form has an "image" field; otherwise the stored
            // photo is cleared to null.
            if (value != null)
            {
                // Each upload that passes HomeController.IsImage is saved under ~/Data/ with a
                // GUID name plus its original extension. The names are joined with ";". A file
                // that fails the check still adds an empty entry, so [a.png, b.txt] gives
                // "<guid>.png;".
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    var file = Request.Files[i];
                    var fname = string.Empty;
                    if (file != null && HomeController.IsImage(file.FileName))
                    {
                        fname = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);
                        file.SaveAs(Server.MapPath("~/Data/" + fname));
                    }
                    if (i == 0)
                    {
                        photo = fname;
                    }
                    else
                    {
                        photo = photo + ";" + fname;
                    }
                }
                all.photo = photo;
            }
            else
            {
                all.photo = null;
            }
            // A single SaveChanges writes the profile fields and the photo list together.
            e.SaveChanges();
            return RedirectToAction("UpdateProfile");
        }

    }
}
