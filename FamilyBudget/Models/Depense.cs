/*
 * Records one amount spent on a given day, keyed to a user, an account and a budget. Only the user
 * and the account have navigation objects.
 */
using System;

namespace FamilyBudget.Models
{
    public class Depense
    {
        public int IdDepenses { get; set; }
        public int IdUtilisateur { get; set; }
        public int IdCompte { get; set; }
        public int IdBudget { get; set; }
        public decimal Montant { get; set; }
        public DateTime DateDepense { get; set; }

        public Compte Compte { get; set; }
        public Utilisateur Utilisateur { get; set; }
    }
}
