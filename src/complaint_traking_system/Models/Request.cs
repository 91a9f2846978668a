/*
 * Row of the Request table, keyed by request_id. dep_id may be null, and date and time are kept as
 * strings, so they compare and sort as text rather than as dates.
 */
namespace complaint_traking_system.Models
{
    using System;

    public partial class Request
    {
        public int request_id { get; set; }
        public string type { get; set; }
        public Nullable<int> dep_id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string secondary_email { get; set; }
        public string phone { get; set; }
        public string place { get; set; }
        public string city { get; set; }
        public string photo { get; set; }
        public string status { get; set; }
        public string date { get; set; }
        public string time { get; set; }
    }
}
