/*
 * Holds one user record: credentials, contact fields and collections of the user's comments and
 * notifications. The Serializable attribute lets .NET serializers write it out.
 */
namespace complaint_traking_system.Models
{
    using System;
    using System.Collections.Generic;
    
    [Serializable]
    public class User
    {
        /// <summary>
        /// Both collections start as empty HashSets, so code can add to them without a null check,
        /// though their setters can still replace them.
        /// </summary>
        public User()
        {
            this.Comments = new HashSet<Comment>();
            this.Notifications = new HashSet<Notification>();
        }

        public int user_id { get; set; }
        public string password { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string secondary_email { get; set; }
        public string phone_ { get; set; }
        public string photo { get; set; }
        /// <summary>
        /// This property sits beside password; nothing in this class compares the two values.
        /// </summary>
        public string confirmPass { get; set; }
    
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
    }
}
