/*
 * Serializable notification entity: a type and text stamped with string time and date. Its
 * optional keys can tie it to a complaint and to an Admin, Department or User.
 * NotificationController returns lists of these by user id.
 */
namespace complaint_traking_system.Models
{
    using System;
    
    [Serializable]
    public partial class Notification
    {
        public int noti_id { get; set; }
        public string type { get; set; }
        public string time { get; set; }
        public string date { get; set; }
        public Nullable<int> complaint_id { get; set; }
        public Nullable<int> user_id { get; set; }
        public Nullable<int> admin_id { get; set; }
        public Nullable<int> dep_id { get; set; }
        public string text { get; set; }
    
        public virtual Admin Admin { get; set; }
        public virtual Complaint Complaint { get; set; }
        public virtual Department Department { get; set; }
        public virtual User User { get; set; }
    }
}
