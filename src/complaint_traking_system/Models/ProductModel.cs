/*
 * View model with department, total and solved complaint strings, plus a nested Product row.
 */
using System.Web;

namespace complaint_traking_system.Models
{
    public class ProductModel
    {
        public string Department { get; set; }
        public string Total_Complaint { get; set; }
        public string SolvedComplaint { get; set; }
        public Product ProductData { get; set; }
    }
}
