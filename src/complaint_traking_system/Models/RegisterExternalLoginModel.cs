/*
 * Form model for naming an account after an external login. UserName must be present for
 * validation to pass and is labelled "User name".
 */
using System.ComponentModel.DataAnnotations;

namespace complaint_traking_system.Models
{
    public class RegisterExternalLoginModel
    {
        [Required]
        [Display(Name = "User name")]
        public string UserName { get; set; }

        public string ExternalLoginData { get; set; }
    }
}
