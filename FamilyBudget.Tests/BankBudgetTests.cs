/*
 * Integration tests for the account (Bank) and budget (Budget) pages, driven through HTTP forms
 * whose antiforgery tokens PosterFormulaire fetches first. Each test uses a newly registered user
 * and walks through create, details, edit and delete, checking the result either in the rendered
 * list or directly in the database with a new ApplicationDbContext. They also pin down two rules:
 * an empty required field gives the form back with a validation error, and an id that does not
 * exist or belongs to another user answers 404 and leaves the row untouched.
 */
using System.Net;
using FamilyBudget.Data;
using FamilyBudget.Models;
using Microsoft.EntityFrameworkCore;

namespace FamilyBudget.Tests
{
    [Collection("Application")]
    public class BankBudgetTests
    {
        private readonly FabriqueApplication _fabrique;

        public BankBudgetTests(FabriqueApplication fabrique)
        {
            _fabrique = fabrique;
        }

        [Fact]
        public async Task Bank_liste_cree_montre_modifie_et_supprime_un_compte()
        {
            var (client, id) = await _fabrique.ClientConnecte();
            var liste = await client.GetStringAsync("/Bank/bank");
            Assert.All(new[] { "Cash", "Visa", "Banque", "Epargne" }, t => Assert.Contains("<td>" + t + "</td>", liste));

            // The token is read from GET /Bank/Create; the client does not follow redirects, so
            // the 302's Location header can be checked.
            var creation = await FabriqueApplication.PosterFormulaire(client, "/Bank/Create", new Dictionary<string, string>
            {
                ["IdUtilisateur"] = id.ToString(), ["Type"] = "Livret", ["Solde"] = "150"
            });
            Assert.Equal("/Bank/bank", creation.Headers.Location.OriginalString);
            Assert.Contains("<td>Livret</td>", await client.GetStringAsync("/Bank/bank"));
            int idCompte;
            using (var contexte = new ApplicationDbContext())
            {
                // The new account's id is read from the database because the redirect does not
                // carry it; SingleAsync also proves that only one Livret account exists for this
                // user.
                idCompte = (await contexte.Comptes.SingleAsync(c => c.IdUtilisateur == id && c.Type == "Livret")).IdCompte;
            }
            Assert.Contains("Livret", await client.GetStringAsync("/Bank/Details/" + idCompte));

            await FabriqueApplication.PosterFormulaire(client, "/Bank/Edit/" + idCompte, new Dictionary<string, string>
            {
                ["IdCompte"] = idCompte.ToString(), ["IdUtilisateur"] = id.ToString(), ["Type"] = "Livret A", ["Solde"] = "275"
            });
            liste = await client.GetStringAsync("/Bank/bank");
            Assert.Contains("<td>Livret A</td>", liste);
            // Only the start of the cell is matched, so the balance's decimal formatting after 275
            // does not matter.
            Assert.Contains("<td>275", liste);

            // Delete is posted with an empty form; the token comes from GET /Bank/Delete/{id},
            // which must therefore render a form for that account.
            var suppression = await FabriqueApplication.PosterFormulaire(client, "/Bank/Delete/" + idCompte,
                new Dictionary<string, string>());
            Assert.Equal("/Bank/bank", suppression.Headers.Location.OriginalString);
            Assert.DoesNotContain("Livret", await client.GetStringAsync("/Bank/bank"));
        }

        [Fact]
        public async Task Budget_liste_cree_montre_modifie_et_supprime_un_budget()
        {
            var (client, id) = await _fabrique.ClientConnecte();

            var creation = await FabriqueApplication.PosterFormulaire(client, "/Budget/Create", new Dictionary<string, string>
            {
                ["IdUtilisateur"] = id.ToString(), ["Categorie"] = "Courses", ["MontantAlloue"] = "400"
            });
            Assert.Equal("/Budget/budget", creation.Headers.Location.OriginalString);
            Assert.Contains("<td>Courses</td>", await client.GetStringAsync("/Budget/budget"));
            int idBudget;
            using (var contexte = new ApplicationDbContext())
            {
                // SingleAsync holds because the user is new and this test creates only one budget
                // for them.
                idBudget = (await contexte.Bugdets.SingleAsync(b => b.IdUtilisateur == id)).IdBudget;
            }
            Assert.Contains("Courses", await client.GetStringAsync("/Budget/Details/" + idBudget));

            await FabriqueApplication.PosterFormulaire(client, "/Budget/Edit/" + idBudget, new Dictionary<string, string>
            {
                ["IdBudget"] = idBudget.ToString(), ["IdUtilisateur"] = id.ToString(), ["Categorie"] = "Alimentation", ["MontantAlloue"] = "450"
            });
            var liste = await client.GetStringAsync("/Budget/budget");
            Assert.Contains("<td>Alimentation</td>", liste);
            Assert.Contains("<td>450", liste);

            // Sans session, la suppression renvoie vers Login et le budget reste
            var anonyme = await FabriqueApplication.PosterFormulaire(_fabrique.NouveauClient(), "/Budget/Delete/" + idBudget,
                new Dictionary<string, string>(), "/Compte/Register");
            Assert.Equal("/Compte/Login", anonyme.Headers.Location.OriginalString);
            // The logged-in client still sees the budget, so the anonymous POST changed nothing.
            Assert.Contains("<td>Alimentation</td>", await client.GetStringAsync("/Budget/budget"));

            var suppression = await FabriqueApplication.PosterFormulaire(client, "/Budget/Delete/" + idBudget,
                new Dictionary<string, string>());
            Assert.Equal("/Budget/budget", suppression.Headers.Location.OriginalString);
            // After the real deletion the renamed category no longer appears in the list.
            Assert.DoesNotContain("Alimentation", await client.GetStringAsync("/Budget/budget"));
        }

        [Fact]
        public async Task Un_type_ou_une_categorie_vide_renvoie_le_formulaire()
        {
            var (client, id) = await _fabrique.ClientConnecte();

            var compte = await FabriqueApplication.PosterFormulaire(client, "/Bank/Create", new Dictionary<string, string>
            {
                ["IdUtilisateur"] = id.ToString(), ["Type"] = "", ["Solde"] = "10"
            });
            var budget = await FabriqueApplication.PosterFormulaire(client, "/Budget/Create", new Dictionary<string, string>
            {
                ["IdUtilisateur"] = id.ToString(), ["Categorie"] = "", ["MontantAlloue"] = "10"
            });

            // Both creates must return 200 with the form again instead of a redirect, and the
            // markup must carry the field-validation-error class.
            foreach (var reponse in new[] { compte, budget })
            {
                Assert.Equal(HttpStatusCode.OK, reponse.StatusCode);
                Assert.Contains("field-validation-error", await reponse.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public async Task Un_compte_ou_un_budget_inconnu_ou_d_un_autre_utilisateur_repond_404()
        {
            var (client, _) = await _fabrique.ClientConnecte();
            var (_, idAutre) = await _fabrique.ClientConnecte();
            int compteAutre, budgetAutre;
            using (var contexte = new ApplicationDbContext())
            {
                // The other user's rows: the first of the accounts created at registration, and a
                // budget added here whose id EF Core fills on save.
                compteAutre = (await contexte.Comptes.FirstAsync(c => c.IdUtilisateur == idAutre)).IdCompte;
                var budget = new Bugdet { IdUtilisateur = idAutre, Categorie = "Loisirs", MontantAlloue = 50 };
                contexte.Bugdets.Add(budget);
                await contexte.SaveChangesAsync();
                budgetAutre = budget.IdBudget;
            }

            // Unknown ids and ids owned by another user must give the same 404 on the details and
            // edit pages.
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Bank/Details/999999")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Budget/Details/999999")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Bank/Details/" + compteAutre)).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Budget/Edit/" + budgetAutre)).StatusCode);

            // Les formulaires envoyés sur leurs ids ne les changent pas
            await FabriqueApplication.PosterFormulaire(client, "/Bank/Delete/" + compteAutre, new Dictionary<string, string>(), "/Bank/Create");
            // The edit omits IdUtilisateur; it must still answer 404 and leave the category as
            // Loisirs.
            var modification = await FabriqueApplication.PosterFormulaire(client, "/Budget/Edit/" + budgetAutre, new Dictionary<string, string>
            {
                ["IdBudget"] = budgetAutre.ToString(), ["Categorie"] = "Autre", ["MontantAlloue"] = "1"
            }, "/Budget/Create");
            Assert.Equal(HttpStatusCode.NotFound, modification.StatusCode);
            using (var contexte = new ApplicationDbContext())
            {
                Assert.True(await contexte.Comptes.AnyAsync(c => c.IdCompte == compteAutre));
                Assert.Equal("Loisirs", (await contexte.Bugdets.SingleAsync(b => b.IdBudget == budgetAutre)).Categorie);
            }
        }
    }
}
