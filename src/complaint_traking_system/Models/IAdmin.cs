/*
 * Declares admin operations on requests: list them, fetch one by id, and the add or delete calls,
 * which each take a Request and return a bool.
 */
using System.Web;
using System.Web.Mvc;
using complaint_traking_system.Models;
using System.Data.Entity;
using System.Collections.Generic;

namespace complaint_traking_system.Models
{
    public interface IAdmin
    {
        List<Request> getRequests();
         Request view_request(int id);
        bool addDep(Request req);
        bool delDep(Request req);
        bool  delReq(Request req);
     

    }
}
