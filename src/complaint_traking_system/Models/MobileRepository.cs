/*
 * Serves the mobile client: sign-up, sign-in, complaint registration and listing notifications for
 * a user's complaints. Each method opens its own CTSEntities4 context. The account methods return
 * a new Mobile_User with only u_id, name, email and phone set, so the password field in the result
 * is left unset. Notifications are gathered complaint by complaint and copied into plain objects
 * before the context closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace complaint_traking_system.Models
{
    public class MobileRepository : IMobile
    {

        public Mobile_User sign_up(Mobile_User user)
        {
            Mobile_User up = new Mobile_User();
            using (CTSEntities4 obj = new CTSEntities4())
            {
                    // Failures from Add or SaveChanges are not caught here and propagate to the
                    // caller.
                    obj.Mobile_User.Add(user);
                    obj.SaveChanges();
                    // Reads the row back by email after saving to obtain the stored u_id.
                    Mobile_User u = obj.Mobile_User.First(x => x.email.Equals(user.email));
                    up.u_id = u.u_id;
                    up.name = u.name;
                    up.email = u.email;
                    up.phone = u.phone;
                    return up;
            }
        }

        public Mobile_User sign_in(string email, string password)
        {

            Mobile_User up = new Mobile_User();
            using (CTSEntities4 obj = new CTSEntities4())
            {
            Mobile_User u = obj.Mobile_User.FirstOrDefault(x => x.email.Equals(email));
            // Returns null rather than an empty object when the email is unknown or the password
            // differs, so callers must test for null.
            if (u!=null && u.password.Equals(password))
            {
                
                 Mobile_User u1 = obj.Mobile_User.First(x => x.email.Equals(email));
                 up.u_id = u1.u_id;
                 up.name = u1.name;
                 up.email = u1.email;
                 up.phone = u1.phone;
                return up;
                
            }
            else
            {
                return null;
            }
            }
        }


        public List<Notification> get_notification(int uid)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
            // With proxy creation off, loaded entities are plain classes rather than lazy-loading
            // proxies, so nothing returned tries to load through the disposed context.
            obj.Configuration.ProxyCreationEnabled = false;
            Notification n;
            List<Notification> l = new List<Notification>();
            // Complaints are materialised first, then notifications are queried once per
            // complaint; a user with three complaints triggers three notification queries.
            List<Complaint> c_list =  obj.Complaints.Where(x => x.u_id == uid).ToList();
            foreach (Complaint c in c_list)
            {
                var notis = obj.Notifications.Where(x => x.complaint_id == c.complaint_id);
                foreach (Notification n_obj in notis)
                {
                    // Only scalar fields are copied, so navigation properties on the returned
                    // notifications stay unset.
                    n = new Notification();
                    n.noti_id = n_obj.noti_id;
                    n.type = n_obj.type;
                    n.time = n_obj.time;
                    n.date = n_obj.date;
                    n.text = n_obj.text;
                    n.dep_id = n_obj.dep_id;
                    n.user_id = n_obj.user_id;
                    n.admin_id = n_obj.admin_id;
                    n.complaint_id = n_obj.complaint_id;
                    l.Add(n);
                }
            }
            // Results follow complaint order, then notification order within each; an unknown uid
            // or a user with no complaints gives an empty list.
            return l;
            }
        }

        public bool register_complaint(Complaint obj)
        {
            using (CTSEntities4 cs = new CTSEntities4())
            {
                try
                {
                    // Any exception from Add or SaveChanges is swallowed and reported as false.
                    cs.Complaints.Add(obj);
                    cs.SaveChanges();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
