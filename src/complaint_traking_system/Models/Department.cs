/*
 * Serializable entity for a department account: password, contact details, place and city. The
 * constructor starts its comment, notification and request collections empty.
 * AdminRepository.addDep generates the password when it creates a department.
 */
namespace complaint_traking_system.Models
{
    using System;
    using System.Collections.Generic;
    
    [Serializable]
    public partial class Department
    {
        public Department()
        {
            this.Comments = new HashSet<Comment>();
            this.Notifications = new HashSet<Notification>();
            this.Requests = new HashSet<Request>();
        }
    
        public int dep_id { get; set; }
        public string password { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string secondary_email { get; set; }
        public string phone { get; set; }
        public string photo { get; set; }
        public string place { get; set; }
        public string city { get; set; }
    
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
        public virtual ICollection<Request> Requests { get; set; }
    }
}
