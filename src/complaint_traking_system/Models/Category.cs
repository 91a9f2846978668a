/*
 * Category entity tied to a Dep through the optional dep_id key. The constructor starts Complaints
 * as an empty set.
 */
namespace complaint_traking_system.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Category
    {
        public Category()
        {
            this.Complaints = new HashSet<Complaint>();
        }
    
        public int cat_id { get; set; }
        public string name { get; set; }
        public Nullable<int> dep_id { get; set; }
    
        public virtual Dep Dep { get; set; }
        public virtual ICollection<Complaint> Complaints { get; set; }
    }
}
