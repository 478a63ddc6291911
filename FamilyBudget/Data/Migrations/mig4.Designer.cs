using System;
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace FamilyBudget.Data.Migrations
{
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250325225913_mig4")]
    partial class mig4
    {
        /// <summary>
        /// Describes the model as it stands after mig4. The tooling compares it with the next model
        /// snapshot to work out a later migration, so it must match what Up produces.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Collation SQL_Latin1_General_CP1_CI_AS makes string comparisons case-insensitive.
            // With the 128-character identifier limit, this matches the SQL Server settings used
            // when tables were created.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder)
                .HasAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("ProductVersion", "5.0.1");

            // The entity and table are spelled "Bugdet" and "bugdet". Renaming either here without
            // a matching migration makes the next migration try to drop and recreate the table.
            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    b.Property<int>("IdBudget")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_budget");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdBudget"));

                    // varchar(128) with IsUnicode(false) stores single-byte text. Characters
                    // outside the column's code page can be lost on save.
                    b.Property<string>("Categorie")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("categorie");

                    // decimal(10,2) holds up to 8 digits before the point and 2 after, for a
                    // maximum of 99999999.99. Larger amounts fail on save.
                    b.Property<decimal>("MontantAlloue")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant_alloue");

                    b.HasKey("IdBudget");

                    b.ToTable("bugdet");
                });

            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    b.Property<int>("IdCompte")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_compte");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdCompte"));

                    b.Property<int>("IdUtilisateur")
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur");

                    b.Property<decimal>("Solde")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("solde");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("type");

                    b.HasKey("IdCompte");

                    // Index backing FK_compte_utilisateur, so lookups of a user's accounts avoid a
                    // full scan.
                    b.HasIndex("IdUtilisateur");

                    b.ToTable("compte");
                });

            modelBuilder.Entity("FamilyBudget.Models.Depense", b =>
                {
                    b.Property<int>("IdDepenses")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_depenses");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdDepenses"));

                    b.Property<DateTime>("DateDepense")
                        .HasColumnType("date")
                        .HasColumnName("date_depense");

                    b.Property<int>("IdBudget")
                        .HasColumnType("int")
                        .HasColumnName("id_budget");

                    b.Property<int>("IdCompte")
                        .HasColumnType("int")
                        .HasColumnName("id_compte");

                    b.Property<int>("IdUtilisateur")
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur");

                    b.Property<decimal>("Montant")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("Montant");

                    b.HasKey("IdDepenses");

                    // Each foreign key column on depense gets its own index, matching the three
                    // required relationships configured further down.
                    b.HasIndex("IdBudget");

                    b.HasIndex("IdCompte");

                    b.HasIndex("IdUtilisateur");

                    b.ToTable("depense");
                });

            modelBuilder.Entity("FamilyBudget.Models.Facture", b =>
                {
                    b.Property<int>("IdFacture")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_facture");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdFacture"));

                    // char(32) is fixed length, so SQL Server pads shorter values with spaces to
                    // 32 characters. Values read back carry those trailing spaces.
                    b.Property<string>("CategorieFacture")
                        .IsRequired()
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .HasColumnType("char(32)")
                        .HasColumnName("categorie_facture")
                        .IsFixedLength(true);

                    b.Property<DateTime>("DateFacture")
                        .HasColumnType("date")
                        .HasColumnName("date_facture");

                    // The required column added by Up. A bill cannot be saved without an account
                    // id that exists in compte.
                    b.Property<int>("IdCompte")
                        .HasColumnType("int")
                        .HasColumnName("id_compte");

                    b.Property<decimal>("Montant")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant");

                    b.HasKey("IdFacture");

                    // Matches IX_facture_id_compte created in Up. Removing it here would make the
                    // next migration drop that index.
                    b.HasIndex("IdCompte");

                    b.ToTable("facture");
                });

            modelBuilder.Entity("FamilyBudget.Models.Revenu", b =>
                {
                    b.Property<int>("IdRevenu")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_revenu");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdRevenu"));

                    b.Property<DateTime>("DateRevenu")
                        .HasColumnType("date")
                        .HasColumnName("date_revenu");

                    b.Property<int>("IdCompte")
                        .HasColumnType("int")
                        .HasColumnName("id_compte");

                    b.Property<decimal>("Montant")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant");

                    // Fixed-length char(32) pads with spaces, the same as categorie_facture.
                    b.Property<string>("SourceRevenu")
                        .IsRequired()
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .HasColumnType("char(32)")
                        .HasColumnName("source_revenu")
                        .IsFixedLength(true);

                    b.HasKey("IdRevenu");

                    b.HasIndex("IdCompte");

                    b.ToTable("revenu");
                });

            modelBuilder.Entity("FamilyBudget.Models.Utilisateur", b =>
                {
                    b.Property<int>("IdUtilisateur")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdUtilisateur"));

                    b.Property<string>("Email")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("email");

                    // char(32) is fixed length, so every stored value is padded to exactly 32
                    // characters.
                    b.Property<string>("MotDePasse")
                        .IsRequired()
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .HasColumnType("char(32)")
                        .HasColumnName("mot_de_passe")
                        .IsFixedLength(true);

                    b.Property<string>("Nom")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("nom");

                    b.HasKey("IdUtilisateur");

                    b.ToTable("utilisateur");
                });

            // Relationships are declared in separate blocks after all entities, so every principal
            // type already exists when it is referenced.
            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    // IsRequired makes id_utilisateur non-nullable at the database level. Every
                    // account must belong to an existing user.
                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Comptes")
                        .HasForeignKey("IdUtilisateur")
                        .HasConstraintName("FK_compte_utilisateur")
                        .IsRequired();

                    b.Navigation("IdUtilisateurNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Depense", b =>
                {
                    b.HasOne("FamilyBudget.Models.Bugdet", "IdBudgetNavigation")
                        .WithMany("Depenses")
                        .HasForeignKey("IdBudget")
                        .HasConstraintName("FK_depense_bugdet")
                        .IsRequired();

                    // The navigation is named "Compte" while the other navigations use the
                    // IdXNavigation pattern. The name here must match the model class property
                    // exactly.
                    b.HasOne("FamilyBudget.Models.Compte", "Compte")
                        .WithMany("Depenses")
                        .HasForeignKey("IdCompte")
                        .HasConstraintName("FK_depense_compte")
                        .IsRequired();

                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Depenses")
                        .HasForeignKey("IdUtilisateur")
                        .HasConstraintName("FK_depense_utilisateur")
                        .IsRequired();

                    b.Navigation("Compte");

                    b.Navigation("IdBudgetNavigation");

                    b.Navigation("IdUtilisateurNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Facture", b =>
                {
                    // The constraint name FK_facture_compte must equal the one passed to
                    // AddForeignKey in Up, or the next migration will see a rename.
                    b.HasOne("FamilyBudget.Models.Compte", "Compte")
                        .WithMany("Factures")
                        .HasForeignKey("IdCompte")
                        .HasConstraintName("FK_facture_compte")
                        .IsRequired();

                    b.Navigation("Compte");
                });

            modelBuilder.Entity("FamilyBudget.Models.Revenu", b =>
                {
                    b.HasOne("FamilyBudget.Models.Compte", "IdCompteNavigation")
                        .WithMany("Revenus")
                        .HasForeignKey("IdCompte")
                        .HasConstraintName("FK_revenu_compte")
                        .IsRequired();

                    b.Navigation("IdCompteNavigation");
                });

            // Collection navigations are listed last, after both sides of each relationship exist,
            // so inverse navigations such as Bugdet.Depenses resolve.
            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    b.Navigation("Depenses");
                });

            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    // Compte is the principal for expenses, bills and incomes, so deleting an
                    // account depends on all three collections.
                    b.Navigation("Depenses");

                    b.Navigation("Factures");

                    b.Navigation("Revenus");
                });

            modelBuilder.Entity("FamilyBudget.Models.Utilisateur", b =>
                {
                    b.Navigation("Comptes");

                    b.Navigation("Depenses");
                });
#pragma warning restore 612, 618
        }
    }
}
