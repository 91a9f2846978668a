/*
 * Handles mobile sign-in over Web API: the POST action checks the posted email and password, asks
 * the repository in the field for a matching user, and wraps the result in a holder with status
 * and message. The GET actions return fixed values, and PUT and DELETE do nothing.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using complaint_traking_system.Models;



namespace services.Controllers
{
    public class SignInController : ApiController
    {
        /// <summary>
        /// Created with each controller instance; a null result from its sign_in means the
        /// credentials found no user.
        /// </summary>
        IMobile obj = new MobileRepository();
        

        // GET api/<controller>
        public IEnumerable<string> Get()
        {
           
            return new string[] { "value1", "value2" };
        }

        // GET api/<controller>/5
        public string Get(int id)
        {
            return "value";
        }

        // POST api/<controller>
        public MobileUserDataHolder Post(Mobile_User mobile_user)
        {
            MobileUserDataHolder temp = new MobileUserDataHolder();
            Mobile_User m_user = new Mobile_User();
            // A missing body, email or password skips the lookup and reports failure; empty
            // strings still pass this check.
            if (mobile_user != null && mobile_user.email != null && mobile_user.password != null)
            {
                 m_user = obj.sign_in(mobile_user.email, mobile_user.password);
                if (m_user != null)
                {
                    
                    temp.status = "Success";
                    temp.message = "You have successfully signed in";
                    temp.mobile_user = m_user;
                    
                    return temp;
                }
                else
                {
                    temp.status = "Failure";
                    temp.message = "You have entered Invalid Username or password ";
                    // On failure the client gets only a status and message, with no user.
                    temp.mobile_user = null;
                    return temp;
                }

            }
            else
            {
                temp.status = "Failure";
                temp.message = "Fields cannot be null";
                temp.mobile_user = null;
                return temp;
            }
        }
       

        // PUT api/<controller>/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE api/<controller>/5
        public void Delete(int id)
        {
        }
        

        
    }
}
