/*
 * Carries the email and password that a sign-in form submits; both are required.
 */
using System.ComponentModel.DataAnnotations;

namespace FamilyBudget.ViewModels
{
    public class LoginViewModel
    {
        [Required]
        public string Email { get; set; }
        [Required]
        public string MotPasse { get; set; }
    }
}
