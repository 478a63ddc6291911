/*
 * Holds one user's account, its type and its balance, which is stored with two decimal places.
 */
using System.ComponentModel.DataAnnotations;

namespace FamilyBudget.Models
{
    public class Compte
    {
        public int IdCompte { get; set; }
        public int IdUtilisateur { get; set; }
        [Required]
        public string Type { get; set; }
        public decimal Solde { get; set; }
    }
}
