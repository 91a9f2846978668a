/*
 * Serves the public entry pages of the complaint tracking site: a landing page listing complaints,
 * login, sign-up for users and departments, password recovery and a contact form. Login and saving
 * go through the injected IHome service, while the landing page and password recovery query the
 * CTSEntities4 data context directly. Login stores the email and password in Session and redirects
 * to one of three panels, depending on the code the service returns. Both sign-up actions read raw
 * form fields, save uploaded images under ~/Data/ with generated names, and redirect to Index
 * whatever the outcome.
 */
using complaint_traking_system.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Mvc;
using System.Text;
using System.Net.Mail;


namespace complaint_traking_system.Controllers
{
    public class HomeController : Controller
    {
        public static bool isLogin = false;
       
        /// <summary>
        /// Data service supplied through the constructor; check, add and addDep delegate to it, and
        /// the class never creates one itself.
        /// </summary>
        private IHome obj;
        /// <summary>
        /// Context that ForgetPassword's lookups share for the lifetime of this controller
        /// instance; Index opens its own separate context.
        /// </summary>
        CTSEntities4 entities = new CTSEntities4();
        public HomeController(IHome i)
        {
            obj = i;
        }
        public string OpenModelPopup()
        {
            return "<h1>This is Modal Popup Window</h1>";
        }
        // The photo types that the upload forms keep in ~/Data/
        internal static bool IsImage(string fileName)
        {
            // Path.GetExtension includes the dot, and ToLower makes the match case-insensitive, so
            // "Photo.JPG" passes while "scan.pdf" or a name with no extension does not.
            return new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }.Contains(System.IO.Path.GetExtension(fileName).ToLower());
        }
        public ActionResult Index()
        {
            CTSEntities4 en = new CTSEntities4();
            // Loads every complaint with no filter or paging; the view reads the list from
            // ViewData["Complaints"].
            List<Complaint> lcom = en.Complaints.ToList();
            ViewData["Complaints"] = lcom;
            return View();
        }

        /// <summary>
        /// Serves both the empty form and its submission: a lookup is made only when both email and
        /// semail arrive. Users are searched first, and departments are consulted only when no user
        /// has that primary email, so an email that both a user and a department hold is resolved
        /// as the user. The stored password is then mailed to the matching secondary email.
        /// </summary>
        public ActionResult ForgetPassword(string email,string semail)
        {
            string user_input_email = email;
            string user_input_semail = semail;
            string toemail = "";
            // Messages start empty so the view can show them unconditionally; err1 means the
            // primary email is unknown, and err2 means the secondary email doesn't match it.
            ViewData["err1"] = "";
            ViewData["err2"] = "";
            
            ViewData["sucess"] = "";
            string tpassword = "";
            if (user_input_email != null && user_input_semail != null)
            {
                User u = entities.Users.FirstOrDefault(x => x.email.Equals(email));
                if (u == null)
                {
                    Department d1 = entities.Departments.FirstOrDefault(x => x.email.Equals(email));
                    if(d1 == null)
                    {
                        ViewData["err1"] = "Invalid Email";
                    }
                    else
                    {
                        // This query requires both addresses to sit on the same department row, so
                        // a secondary email that belongs to another account fails.
                        Department d2 = entities.Departments.FirstOrDefault(x => x.email.Equals(email) && x.secondary_email.Equals(user_input_semail));
                        if(d2 == null)
                        {
                                ViewData["err2"] = "Invalid Secondary Email";
                        }
                        else
                        {
                                toemail = d2.secondary_email;
                                tpassword = d2.password;
                        }
                       
                    }
                    
                }
                else
                {
                    User u1 = entities.Users.FirstOrDefault(x => x.email.Equals(email) && x.secondary_email.Equals(semail));
                    if(u1 == null)
                    {
                        ViewData["err2"] = "Invalid Secondary Email";
                    }
                    else
                    {
                        toemail = u1.secondary_email;
                        tpassword = u1.password;
                    }
                    
                }


            }    

            // toemail stays empty on a GET or after any failed match, so no mail is attempted in
            // those cases.
            if (toemail != "")
            {
                // The parameterless SmtpClient takes its host and credentials from the
                // application's mail settings in configuration; a failure in Send is not caught
                // here and propagates out of the action.
                SmtpClient smtpClient = new SmtpClient();

                MailMessage mm = new MailMessage();
                mm.From = new MailAddress("helpdesk.mailer@mail.example");
                mm.IsBodyHtml = true;
                mm.To.Add(new MailAddress(toemail));

                StringBuilder sbEmailBody = new StringBuilder();
                sbEmailBody.Append("<div>");
                sbEmailBody.Append("<h2 style=\"color:#BF1BE0\">Your Password is " + tpassword + "</h2>");
                sbEmailBody.Append("</div>");

                mm.Subject = "Password Acknowledgement";
                mm.Body = sbEmailBody.ToString();

                smtpClient.Send(mm);

                ViewData["sucess"] = "Password is sent to your secondary email";
            }

                
            return View();
        }
        

        public ActionResult ContactUs()
        {
            // Fields are read straight from Request; the visitor's address becomes the sender and
            // the comment goes into the plain-text body.
            string UserInput = Request["email"];
            string Comment = Request["comment"];
            string EmailRecieverAddress = "helpdesk.mailer@mail.example";

            SmtpClient MySmtpClient = new SmtpClient();
            MySmtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            
            string MessageSubject = "Contact Us";
            string messageBody = "From: " + UserInput + "\n";
            messageBody += "Subject: " + MessageSubject + "\n";
            messageBody += "Comment : " + Comment + "\n";
            try
            {
                MailMessage mm = new MailMessage();
                // Building a MailAddress from a missing or malformed email throws, and the catch
                // turns that into the "Email is Incorrect" message in TempData, shown after the
                // redirect.
                mm.From = new MailAddress(UserInput);
                mm.IsBodyHtml = true;
                mm.Priority = MailPriority.High;
                mm.To.Add(new MailAddress("helpdesk.mailer@mail.example"));
        
                // This Send overload builds its own message from the four strings, so the sender,
                // subject and body come from the values above.
                MySmtpClient.Send(UserInput, EmailRecieverAddress, MessageSubject, messageBody);
                
            }
            catch(Exception e)
            {
                TempData["cc"] = "Email is Incorrect";
            }

            return RedirectToAction("Index");
           
        }


        [HttpPost]
        public ActionResult check()
        {
            string email = Request["email"];
            string password = Request["password"];

            int check = 0;
            // Both fields must be present in the posted form; an empty value for either skips the
            // service call and returns to Index.
            if (email.Length > 0 && password.Length > 0)
            {
               
                // The returned code picks the destination: 1 goes to User_Panel, 2 to
                // Department_Panel and 3 to Admin_Panel's Index_Admin. Any other value returns to
                // Index with nothing stored in Session.
                check = obj.checkUserLogin(email, password);
               
                if (check == 1)
                    {
                        // Email and password are kept in Session so the panel controllers can read
                        // them after the redirect.
                        Session.Add("email", email);
                        Session.Add("pass", password);
                        return RedirectToAction("Index", "User_Panel");
                    }
                else if (check == 2)
                    {
                        Session.Add("email", email);
                        Session.Add("pass", password);
                        return RedirectToAction("Index", "Department_Panel");
                    }
                else if (check == 3)
                    {
                        Session.Add("email", email);
                        Session.Add("pass", password);
                        return RedirectToAction("Index_Admin", "Admin_Panel");
                }
                else
                {
                    return RedirectToAction("Index");
                }


            }
            else
            {
                return RedirectToAction("Index");
            }
            
            
        }

        [HttpPost]
        public ActionResult add()
        {
            User u = new User();
            u.password = Request["password"];
            u.confirmPass = Request["repassword"];
            u.email = Request["email"];
            u.name = Request["name"];
            u.secondary_email = Request["email1"];
            u.phone_ = Request["ph"];

            string radioValue = Request["image"];

            // Every text field must be non-empty, the two passwords must be equal and at least one
            // file must be posted; otherwise u becomes null and nothing is saved.
            if(u.password.Length > 0 && u.email.Length > 0 && u.name.Length > 0 && u.secondary_email.Length > 0 && u.phone_.Length > 0 && u.confirmPass.Length > 0 && u.password.Equals(u.confirmPass) && Request.Files.Count > 0)
            {
                string Paths = null;
                // The image radio value only decides whether uploads are stored; without it photo
                // is null even when files were sent.
                if (radioValue !=null)
                {
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase File = Request.Files[i];

                        string fileName = string.Empty;
                        if (File != null && IsImage(File.FileName))
                        {
                            // Each file is saved under a fresh 32-hex-digit GUID plus its original
                            // extension, so only the extension of the client's file name reaches
                            // the disk path.
                            fileName = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(File.FileName);
                            File.SaveAs(Server.MapPath("~/Data/" + fileName));
                        }

                        // Paths keeps one entry per posted file, in order, separated by
                        // semicolons. A non-image leaves an empty entry, so uploading a.jpg,
                        // notes.txt and b.png stores "x.jpg;;y.png" with generated names.
                        if (i == 0)
                        {
                            Paths = fileName;
                        }
                        else
                        {
                            Paths = Paths + ";" + fileName;
                        }
                    }

                    u.photo = Paths;
                }
                else
                {
                    u.photo = null;
                }
                       
            }
            else
            {
                u = null;
            }
            if(u!= null)
            {
                // Whether saveUser succeeds or not, the visitor lands on Index with no message.
                if (obj.saveUser(u))
                {
                        return RedirectToAction("Index");
     
                }
                else
                {
                    
                        return RedirectToAction("Index");
                    
                }
            }
            else
            {
                    return RedirectToAction("Index");
                
            }
            
        }

        [HttpPost]
        public ActionResult addDep()
        {
            Department d = new Department();
            d.email = Request["depemail"];
            d.name = Request["depname"];
            d.secondary_email = Request["secemail"];
            d.phone = Request["mobno"];
            d.city = Request["depcity"];
            d.place = Request["place"];

            string radioValue = Request["image"];

            // Departments follow the same rule as add: six non-empty fields and at least one file,
            // with no password fields to compare.
            if (d.email.Length > 0 && d.name.Length > 0 && d.secondary_email.Length > 0 && d.phone.Length > 0 && d.city.Length > 0 && d.place.Length > 0 && Request.Files.Count>0)
            {
                string Paths = null;
                if (radioValue != null)
                {
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase File = Request.Files[i];

                        string fileName = string.Empty;
                        if (File != null && IsImage(File.FileName))
                        {
                            fileName = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(File.FileName);
                            File.SaveAs(Server.MapPath("~/Data/" + fileName));
                        }

                        if (i == 0)
                        {
                            Paths = fileName;
                        }
                        else
                        {
                            Paths = Paths + ";" + fileName;
                        }
                    }

                    d.photo = Paths;
                }
                else
                {
                    d.photo = null;
                }
            }
            else
            {
                d = null;
            }
            if (d != null)
            {
                // The department goes to saveRequest rather than being saved directly, and every
                // branch redirects to Index.
                if (obj.saveRequest(d))
                {
                        return RedirectToAction("Index");
                    
                }
                else
                {
                   
                        return RedirectToAction("Index");
                    
                }
            }
            else
            {
                    return RedirectToAction("Index");
                
            }
        }
    }
}
