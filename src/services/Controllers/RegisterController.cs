/*
 * Web API endpoint through which a client files a complaint. Post checks the posted Complaint and
 * hands it to the mobile repository's register_complaint. It answers with a ComplaintDataHolder
 * whose status is Success or Failure. The two Get actions return fixed strings, and Put and Delete
 * do nothing.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using complaint_traking_system.Models;
using System.Data.Entity;
using WebMatrix.WebData;
using System.Web.Script;
using System.Web.Script.Serialization;

namespace services.Controllers
{
    public class RegisterController : ApiController
    {
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        public string Get(int id)
        {
            return "value";
        }

        /// <summary>
        /// Web API creates a controller per request, so each request gets its own repository.
        /// </summary>
        private IMobile obj = new MobileRepository();

        public ComplaintDataHolder Post(Complaint complaint_obj)
        {
            ComplaintDataHolder complaint_data = new ComplaintDataHolder();
            // Only subject and detail are checked. A complaint with empty strings, or with no
            // category or user id, still reaches the repository.
            if (complaint_obj != null && complaint_obj.subject!=null && complaint_obj.detail!=null) {
                   // Both outcomes echo the posted object back to the client, and only status and
                   // message tell them apart.
                   if(obj.register_complaint(complaint_obj))
                   {
                       complaint_data.status = "Success";
                       complaint_data.message = "Your Complaint Has been registered Successfully";
                       complaint_data.complaint_obj = complaint_obj;
                       return complaint_data;
                   }
                   else
                   {
                       complaint_data.status = "Failure";
                       complaint_data.message = "Error Occured While registering Complaint";
                       complaint_data.complaint_obj = complaint_obj;
                       return complaint_data;
                   }

            }
            else
            {
                // Validation failure is the only case that returns no complaint object.
                complaint_data.status = "Failure";
                complaint_data.message = "Fields cannot be null";
                complaint_data.complaint_obj = null;
                return complaint_data;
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
