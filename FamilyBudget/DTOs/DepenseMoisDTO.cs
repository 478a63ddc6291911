/*
 * Carries one month label with the amount spent in it.
 */
namespace FamilyBudget.DTOs
{
    public class DepenseMoisDTO
    {
        public string Mois { get; set; }
        public decimal Montant { get; set; }
    }
}
