/*
 * Web API controller for notifications. Get by uid is the one action with logic: it asks the
 * mobile repository for that user's notifications and wraps them in a NotificationDataHolder. The
 * remaining actions return fixed values, echo their input or do nothing.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using complaint_traking_system.Models;

namespace services.Controllers
{
    public class NotificationController : ApiController
    {



        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }


        /// <summary>
        /// Web API creates a controller per request, so each request gets its own MobileRepository.
        /// </summary>
        private IMobile obj = new MobileRepository();

        public NotificationDataHolder Get(int uid)
        {
            NotificationDataHolder message = new NotificationDataHolder();
            List<Notification> n_list = obj.get_notification(uid); 
            // Having no notifications is reported as Failure, yet the empty list is still
            // returned, so the client always receives a list.
            if(n_list.Count==0)
            {
                message.status = "Failure";
                message.message = "No Notifications Found";
                message.liist = n_list;
                return message;
            }
            else
            {
                message.status = "Success";
                message.message = "Notifications are found Successfully ";
                message.liist = n_list;
                return message;
            }
        }

        // POST api/<controller>
        public string Post(string city)
        {
            // The city value is returned unchanged and nothing is stored.
            return city;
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
