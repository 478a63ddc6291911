/*
 * Carries the fields that a sign-up form submits, which match Utilisateur's fields except the id.
 * Every field is marked as required for model validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FamilyBudget.ViewModels
{
    public class RegisterViewModel
    {
        [Required]
        public string Nom { get; set; }
        [Required]
        public string Prenom { get; set; }
        [Required]
        public DateTime DateDeNaissance { get; set; }
        [Required]
        public string Email { get; set; }
        [Required]
        public string MotPasse { get; set; }
    }
}
