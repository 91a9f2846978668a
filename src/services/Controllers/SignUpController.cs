/*
 * Accepts sign-ups from the mobile app through a Web API POST and answers with a
 * MobileUserDataHolder carrying a status, a message and, on success, the stored user. Post checks
 * the input in a fixed order, then asks CheckUserName whether the email is free, and only then
 * stores the user through the IMobile repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Http;
using complaint_traking_system.Models;

namespace services.Controllers
{
    public class SignUpController : ApiController
    {
        /// <summary>
        /// A MobileRepository is created directly for each controller instance; its sign_up call
        /// does the storing.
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

        public MobileUserDataHolder Post(Mobile_User user)
        {
            // Checks run in this order: required fields, password length, email format,
            // uniqueness; the first failure returns status "Failure" with a message and a null
            // mobile_user.
            MobileUserDataHolder temp = new MobileUserDataHolder();
            Mobile_User m_user = new Mobile_User();
            if(user != null && user.email!=null && user.name != null && user.password != null){
                
                    // The test is at least six characters, so a six-character password passes.
                    if(user.password.Length>=6){
                            Regex emailRegex = new Regex(@"^[a-zA-Z][\w\.-]{2,28}[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
                            if(emailRegex.IsMatch(user.email)){
                // True means no mobile user has this email yet.
                if(CheckUserName(user.email))
                {
                   
                    m_user = obj.sign_up(user);
                    temp.status = "Success";
                    temp.message = "You have successfully signed up";
                    temp.mobile_user = m_user;
                    return temp;
                }
                else
                {
                    temp.status = "Failure";
                    temp.message = "Username/Email already exists";
                    temp.mobile_user = null;
                    return temp;
                }
                }
                    
                    else {
                        temp.status = "Failure";
                        temp.message = "You have entered Invalid email";
                        temp.mobile_user = null;
                        return temp;
                    }
                    }
                     
                    
                    else
                    {
                        temp.status = "Failure";
                        temp.message = "Password must be greater than 6 letters";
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
        public bool CheckUserName(string email)
        {
            using (CTSEntities4 db = new CTSEntities4())
            {
                List<Mobile_User> users = db.Mobile_User.ToList();
                foreach(Mobile_User temp in users){
                    if (temp.email.Equals(email))
                    {

                        return false;
                    }
                }
                return true;
            }
        }

        

    }
}
