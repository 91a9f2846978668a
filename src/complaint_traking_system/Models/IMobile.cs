/*
 * Declares mobile-client operations: sign-up and sign-in both return a Mobile_User, notifications
 * are fetched by user id, and complaint registration reports a bool.
 */
namespace complaint_traking_system.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public interface IMobile
    {
        Mobile_User sign_up(Mobile_User user);
        Mobile_User sign_in(string email, string password);
        List<Notification> get_notification(int uid);
        bool register_complaint(Complaint obj);
    }
}
