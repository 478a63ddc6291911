/*
 * Starts the web application once for every test class in the "Application" collection and gives
 * them helpers for HTTP clients and form posts. The constructor points ApplicationDbContext at the
 * test database and deletes it, and ConfigureWebHost gives the application the same connection
 * string, so contexts opened by the tests see the application's data. ClientConnecte registers and
 * logs in a new user on each call, and PosterFormulaire reads an antiforgery token from a page
 * before posting.
 */
using System.Net;
using System.Text.RegularExpressions;
using FamilyBudget.Data;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;

namespace FamilyBudget.Tests
{
    // L'application démarrée une fois pour tous les tests, sur une base à elle
    public class FabriqueApplication : WebApplicationFactory<Program>
    {
        public const string ChaineTests = "Host=localhost;Port=5432;Database=familybudget_tests;Username=postgres;Password=postgres";

        public FabriqueApplication()
        {
            // Base supprimée ici, recréée par les migrations au démarrage de l'application
            ApplicationDbContext.ChaineConnexion = ChaineTests;
            using (var contexte = new ApplicationDbContext())
            {
                contexte.Database.EnsureDeleted();
            }
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // The in-memory source is added last, so it overrides any DefaultConnection from the
            // application's own settings.
            builder.ConfigureAppConfiguration((_, config) => config.AddInMemoryCollection(
                new Dictionary<string, string> { ["ConnectionStrings:DefaultConnection"] = ChaineTests }));
        }

        public HttpClient NouveauClient()
        {
            // Redirects are not followed so tests can assert on the 302 status and Location
            // header; the client keeps cookies, which carries the session between calls.
            return CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        }

        public static Task<HttpResponseMessage> Poster(HttpClient client, string url, Dictionary<string, string> champs)
        {
            return client.PostAsync(url, new FormUrlEncodedContent(champs));
        }

        // Inscrit un nouvel utilisateur et renvoie un client connecté avec son id
        public async Task<(HttpClient Client, int IdUtilisateur)> ClientConnecte()
        {
            var client = NouveauClient();
            // A random 12-character hex prefix gives each call its own email, so users never clash
            // in the shared database.
            var email = Guid.NewGuid().ToString("N").Substring(0, 12) + "@test.fr";
            await Poster(client, "/Compte/Register", new Dictionary<string, string>
            {
                ["Nom"] = "Martin", ["Prenom"] = "Claire", ["DateDeNaissance"] = "1985-03-14",
                ["Email"] = email, ["MotPasse"] = "secret"
            });
            var reponse = await Poster(client, "/Compte/Login", new Dictionary<string, string>
            {
                ["Email"] = email, ["MotPasse"] = "secret"
            });
            // Login must redirect; a 200 here means the form came back with an error, and the
            // calling test stops.
            Assert.Equal(HttpStatusCode.Redirect, reponse.StatusCode);
            using (var contexte = new ApplicationDbContext())
            {
                // The id is read back by email because neither response carries it.
                return (client, contexte.Utilisateurs.Single(u => u.Email == email).IdUtilisateur);
            }
        }

        // Envoie un formulaire avec le jeton antiforgery lu sur sa page (GET de la même adresse, ou de pageJeton)
        public static async Task<HttpResponseMessage> PosterFormulaire(HttpClient client, string url, Dictionary<string, string> champs,
            string pageJeton = null)
        {
            // The GET also gives the client the antiforgery cookie that the token has to match.
            var html = await client.GetStringAsync(pageJeton ?? url);
            // The pattern expects the attributes in the order name, type, value.
            var jeton = Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"");
            Assert.True(jeton.Success, "pas de jeton antiforgery sur " + url);
            // The token is written into the caller's dictionary, so the passed dictionary is
            // changed.
            champs["__RequestVerificationToken"] = jeton.Groups[1].Value;
            return await Poster(client, url, champs);
        }
    }

    /// <summary>
    /// Ties the fixture to the collection name: every class marked with it shares one instance, and
    /// xUnit does not run tests of one collection in parallel.
    /// </summary>
    [CollectionDefinition("Application")]
    public class CollectionApplication : ICollectionFixture<FabriqueApplication>
    {
    }
}
