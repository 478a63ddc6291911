/*
 * Holds one user's budget category and the amount allotted to it, keyed by IdBudget.
 */
using System.ComponentModel.DataAnnotations;

namespace FamilyBudget.Models
{
    public class Bugdet
    {
        public int IdBudget { get; set; }
        public int IdUtilisateur { get; set; }
        [Required]
        public string Categorie { get; set; }
        public decimal MontantAlloue { get; set; }
    }
}
