/*
 * Response envelope for notification lookups. liist holds the matches and comes back as an empty
 * list when none are found.
 */
using System.Collections.Generic;
using System.Web;
using complaint_traking_system.Models;
namespace complaint_traking_system.Models
{
    public class NotificationDataHolder
    {
        public string status { get; set; }
        public string message { get; set; }
        public List<Notification> liist { get; set; }
    }
}
