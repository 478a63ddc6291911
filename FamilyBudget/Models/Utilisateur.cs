/*
 * Holds one registered user's name, first name, birth date, email and stored password. The context
 * requires all the strings and limits each to 128 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FamilyBudget.Models
{
    public class Utilisateur
    {
        public int IdUtilisateur { get; set; }
        [Required]
        public string Nom { get; set; }
        [Required]
        public string Prenom { get; set; }
        public DateTime DateDeNaissance { get; set; }
        [Required]
        public string Email { get; set; }
        // Colonne mot_de_passe : le mot de passe haché
        [Required]
        public string MotPasse { get; set; }
    }
}
