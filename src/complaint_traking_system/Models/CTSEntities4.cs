/*
 * Entity Framework context over the connection string named CTSEntities4, exposing the tables the
 * site reads and writes. The static constructor turns off database initialization, so the schema
 * must already exist. The instance constructor turns off proxies and lazy loading, so entities are
 * plain class instances and related rows load only when queried explicitly. OnModelCreating
 * declares every key, because none of these key names fit EF's Id or ClassNameId convention.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace complaint_traking_system.Models
{
    public class CTSEntities4 : DbContext
    {
        static CTSEntities4()
        {
            Database.SetInitializer<CTSEntities4>(null);
        }

        public CTSEntities4()
            : base("name=CTSEntities4")
        {
            this.Configuration.ProxyCreationEnabled = false;
            this.Configuration.LazyLoadingEnabled = false;
        }

        public DbSet<Admin> Admins { get; set; }
        public DbSet<Comment> Comments { get; set; }
        public DbSet<Complaint> Complaints { get; set; }
        public DbSet<Dep> Deps { get; set; }
        public DbSet<Department> Departments { get; set; }
        public DbSet<Mobile_User> Mobile_User { get; set; }
        public DbSet<Notification> Notifications { get; set; }
        public DbSet<Request> Requests { get; set; }
        public DbSet<User> Users { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, EF would look for pluralized tables such as Complaints instead of
            // Complaint.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            modelBuilder.Entity<Admin>().HasKey(x => x.admin_id);
            modelBuilder.Entity<Category>().HasKey(x => x.cat_id);
            modelBuilder.Entity<Comment>().HasKey(x => x.comment_id);
            modelBuilder.Entity<Complaint>().HasKey(x => x.complaint_id);
            modelBuilder.Entity<Dep>().HasKey(x => x.d_id);
            modelBuilder.Entity<Department>().HasKey(x => x.dep_id);
            modelBuilder.Entity<Map>().HasKey(x => x.map_id);
            modelBuilder.Entity<Mobile_User>().HasKey(x => x.u_id);
            modelBuilder.Entity<Notification>().HasKey(x => x.noti_id);
            modelBuilder.Entity<Request>().HasKey(x => x.request_id);
            modelBuilder.Entity<User>().HasKey(x => x.user_id);
            // dep_id may be null, so a category can exist without a department.
            modelBuilder.Entity<Category>().HasOptional(x => x.Dep).WithMany(x => x.Categories).HasForeignKey(x => x.dep_id);
        }
    }
}
