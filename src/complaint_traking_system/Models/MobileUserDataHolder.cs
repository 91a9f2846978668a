/*
 * Response envelope carrying a status word, a message and the Mobile_User concerned.
 */
using System.Web;

namespace complaint_traking_system.Models
{
    public class MobileUserDataHolder
    {
        public string status { get; set; }
        public string message { get; set; }
        public Mobile_User mobile_user { get; set; }

    }
}
