/*
 * Reads and writes accounts, requests and complaints, opening a fresh CTSEntities4 context in each
 * method and disposing it when the method returns. Login resolution checks users, then
 * departments, then admins, and stops at the first table whose first row for the email has a
 * matching password. The save methods add one entity, call SaveChanges and turn any exception into
 * false, so callers see only success or failure. saveRequest creates no department; it copies the
 * department's details into a pending Request record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace complaint_traking_system.Models
{
    public class HomeRepository : IHome
    {
        //Check User Login
        //1---User
        //2---Dep User
        //3---Admin
        //-1--Invalid

        public List<User> getUser(string email)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                // ToList runs the query while the context is still open, so the caller gets loaded
                // objects rather than a deferred query tied to a disposed context; an unknown
                // email gives an empty list, not null.
                List<User> list = obj.Users.Where(s => s.email == email).ToList();
                return list;
            }
        }
        public List<Request> getRequests()
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                // Loads every request with no filter or ordering.
                return obj.Requests.ToList();
            }
        }
        public int checkUserLogin(string email, string password)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                bool flag = false;

                // Order matters: when the same email and password match in several tables, the
                // user table wins, then departments, then admins.
                flag = checkUser(email, password);
                if (flag)
                {
                    return 1;
                }
                if (!flag)
                {
                    flag = checkDepLogin(email, password);
                    if (flag)
                    {
                        return 2;
                    }
                    else
                    {
                        flag = checkAdminLogin(email, password);
                        if (flag)
                        {
                            return 3;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
                else
                {
                    return -1;
                }

            }
        }



        public bool checkDepLogin(string email, string password)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                // Only the first department with this email is checked, so a second row with the
                // same email is never tried.
                Department dep = obj.Departments.FirstOrDefault(x => x.email.Equals(email));
                // The null test comes first so an unknown email returns false instead of throwing
                // on dep.password.
                if (dep != null && dep.password.Equals(password))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }


        public bool checkUser(string email, string password)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                User user = obj.Users.FirstOrDefault(x => x.email.Equals(email));

                // Same short-circuit as the department check: a missing user yields false without
                // touching password.
                if (user != null && user.password.Equals(password))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool checkAdminLogin(string email, string password)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                Admin admin = obj.Admins.FirstOrDefault(x => x.email.Equals(email));

                // The stored admin password is read from the passowrd property as the model names
                // it.
                if (admin != null && admin.passowrd.Equals(password))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool postComplaint(Complaint obj)
        {
            using (CTSEntities4 db = new CTSEntities4())
            {
                try
                {
                    // If SaveChanges throws, the catch returns false and the using block still
                    // disposes the context.
                    db.Complaints.Add(obj);
                    db.SaveChanges();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool saveUser(User cus)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                try
                {
                    // Any failure while adding or saving the user is swallowed and reported as
                    // false.
                    obj.Users.Add(cus);
                    obj.SaveChanges();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool saveRequest(Department cus)
        {
            using (CTSEntities4 obj = new CTSEntities4())
            {
                try
                {
                    // The request copies contact fields and the photo only; the department's
                    // password is not carried into the Request.
                    Request req = new Request();
                    req.type = "Add Request";
                    req.name = cus.name;
                    req.email = cus.email;
                    req.secondary_email = cus.secondary_email;
                    req.phone = cus.phone;
                    req.place = cus.place;
                    req.city = cus.city;
                    req.photo = cus.photo;
                    // Every request created here starts with type Add Request and status Pending.
                    req.status = "Pending";
                    // Time and date are stored as local-time strings, the time in 12-hour form
                    // without a leading zero, such as 3:05:09 PM, and the date as
                    // day.month.four-digit-year.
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
