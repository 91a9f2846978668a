/*
 * A department entity separate from Department. It groups Categories and Complaints and keeps
 * nullable Count and SolvedCom totals. DepRepository reaches complaints through this class by
 * matching names.
 */
namespace complaint_traking_system.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Dep
    {
        public Dep()
        {
            this.Categories = new HashSet<Category>();
            this.Complaints = new HashSet<Complaint>();
        }
    
        public int d_id { get; set; }
        public string name { get; set; }
        public Nullable<int> Count { get; set; }
        public Nullable<int> SolvedCom { get; set; }
    
        public virtual ICollection<Category> Categories { get; set; }
        public virtual ICollection<Complaint> Complaints { get; set; }
    }
}
