/*
 * Row of the Mobile_User table, keyed by u_id as the context declares.
 */
namespace complaint_traking_system.Models
{
    public partial class Mobile_User
    {
        public int u_id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public string phone { get; set; }
    }
}
