/*
 * Complaint entity holding subject, detail, status, string date and time, and a map position. Its
 * optional u_id, d_id and cat_id keys point at a Mobile_User, a Dep and a Category. The
 * constructor starts the comment, map and notification collections empty.
 */
namespace complaint_traking_system.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Complaint
    {
        public Complaint()
        {
            this.Comments = new HashSet<Comment>();
            this.Maps = new HashSet<Map>();
            this.Notifications = new HashSet<Notification>();
        }
    
        public int complaint_id { get; set; }
        public string subject { get; set; }
        public string detail { get; set; }
        public string status { get; set; }
        public string date { get; set; }
        public string time { get; set; }
        public Nullable<int> u_id { get; set; }
        public Nullable<int> d_id { get; set; }
        public Nullable<int> cat_id { get; set; }
        /// <summary>
        /// lat and longitude are non-nullable decimals, so a complaint posted without them carries
        /// 0 for each.
        /// </summary>
        public decimal lat { get; set; }
        public decimal longitude { get; set; }
    
        public virtual Category Category { get; set; }
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual Mobile_User Mobile_User { get; set; }
        public virtual Dep Dep { get; set; }
        public virtual ICollection<Map> Maps { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
    }
}
