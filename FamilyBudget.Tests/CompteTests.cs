using System.Net;
using System.Net.Http.Json;
using FamilyBudget.Data;
using FamilyBudget.DTOs;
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
            var comptes = await client.GetFromJsonAsync<List<DepenseCompteDTO>>("/Acceuil/GetDepensesParCompte");
            Assert.Equal(new[] { "Cash", "Visa", "Banque", "Epargne" }, comptes.Select(c => c.TypeCompte));
            Assert.All(comptes, c => Assert.Equal(0m, c.TotalDepenses));
        }
    }
}
