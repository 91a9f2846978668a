/*
 * Response envelope that pairs a status word and message with the complaint concerned. The
 * complaint is null when validation fails.
 */
using System.Web;
using complaint_traking_system.Models;
namespace complaint_traking_system.Models
{
    public class ComplaintDataHolder
    {
        public string status { get; set; }
        public string message { get; set; }
        public Complaint complaint_obj { get; set; }
    }
}
