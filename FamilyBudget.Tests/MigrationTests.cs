/*
 * Checks that the migrations named mig2, mig3 and mig4 keep existing rows when applied forward and
 * reverted. The test uses its own database, separate from the application's, fills it with raw SQL
 * at mig2, then moves between migrations with IMigrator and reads columns back with SqlQuery.
 */
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace FamilyBudget.Tests
{
    [Collection("Application")]
    public class MigrationTests
    {
        [Fact]
        public void Les_migrations_gardent_les_lignes_existantes_dans_les_deux_sens()
        {
            using (var contexte = new ApplicationDbContext())
            {
                // Une base à part, amenée à mig2 puis remplie d'une dépense liée à sa facture
                contexte.Database.SetConnectionString(FabriqueApplication.ChaineTests.Replace("familybudget_tests", "familybudget_migrations"));
                contexte.Database.EnsureDeleted();
                var migrateur = contexte.GetService<IMigrator>();
                // Migrate with a target name applies or reverts migrations until the schema is at
                // that migration.
                migrateur.Migrate("mig2");
                var (texte, montant, date) = ("Courses", 12m, new DateOnly(2026, 1, 5));
                // ExecuteSql with an interpolated string sends the values as parameters, not as
                // text inside the SQL.
                contexte.Database.ExecuteSql($"INSERT INTO utilisateur (email, mot_de_passe, nom) VALUES ({texte}, {texte}, {texte})");
                contexte.Database.ExecuteSql($"INSERT INTO bugdet (categorie, montant_alloue) VALUES ({texte}, {montant})");
                contexte.Database.ExecuteSql($"INSERT INTO facture (categorie_facture, date_facture, montant) VALUES ({texte}, {date}, {montant})");
                // Each source table holds one row, so these SELECTs insert exactly one account and
                // one expense linked to the invoice.
                contexte.Database.ExecuteSql($"INSERT INTO compte (id_utilisateur, solde, type) SELECT id_utilisateur, {montant}, {texte} FROM utilisateur");
                contexte.Database.ExecuteSql($@"INSERT INTO depense (date_depense, id_budget, id_facture, id_utilisateur, nom, type, ""IdCompte"", ""Montant"")
                    SELECT {date}, id_budget, id_facture, id_utilisateur, {texte}, {texte}, id_compte, {montant} FROM bugdet, facture, compte");
                var idFacture = contexte.Database.SqlQuery<int>($"SELECT id_facture AS \"Value\" FROM facture").Single();

                migrateur.Migrate("mig3");
                // At mig3 the expense's invoice link must be in FactureIdFacture with the same id.
                Assert.Equal(idFacture, contexte.Database.SqlQuery<int?>($"SELECT \"FactureIdFacture\" AS \"Value\" FROM depense").Single());

                // Une seconde dépense, sans facture, puis retour à mig2
                contexte.Database.ExecuteSql($@"INSERT INTO depense (date_depense, id_budget, id_utilisateur, id_compte, ""Montant"")
                    SELECT date_depense, id_budget, id_utilisateur, id_compte, ""Montant"" FROM depense");
                migrateur.Migrate("mig2");
                // After reverting, id_facture must hold the original invoice id for the first row
                // and null for the second.
                Assert.Equal(new int?[] { idFacture, null },
                    contexte.Database.SqlQuery<int?>($"SELECT id_facture AS \"Value\" FROM depense ORDER BY id_depenses").ToArray());

                // mig4 s'applique sur une facture déjà là
                migrateur.Migrate("mig4");
                // Applying mig4 with an invoice row already present leaves that row's id_compte
                // null.
                Assert.Null(contexte.Database.SqlQuery<int?>($"SELECT id_compte AS \"Value\" FROM facture").Single());
            }
        }
    }
}
