/*
 * Integration tests for the expense (Depense) pages: creation, listing, details, editing and
 * deletion through forms protected by antiforgery tokens, and isolation between users.
 * BudgetEtCompte prepares the budget and account that a form refers to, and Champs builds the
 * posted fields, so each test only varies amounts and dates. Dates are posted and expected in ISO
 * year-month-day form, and the database is queried directly to get ids and to confirm that rows
 * another user tried to change stayed as they were.
 */
using System.Net;
using FamilyBudget.Data;
using FamilyBudget.Models;
using Microsoft.EntityFrameworkCore;

namespace FamilyBudget.Tests
{
    [Collection("Application")]
    public class DepenseTests
    {
        private readonly FabriqueApplication _fabrique;

        public DepenseTests(FabriqueApplication fabrique)
        {
            _fabrique = fabrique;
        }

        // Un budget pour l'utilisateur et l'id de son compte du type donné
        private static async Task<(int IdBudget, int IdCompte)> BudgetEtCompte(int idUtilisateur, string type)
        {
            using (var contexte = new ApplicationDbContext())
            {
                var budget = new Bugdet { IdUtilisateur = idUtilisateur, Categorie = "Courses", MontantAlloue = 300 };
                contexte.Bugdets.Add(budget);
                await contexte.SaveChangesAsync();
                var compte = await contexte.Comptes.SingleAsync(c => c.IdUtilisateur == idUtilisateur && c.Type == type);
                return (budget.IdBudget, compte.IdCompte);
            }
        }

        /// <summary>
        /// The keys match the expense form's field names; IdDepenses is not included, and callers
        /// add it for edits.
        /// </summary>
        private static Dictionary<string, string> Champs(int idUtilisateur, int idCompte, int idBudget, string montant, string date)
        {
            return new Dictionary<string, string>
            {
                ["IdUtilisateur"] = idUtilisateur.ToString(), ["IdCompte"] = idCompte.ToString(),
                ["IdBudget"] = idBudget.ToString(), ["Montant"] = montant, ["DateDepense"] = date
            };
        }

        [Fact]
        public async Task Depense_cree_montre_modifie_et_supprime()
        {
            var (client, id) = await _fabrique.ClientConnecte();
            var (idBudget, idCompte) = await BudgetEtCompte(id, "Visa");

            var creation = await FabriqueApplication.PosterFormulaire(client, "/Depense/Create",
                Champs(id, idCompte, idBudget, "42", "2026-11-05"));
            await FabriqueApplication.PosterFormulaire(client, "/Depense/Create",
                Champs(id, idCompte, idBudget, "17", "2026-12-01"));

            // Only the first creation's redirect is checked.
            Assert.Equal("/Depense/depense", creation.Headers.Location.OriginalString);
            // Both list pages must show each expense's date in ISO form and the account type Visa,
            // resolved from IdCompte.
            foreach (var page in new[] { "/Depense/depense", "/Depense/DetailAll" })
            {
                var liste = await client.GetStringAsync(page);
                Assert.Contains("<td>2026-11-05</td>", liste);
                Assert.Contains("<td>2026-12-01</td>", liste);
                Assert.Contains("<td>Visa</td>", liste);
            }
            int[] ids;
            using (var contexte = new ApplicationDbContext())
            {
                // Ordered by date, ids[0] is the expense of 42 and ids[1] the expense of 17.
                ids = await contexte.Depenses.Where(d => d.IdUtilisateur == id).OrderBy(d => d.DateDepense)
                    .Select(d => d.IdDepenses).ToArrayAsync();
            }
            var details = await client.GetStringAsync("/Depense/Details/" + ids[0]);
            Assert.Contains("<dd>Visa</dd>", details);
            // Details must show the account type and the user's surname as joined values, not raw
            // ids.
            Assert.Contains("<dd>Martin</dd>", details);

            var champs = Champs(id, idCompte, idBudget, "55", "2026-10-20");
            champs["IdDepenses"] = ids[0].ToString();
            // The edit changes the amount to 55 and moves the date earlier, then redirects back to
            // the list.
            var modification = await FabriqueApplication.PosterFormulaire(client, "/Depense/Edit/" + ids[0], champs);
            Assert.Equal("/Depense/depense", modification.Headers.Location.OriginalString);
            var apres = await client.GetStringAsync("/Depense/DetailAll");
            Assert.Contains("<td>2026-10-20</td>", apres);
            Assert.Contains("<td>55", apres);

            await FabriqueApplication.PosterFormulaire(client, "/Depense/Delete/" + ids[1],
                new Dictionary<string, string>());
            // Deleting ids[1], the later expense, removes its date from DetailAll.
            Assert.DoesNotContain("2026-12-01", await client.GetStringAsync("/Depense/DetailAll"));
        }

        [Fact]
        public async Task Chaque_utilisateur_ne_voit_et_ne_touche_que_ses_depenses()
        {
            var (client, id) = await _fabrique.ClientConnecte();
            var (autreClient, autreId) = await _fabrique.ClientConnecte();
            var (idBudget, idCompte) = await BudgetEtCompte(id, "Cash");
            var (autreBudget, autreCompte) = await BudgetEtCompte(autreId, "Banque");
            await FabriqueApplication.PosterFormulaire(client, "/Depense/Create",
                Champs(id, idCompte, idBudget, "12", "2026-09-01"));
            await FabriqueApplication.PosterFormulaire(autreClient, "/Depense/Create",
                Champs(autreId, autreCompte, autreBudget, "99", "2026-09-02"));

            // Both list pages must show only the logged-in user's expense of 12, never the other
            // user's expense of 99.
            var miennes = await client.GetStringAsync("/Depense/DetailAll");
            var toutes = await client.GetStringAsync("/Depense/depense");

            Assert.Contains("<td>2026-09-01</td>", miennes);
            Assert.DoesNotContain("<td>2026-09-02</td>", miennes);
            Assert.Contains("<td>2026-09-01</td>", toutes);
            Assert.DoesNotContain("<td>2026-09-02</td>", toutes);

            // L'autre utilisateur ne lit, ne modifie ni ne supprime la dépense, et n'en crée pas au nom du premier
            int idDepense;
            using (var contexte = new ApplicationDbContext())
            {
                // SingleAsync holds because the first user has exactly one expense at this point.
                idDepense = (await contexte.Depenses.SingleAsync(d => d.IdUtilisateur == id)).IdDepenses;
            }
            Assert.Equal(HttpStatusCode.NotFound, (await autreClient.GetAsync("/Depense/Details/" + idDepense)).StatusCode);
            var champs = Champs(autreId, autreCompte, autreBudget, "1", "2026-01-01");
            champs["IdDepenses"] = idDepense.ToString();
            // The other client reads its token from its own Create page because Edit on a foreign
            // id answers 404 and has no form.
            var modification = await FabriqueApplication.PosterFormulaire(autreClient, "/Depense/Edit/" + idDepense, champs, "/Depense/Create");
            Assert.Equal(HttpStatusCode.NotFound, modification.StatusCode);
            await FabriqueApplication.PosterFormulaire(autreClient, "/Depense/Delete/" + idDepense,
                new Dictionary<string, string>(), "/Depense/Create");
            // This create carries the first user's IdUtilisateur while being posted by the other
            // user's session.
            await FabriqueApplication.PosterFormulaire(autreClient, "/Depense/Create",
                Champs(id, autreCompte, autreBudget, "33", "2026-09-03"));
            using (var contexte = new ApplicationDbContext())
            {
                // The first user's expense keeps 12 after the edit and delete attempts, and the
                // create of 33 is stored under the other user, not under the id it named.
                Assert.Equal(12m, (await contexte.Depenses.SingleAsync(d => d.IdDepenses == idDepense)).Montant);
                Assert.Equal(autreId, (await contexte.Depenses.SingleAsync(d => d.Montant == 33m)).IdUtilisateur);
            }
        }

        [Fact]
        public async Task Une_depense_inconnue_repond_404()
        {
            var (client, _) = await _fabrique.ClientConnecte();

            // An id that matches no expense must answer 404 rather than an error page.
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Depense/Details/999999")).StatusCode);
        }
    }
}
