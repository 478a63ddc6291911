/*
 * Carries one account type with the total spent from it.
 */
namespace FamilyBudget.DTOs
{
    public class DepenseCompteDTO
    {
        public string TypeCompte { get; set; }
        public decimal TotalDepenses { get; set; }
    }
}
