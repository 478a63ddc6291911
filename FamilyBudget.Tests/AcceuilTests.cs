/*
 * Integration tests for the home controller's pages and JSON feeds, run against the shared
 * application from the "Application" collection. Each test registers and logs in a fresh user
 * through ClientConnecte, writes rows straight into the database with its own
 * ApplicationDbContext, then reads the rendered HTML or JSON and compares totals or list contents.
 * Because every user is new, the expected values come only from that user's rows, even though all
 * tests share one database.
 */
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using FamilyBudget.Data;
using FamilyBudget.DTOs;
using FamilyBudget.Models;

namespace FamilyBudget.Tests
{
    [Collection("Application")]
    public class AcceuilTests
    {
        /// <summary>
        /// Fixture injected by xUnit for the collection; it holds the running application and the
        /// helper that builds logged-in clients.
        /// </summary>
        private readonly FabriqueApplication _fabrique;

        public AcceuilTests(FabriqueApplication fabrique)
        {
            _fabrique = fabrique;
        }

        // Un utilisateur avec des dépenses sur Cash (novembre et décembre) et Visa (décembre)
        private async Task<HttpClient> ClientAvecDepenses()
        {
            var (client, id) = await _fabrique.ClientConnecte();
            using (var contexte = new ApplicationDbContext())
            {
                var budget = new Bugdet { IdUtilisateur = id, Categorie = "Divers", MontantAlloue = 100 };
                contexte.Bugdets.Add(budget);
                // The budget is saved first so EF Core fills budget.IdBudget before the expenses
                // refer to it.
                contexte.SaveChanges();
                // Registration gives each user one account per type, so this map holds Cash, Visa,
                // Banque and Epargne; ToDictionary would throw if a type appeared twice.
                var comptes = contexte.Comptes.Where(c => c.IdUtilisateur == id).ToDictionary(c => c.Type, c => c.IdCompte);
                // The totals the tests expect follow from this seed: Cash 10 + 5 = 15, Visa 20,
                // Banque and Epargne 0; by month, 10 in the first month and 5 + 20 = 25 in the
                // second.
                foreach (var (type, montant, date) in new[] { ("Cash", 10m, new DateTime(2026, 11, 3)),
                    ("Cash", 5m, new DateTime(2026, 12, 4)), ("Visa", 20m, new DateTime(2026, 12, 9)) })
                {
                    contexte.Depenses.Add(new Depense { IdUtilisateur = id, IdCompte = comptes[type], IdBudget = budget.IdBudget,
                        Montant = montant, DateDepense = date });
                }
                contexte.SaveChanges();
            }
            return client;
        }

        [Fact]
        public async Task Les_deux_flux_JSON_totalisent_par_compte_et_par_mois()
        {
            var client = await ClientAvecDepenses();

            var parCompte = await client.GetFromJsonAsync<List<DepenseCompteDTO>>("/Acceuil/GetDepensesParCompte");
            var parMois = await client.GetFromJsonAsync<List<DepenseMoisDTO>>("/Acceuil/GetDepensesParMois");

            // The per-account feed must list every account of the user, including accounts with no
            // expense, which show 0.
            Assert.Equal(new Dictionary<string, decimal> { ["Cash"] = 15, ["Visa"] = 20, ["Banque"] = 0, ["Epargne"] = 0 },
                parCompte.ToDictionary(d => d.TypeCompte, d => d.TotalDepenses));
            // The expected keys are month names formatted with "MMMM", so the feed's Mois is
            // compared as a month name, not a number.
            Assert.Equal(new Dictionary<string, decimal>
            {
                [new DateTime(2026, 11, 1).ToString("MMMM")] = 10, [new DateTime(2026, 12, 1).ToString("MMMM")] = 25
            }, parMois.ToDictionary(d => d.Mois, d => d.Montant));

            // La page Stats, dans la mise en page, lit ces deux flux
            var page = await client.GetStringAsync("/Acceuil/Stats");
            // The Stats page must be rendered inside the layout, marked by <nav>, and its script
            // must name both feed URLs as quoted strings.
            Assert.Contains("<nav>", page);
            Assert.Contains("'/Acceuil/GetDepensesParCompte'", page);
            Assert.Contains("'/Acceuil/GetDepensesParMois'", page);
        }

        [Fact]
        public async Task Timeline_liste_les_comptes_de_l_utilisateur_avec_leur_solde()
        {
            var (client, id) = await _fabrique.ClientConnecte();
            // The second user's Cash balance is set to 99; because it never appears in the result,
            // Timeline is shown to list only the logged-in user's accounts.
            var (_, idAutre) = await _fabrique.ClientConnecte();
            using (var contexte = new ApplicationDbContext())
            {
                contexte.Comptes.Single(c => c.IdUtilisateur == id && c.Type == "Visa").Solde = 12.50m;
                contexte.Comptes.Single(c => c.IdUtilisateur == idAutre && c.Type == "Cash").Solde = 99m;
                contexte.SaveChanges();
            }

            var html = await client.GetStringAsync("/Acceuil/Timeline");

            // Each <li> text is captured and sorted, so the assertion does not depend on the
            // page's order; balances are expected with two decimals.
            var lignes = Regex.Matches(html, @"<li>([^<]*)</li>").Select(m => m.Groups[1].Value).Order();
            Assert.Equal(new[] { "Banque : 0.00", "Cash : 0.00", "Epargne : 0.00", "Visa : 12.50" }, lignes);
        }

        [Fact]
        public async Task Recap_donne_le_total_des_depenses_de_chaque_compte()
        {
            var client = await ClientAvecDepenses();

            var html = await client.GetStringAsync("/Acceuil/recap");

            // In each table row the first cell is the account type and the third is its total; the
            // middle cell is ignored, and ToDictionary throws if a type appears in two rows.
            var totaux = Regex.Matches(html, @"<td>(\w+)</td>\s*<td>[^<]*</td>\s*<td>([^<]*)</td>")
                .ToDictionary(m => m.Groups[1].Value, m => decimal.Parse(m.Groups[2].Value));
            Assert.Equal(new Dictionary<string, decimal> { ["Cash"] = 15, ["Visa"] = 20, ["Banque"] = 0, ["Epargne"] = 0 }, totaux);
        }

        [Fact]
        public async Task Search_filtre_les_comptes_dans_la_vue_partielle()
        {
            var (client, _) = await _fabrique.ClientConnecte();

            var tous = await client.GetStringAsync("/Acceuil/Search");
            var filtre = await client.GetStringAsync("/Acceuil/Search?searchQuery=Vi");

            // Without a query, the search must show all four account types.
            Assert.All(new[] { "Cash", "Visa", "Banque", "Epargne" }, t => Assert.Contains("<td>" + t + "</td>", tous));
            Assert.Contains("<td>Visa</td>", filtre);
            // With searchQuery=Vi only Visa remains, and the response is a partial view without
            // the layout's <html> element.
            Assert.All(new[] { "Cash", "Banque", "Epargne" }, t => Assert.DoesNotContain(t, filtre));
            Assert.DoesNotContain("<html", filtre);
        }
    }
}
