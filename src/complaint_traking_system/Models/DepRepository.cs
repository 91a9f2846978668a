/*
 * Implements IDep with one short-lived CTSEntities4 context per call. Reading complaints bridges
 * Department and Dep by name. Deleting a profile only files a pending Request, whose dep_id
 * AdminRepository.delDep uses to find the department to remove.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace complaint_traking_system.Models
{
    public class DepRepository : IDep
    {
        public List<Complaint> view_my_comp(int dep_id)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                // The two tables are linked only by name. For example, department 3 named Water
                // sees every complaint whose Dep is also named Water. An unknown id makes Find
                // return null, and reading name then throws.
                string name = obj.Departments.Find(dep_id).name;
                return obj.Complaints.Where(c => c.Dep.name == name).ToList();
            }
        }

        public bool del_prof(Department cus)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                try
                {
                    Request req = new Request();
                    // No department is removed here. The copied fields and dep_id form a pending
                    // delete request, stamped with the local time on a 12-hour clock and with the
                    // date.
                    req.type = "Delete Request";
                    req.dep_id = cus.dep_id;
                    req.name = cus.name;
                    req.email = cus.email;
                    req.secondary_email = cus.secondary_email;
                    req.phone = cus.phone;
                    req.place = cus.place;
                    req.city = cus.city;
                    req.photo = cus.photo;
                    req.status = "Pending";
                    req.time = (DateTime.Now.ToString("h:mm:ss tt"));
                    req.date = (DateTime.Now.ToString("dd.MM.yyyy"));


                    obj.Requests.Add(req);
                    obj.SaveChanges();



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
