/*
 * Integration tests for registration, login, logout and the login partial. Registration must store
 * the user with a password that is no longer the clear text and create four accounts with zero
 * balances in a fixed order. Login must redirect home and open a session, including for a stored
 * password that is not a hash, which login then replaces. Bad input must give the form back with
 * status 200 and create nothing, and after logout every guarded page must redirect to Login.
 */
using System.Net;
using System.Net.Http.Json;
using FamilyBudget.Data;
using FamilyBudget.DTOs;
using FamilyBudget.Models;
using Microsoft.EntityFrameworkCore;

namespace FamilyBudget.Tests
{
    [Collection("Application")]
    public class CompteTests
    {
        private readonly FabriqueApplication _fabrique;

        public CompteTests(FabriqueApplication fabrique)
        {
            _fabrique = fabrique;
        }

        [Fact]
        public async Task Register_cree_l_utilisateur_et_ses_quatre_comptes()
        {
            // A plain client is used instead of ClientConnecte so the registration response itself
            // can be inspected.
            var client = _fabrique.NouveauClient();
            var reponse = await FabriqueApplication.Poster(client, "/Compte/Register", new Dictionary<string, string>
            {
                ["Nom"] = "Durand", ["Prenom"] = "Paul", ["DateDeNaissance"] = "1990-07-21",
                ["Email"] = "paul.durand@test.fr", ["MotPasse"] = "motdepasse"
            });

            Assert.Equal(HttpStatusCode.Redirect, reponse.StatusCode);
            Assert.Equal("/Compte/Login", reponse.Headers.Location.OriginalString);
            using (var contexte = new ApplicationDbContext())
            {
                var utilisateur = await contexte.Utilisateurs.SingleAsync(u => u.Email == "paul.durand@test.fr");
                Assert.Equal("Paul", utilisateur.Prenom);
                // Only the absence of the clear password is asserted, not any hash format.
                Assert.DoesNotContain("motdepasse", utilisateur.MotPasse);
                // The ISO form value is bound to a date at midnight.
                Assert.Equal(new DateTime(1990, 7, 21), utilisateur.DateDeNaissance);
                var comptes = await contexte.Comptes.Where(c => c.IdUtilisateur == utilisateur.IdUtilisateur)
                    .OrderBy(c => c.IdCompte).ToListAsync();
                Assert.Equal(new[] { "Cash", "Visa", "Banque", "Epargne" }, comptes.Select(c => c.Type));
                Assert.All(comptes, c => Assert.Equal(0m, c.Solde));
            }
        }

        [Fact]
        public async Task Login_ouvre_la_session_de_l_utilisateur()
        {
            var client = _fabrique.NouveauClient();
            await FabriqueApplication.Poster(client, "/Compte/Register", new Dictionary<string, string>
            {
                ["Nom"] = "Leroy", ["Prenom"] = "Anne", ["DateDeNaissance"] = "1975-01-02",
                ["Email"] = "anne.leroy@test.fr", ["MotPasse"] = "abc123"
            });

            var reponse = await FabriqueApplication.Poster(client, "/Compte/Login", new Dictionary<string, string>
            {
                ["Email"] = "anne.leroy@test.fr", ["MotPasse"] = "abc123"
            });

            // La route par défaut écrit /Acceuil/Acceuil comme "/"
            Assert.Equal(HttpStatusCode.Redirect, reponse.StatusCode);
            Assert.Equal("/", reponse.Headers.Location.OriginalString);
            // The session cookie kept by the client is what lets this feed answer; a new user's
            // four accounts come back with zero totals.
            var comptes = await client.GetFromJsonAsync<List<DepenseCompteDTO>>("/Acceuil/GetDepensesParCompte");
            Assert.Equal(new[] { "Cash", "Visa", "Banque", "Epargne" }, comptes.Select(c => c.TypeCompte));
            Assert.All(comptes, c => Assert.Equal(0m, c.TotalDepenses));
        }

        [Fact]
        public async Task Login_accepte_un_mot_de_passe_d_avant_le_hachage_puis_le_hache()
        {
            using (var contexte = new ApplicationDbContext())
            {
                // The row is written straight to the database with MotPasse in clear text, so
                // login has to accept a value that is not a hash.
                contexte.Utilisateurs.Add(new Utilisateur { Nom = "Blanc", Prenom = "Luc", Email = "luc.blanc@test.fr", MotPasse = "ancien" });
                await contexte.SaveChangesAsync();
            }

            var reponse = await FabriqueApplication.Poster(_fabrique.NouveauClient(), "/Compte/Login", new Dictionary<string, string>
            {
                ["Email"] = "luc.blanc@test.fr", ["MotPasse"] = "ancien"
            });

            Assert.Equal("/", reponse.Headers.Location.OriginalString);
            using (var contexte = new ApplicationDbContext())
            {
                // After a successful login the stored value must no longer contain the clear
                // password, so login rewrites it.
                Assert.DoesNotContain("ancien", (await contexte.Utilisateurs.SingleAsync(u => u.Email == "luc.blanc@test.fr")).MotPasse);
            }
        }

        [Fact]
        public async Task Register_renvoie_le_formulaire_si_un_champ_manque()
        {
            var client = _fabrique.NouveauClient();
            var reponse = await FabriqueApplication.Poster(client, "/Compte/Register", new Dictionary<string, string>
            {
                ["Nom"] = "", ["Prenom"] = "Paul", ["DateDeNaissance"] = "1990-07-21",
                ["Email"] = "sans.nom@test.fr", ["MotPasse"] = "motdepasse"
            });

            // An empty Nom must fail validation: the form comes back with 200 and an error marker,
            // and no user with that email is saved.
            Assert.Equal(HttpStatusCode.OK, reponse.StatusCode);
            Assert.Contains("field-validation-error", await reponse.Content.ReadAsStringAsync());
            using (var contexte = new ApplicationDbContext())
            {
                Assert.False(await contexte.Utilisateurs.AnyAsync(u => u.Email == "sans.nom@test.fr"));
            }
        }

        [Fact]
        public async Task Login_refuse_un_mauvais_mot_de_passe_ou_un_champ_vide()
        {
            var client = _fabrique.NouveauClient();
            await FabriqueApplication.Poster(client, "/Compte/Register", new Dictionary<string, string>
            {
                ["Nom"] = "Roux", ["Prenom"] = "Eva", ["DateDeNaissance"] = "2000-01-01",
                ["Email"] = "eva.roux@test.fr", ["MotPasse"] = "bon"
            });
            // A wrong password and an empty one must both give status 200 and the same message,
            // with no redirect.
            foreach (var motPasse in new[] { "mauvais", "" })
            {
                var reponse = await FabriqueApplication.Poster(client, "/Compte/Login", new Dictionary<string, string>
                {
                    ["Email"] = "eva.roux@test.fr", ["MotPasse"] = motPasse
                });

                Assert.Equal(HttpStatusCode.OK, reponse.StatusCode);
                Assert.Contains("Email ou mot de passe incorrect.", await reponse.Content.ReadAsStringAsync());
            }
            // The failed logins must not have opened a session, so the home page still redirects
            // to Login.
            var accueil = await client.GetAsync("/Acceuil/Acceuil");
            Assert.Equal("/Compte/Login", accueil.Headers.Location.OriginalString);
        }

        [Fact]
        public async Task LoginPartial_rend_le_formulaire_seul()
        {
            var html = await _fabrique.NouveauClient().GetStringAsync("/Compte/LoginPartial");

            // The partial must post to /Compte/Login and hold the MotPasse field, without the
            // layout's <html>.
            Assert.Contains("<form method=\"post\" action=\"/Compte/Login\">", html);
            Assert.Contains("name=\"MotPasse\"", html);
            Assert.DoesNotContain("<html", html);
        }

        [Fact]
        public async Task Logout_renvoie_chaque_page_gardee_vers_Login()
        {
            var (client, _) = await _fabrique.ClientConnecte();
            // The greeting with the registered surname proves the session is open before logout.
            Assert.Contains("Bonjour Martin", await client.GetStringAsync("/Acceuil/Acceuil"));

            var reponse = await client.GetAsync("/Compte/Logout");

            Assert.Equal("/Compte/Login", reponse.Headers.Location.OriginalString);
            // Every guarded page of the Acceuil, Bank, Budget and Depense controllers must answer
            // a 302 to Login once the session is gone.
            foreach (var page in new[] { "/Acceuil/Acceuil", "/Acceuil/recap", "/Acceuil/Timeline", "/Acceuil/Search",
                "/Bank/bank", "/Budget/budget", "/Depense/depense", "/Depense/DetailAll" })
            {
                var garde = await client.GetAsync(page);
                Assert.Equal(HttpStatusCode.Redirect, garde.StatusCode);
                Assert.Equal("/Compte/Login", garde.Headers.Location.OriginalString);
            }
        }
    }
}
