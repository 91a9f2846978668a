/*
 * Declares the home-page operations: user lookup by email, request listing, login checks for
 * users, departments and admins, and saving users, requests and complaints.
 */
using System.Collections.Generic;
using System.Web;

namespace complaint_traking_system.Models
{
    public interface IHome
    {
        List<User> getUser(string email);
        List<Request> getRequests();
        /// <summary>
        /// Unlike the other login checks, this one returns an int rather than a bool.
        /// </summary>
        int checkUserLogin(string email, string password);
        bool checkUser(string email, string password);
        bool checkDepLogin(string email, string password);
        bool checkAdminLogin(string email, string password);
        bool saveUser(User cus);
        bool saveRequest(Department dep);
        bool postComplaint(Complaint obj);
    }
}
