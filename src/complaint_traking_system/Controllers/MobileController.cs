/*
 * Serves a mobile client with JSON actions for signing up, logging in, reading notifications and
 * filing complaints. Each POST action takes one string holding a JSON object, turns it into a
 * dictionary with JavaScriptSerializer, copies named keys into a model and passes it to the
 * injected IMobile. The only direct database read is the duplicate-email scan in CheckUserName.
 * Rejected input gets a JSON null, so the client sees the same reply for every kind of rejection.
 */
using complaint_traking_system.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Mvc;
using System.Text.RegularExpressions;


namespace complaint_traking_system.Controllers
{
    public class MobileController : Controller
    {
        /// <summary>
        /// Static, so one value is shared by every request and every controller instance.
        /// </summary>
        public static bool isLogin = false;
        /// <summary>
        /// Set once by the constructor and used for all data access except CheckUserName.
        /// </summary>
        private IMobile obj;
        public MobileController(IMobile i)
        {
            obj = i;
        }

        [HttpPost]
        public JsonResult sign_up(string mobile_user)
        {
            System.Web.Script.Serialization.JavaScriptSerializer Serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Dictionary<string, object> m_user = Serializer.Deserialize<Dictionary<string, object>>(mobile_user);

            Mobile_User muser = new Mobile_User();
            // A missing key makes the indexer throw KeyNotFoundException, and a JSON null value
            // makes ToString throw, so all four fields must be sent.
            muser.name = m_user["name"].ToString();
            muser.phone = m_user["phone"].ToString();
            muser.email = m_user["email"].ToString();
            muser.password = m_user["password"].ToString();
            Mobile_User Muser = new Mobile_User();
            // Phone is not validated; the password needs at least six characters, so "abc123"
            // passes and "abc12" fails.
            if (muser.email != null && muser.name != null && muser.password != null && muser.password.Length >= 6)
            {
                Regex match = new Regex(@"^[a-zA-Z][\w\.-]{2,28}[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
                if (match.IsMatch(muser.email))
                {
                    if (CheckUserName(muser.email))
                    {
                        Muser = obj.sign_up(muser);
                        return Json(Muser, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        return Json(null, JsonRequestBehavior.AllowGet);
                    }
                    
 
                }
                else
                {
                    return Json(null, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }
        }

        public bool CheckUserName(string email)
        {
            CTSEntities4 e = new CTSEntities4();
            List<Mobile_User> list = e.Mobile_User.ToList();
            foreach (Mobile_User m in list)
            {
                if (m.email.Equals(email))
                {
                    return false;
                }
            }
            return true;

        }

        [HttpPost]
        public JsonResult Login(string mobile_user)
        {
            System.Web.Script.Serialization.JavaScriptSerializer Serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Dictionary<string, object> m_User = Serializer.Deserialize<Dictionary<string, object>>(mobile_user);

            string _email = m_User["email"].ToString();
            string _password = m_User["password"].ToString();

            Mobile_User user = new Mobile_User();
            if (_email != null && _password != null)
            {
                 // Checking the credentials is left to obj.sign_in; a null result means they were
                 // rejected.
                 user = obj.sign_in(_email, _password);
                if (user != null)
                {
                    return Json(user, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(null, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                return Json(null, JsonRequestBehavior.AllowGet);
                
            }

        }

        /// <summary>
        /// AllowGet is needed here, since MVC otherwise refuses to return JSON to a GET request.
        /// </summary>
        [HttpGet]
        public JsonResult get_notification(int uid)
        {
            List<Notification> notify=obj.get_notification(uid);
            return Json(notify, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult register_complaint(string complaint_obj)
        {
            System.Web.Script.Serialization.JavaScriptSerializer Serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Dictionary<string, object> complaint_ = Serializer.Deserialize<Dictionary<string, object>>(complaint_obj);

            Complaint c = new Complaint();
            c.subject = complaint_["subject"].ToString();
            c.detail = complaint_["detail"].ToString();
            c.status = complaint_["status"].ToString();
            c.date = complaint_["date"].ToString();
            c.time= complaint_["time"].ToString();
            // These casts need a boxed int, so ids must arrive as whole JSON numbers; a quoted "5"
            // throws InvalidCastException.
            c.u_id = (int)complaint_["u_id"];
            c.d_id= (int)complaint_["d_id"];
            c.cat_id = (int)complaint_["cat_id"];
            c.lat = Convert.ToDecimal(complaint_["lat"]);
            c.longitude = Convert.ToDecimal(complaint_["longitude"]);

            // The reply is only a status string, not the stored complaint.
            if(obj.register_complaint(c))
            {
                return Json("Success", JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json("Failure Occured", JsonRequestBehavior.AllowGet);
            }

        }
        
    }
}
