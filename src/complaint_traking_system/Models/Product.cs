/*
 * Row of per-department complaint figures held as strings: name, total and solved.
 */
using System.Web;

namespace complaint_traking_system.Models
{
    public class Product
    {
       public string DepName { get; set; } 
       public string TotComplain { get; set; }
       public string SolCompalin { get; set; }
    }
}
