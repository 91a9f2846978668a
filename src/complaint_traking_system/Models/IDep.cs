/*
 * Declares department operations: list the complaints for a department id and delete a department
 * profile.
 */
using System.Collections.Generic;
using System.Web;

namespace complaint_traking_system.Models
{
    public interface IDep
    {
        List<Complaint> view_my_comp(int dep_id);
        bool del_prof(Department obj);
    }
}
