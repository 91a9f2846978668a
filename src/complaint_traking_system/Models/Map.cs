/*
 * Entity holding one map1 string, attached to a complaint through the optional complaint_id key.
 */
namespace complaint_traking_system.Models
{
    using System;
    
    public partial class Map
    {
        public int map_id { get; set; }
        public string map1 { get; set; }
        public Nullable<int> complaint_id { get; set; }
    
        public virtual Complaint Complaint { get; set; }
    }
}
