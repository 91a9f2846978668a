/*
 * Serializable entity class for an administrator account. The constructor starts both navigation
 * collections as empty HashSets, so comments and notifications can be added to a new admin without
 * null checks.
 */
namespace complaint_traking_system.Models
{
    using System;
    using System.Collections.Generic;
    
    [Serializable]
    public partial class Admin
    {
        public Admin()
        {
            this.Comments = new HashSet<Comment>();
            this.Notifications = new HashSet<Notification>();
        }
    
        public int admin_id { get; set; }
        public string passowrd { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string secondary_email { get; set; }
        public string phone { get; set; }
        public string photo { get; set; }
        public string houseNo { get; set; }
        public string street { get; set; }
        public string city { get; set; }
    
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
    }
}
