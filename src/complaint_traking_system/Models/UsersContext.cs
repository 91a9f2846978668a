/*
 * Entity Framework context over the DefaultConnection database, exposing only UserProfiles. The
 * membership filter uses it to create that database.
 */
using System.Data.Entity;

namespace complaint_traking_system.Models
{
    public class UsersContext : DbContext
    {
        public UsersContext()
            : base("DefaultConnection")
        {
        }

        public DbSet<UserProfile> UserProfiles { get; set; }
    }
}
