/*
 * Handles IAdmin's request workflow against CTSEntities4. Each call opens a fresh context and
 * disposes it before returning. A Request carries a department's details. The write paths copy
 * those details into a new Department, remove the department named by the request's dep_id, or
 * remove the request itself. Each write path catches any exception and reports failure only by
 * returning false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace complaint_traking_system.Models
{
    public class AdminRepository : IAdmin
    {
        public List<Request> getRequests()
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                return obj.Requests.ToList();
            }
        }
        public Request view_request(int id)
        {
            using (CTSEntities4 db = new CTSEntities4())
            {
                // First throws InvalidOperationException when no request has this id; it does not
                // return null.
                Request x = db.Requests.First(s => s.request_id.Equals(id));
                return x;
            }
        }

       


        public bool addDep(Request req)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                Department dep = new Department();
                dep.name = req.name;
                dep.email = req.email;
                dep.secondary_email = req.secondary_email;
                dep.phone = req.phone;
                dep.photo = req.photo;
                dep.place = req.place;
                dep.city = req.city;
                // The initial password is the first 10 of the 32 lowercase hex digits a new GUID
                // prints in "N" format. For 4c1e7a9b03d24f6e8a5b91c07d3e2f18 it would be
                // 4c1e7a9b03.
                dep.password = Guid.NewGuid().ToString("N").Substring(0, 10);
                
                try
                {
                    obj.Departments.Add(dep);
                    obj.SaveChanges();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool delDep(Request req)
        {
            Department dep = new Department();
            
            using (CTSEntities4 obj = new CTSEntities4())
            {
                 
                // .Value throws InvalidOperationException when the request has no dep_id. This
                // happens before the try block, so that case propagates instead of returning
                // false.
                dep.dep_id = req.dep_id.Value;
                dep.name = req.name;
                dep.email = req.email;
                dep.secondary_email = req.secondary_email;
                dep.phone = req.phone;
                dep.photo = req.photo;
                dep.place = req.place;
                dep.city = req.city;
                if (dep != null)
                {
                    try
                    {

                        // Only dep_id matters from here on, because Find replaces the object with
                        // the tracked entity. An unknown id gives null, Remove then throws, and
                        // the catch returns false.
                        dep = obj.Departments.Find(dep.dep_id);
                        obj.Departments.Remove(dep);
                        obj.SaveChanges();
                           
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        public bool delReq(Request req)
        {
            Request Req = new Request();
            using (CTSEntities4 obj = new CTSEntities4())
            {
                try
                {
                    // This follows the same lookup, remove and save pattern as delDep. A missing
                    // request id ends in the catch and yields false.
                    Req = obj.Requests.Find(req.request_id);
                    obj.Requests.Remove(Req);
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
