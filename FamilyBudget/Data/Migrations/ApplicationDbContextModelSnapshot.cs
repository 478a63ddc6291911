/*
 * Describes to Entity Framework Core the current SQL Server schema behind ApplicationDbContext:
 * six tables (bugdet, compte, depense, facture, revenu, utilisateur), with their columns, keys,
 * indexes and foreign keys. BuildModel makes three passes over the same entity names. The first
 * declares each entity's columns, primary key, indexes and table; the second adds the
 * relationships from the dependent side; the third lists the collection navigations on the
 * principal side. When a new migration is added, the migrations tooling compares the current model
 * against this snapshot to decide which schema changes to emit. Entities are named by string, so
 * the snapshot does not depend on the model classes.
 */
using System;
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace FamilyBudget.Data.Migrations
{
    /// <summary>
    /// The attribute ties this snapshot to ApplicationDbContext, so the tooling uses it only for
    /// migrations of that context.
    /// </summary>
    [DbContext(typeof(ApplicationDbContext))]
    class ApplicationDbContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .UseIdentityColumns()
                .HasAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("ProductVersion", "5.0.1");

            // First pass: each entity block maps its properties to snake_case columns and names
            // its table, so renaming a property here without changing HasColumnName leaves the
            // column name unchanged.
            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    // ValueGeneratedOnAdd with an identity column means SQL Server assigns the key
                    // on insert. A new row must be saved before its key can be used as a foreign
                    // key elsewhere.
                    b.Property<int>("IdBudget")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_budget")
                        .UseIdentityColumn();

                    // IsUnicode(false) maps to varchar rather than nvarchar, so characters outside
                    // the collation's code page cannot be stored faithfully, and anything over 128
                    // characters is rejected.
                    b.Property<string>("Categorie")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("categorie");

                    b.Property<int>("IdUtilisateur")
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur");

                    // decimal(10,2) keeps two fractional digits and eight integer digits, so the
                    // largest amount is 99999999.99, and 12.345 is rounded to two places when
                    // stored.
                    b.Property<decimal>("MontantAlloue")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant_alloue");

                    b.HasKey("IdBudget");

                    // Each foreign key column gets its own index, so looking up or deleting by
                    // user does not scan the table.
                    b.HasIndex("IdUtilisateur");

                    b.ToTable("bugdet");
                });

            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    b.Property<int>("IdCompte")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_compte")
                        .UseIdentityColumn();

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

                    b.HasIndex("IdUtilisateur");

                    b.ToTable("compte");
                });

            modelBuilder.Entity("FamilyBudget.Models.Depense", b =>
                {
                    b.Property<int>("IdDepenses")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_depenses")
                        .UseIdentityColumn();

                    // The date column type stores no time of day, so a DateTime saved at 18:30 is
                    // read back at midnight of the same day.
                    b.Property<DateTime>("DateDepense")
                        .HasColumnType("date")
                        .HasColumnName("date_depense");

                    // A depense row holds three separate foreign keys (budget, account and user),
                    // each set independently by the caller.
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
                        .HasColumnName("id_facture")
                        .UseIdentityColumn();

                    // char(32) is fixed length, so SQL Server pads shorter values with spaces:
                    // "Loyer" is stored and read back as those five letters followed by 27 spaces.
                    // Comparisons against such values must allow for the padding.
                    b.Property<string>("CategorieFacture")
                        .IsRequired()
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .IsFixedLength(true)
                        .HasColumnType("char(32)")
                        .HasColumnName("categorie_facture");

                    b.Property<DateTime>("DateFacture")
                        .HasColumnType("date")
                        .HasColumnName("date_facture");

                    // IdCompte is the only nullable foreign key in the model, so a facture row may
                    // exist without any compte.
                    b.Property<int?>("IdCompte")
                        .HasColumnType("int")
                        .HasColumnName("id_compte");

                    b.Property<decimal>("Montant")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant");

                    b.HasKey("IdFacture");

                    b.HasIndex("IdCompte");

                    b.ToTable("facture");
                });

            modelBuilder.Entity("FamilyBudget.Models.Revenu", b =>
                {
                    b.Property<int>("IdRevenu")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_revenu")
                        .UseIdentityColumn();

                    b.Property<DateTime>("DateRevenu")
                        .HasColumnType("date")
                        .HasColumnName("date_revenu");

                    b.Property<int>("IdCompte")
                        .HasColumnType("int")
                        .HasColumnName("id_compte");

                    b.Property<decimal>("Montant")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant");

                    b.Property<string>("SourceRevenu")
                        .IsRequired()
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .IsFixedLength(true)
                        .HasColumnType("char(32)")
                        .HasColumnName("source_revenu");

                    b.HasKey("IdRevenu");

                    b.HasIndex("IdCompte");

                    b.ToTable("revenu");
                });

            modelBuilder.Entity("FamilyBudget.Models.Utilisateur", b =>
                {
                    b.Property<int>("IdUtilisateur")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur")
                        .UseIdentityColumn();

                    b.Property<DateTime>("DateDeNaissance")
                        .HasColumnType("date")
                        .HasColumnName("date_de_naissance");

                    // Under the case-insensitive collation, two emails differing only in letter
                    // case compare equal in SQL queries.
                    b.Property<string>("Email")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("email");

                    // Holds the salted hash of the password (mig8).
                    b.Property<string>("MotDePasse")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("mot_de_passe");

                    b.Property<string>("Nom")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("nom");

                    b.Property<string>("Prenom")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("prenom");

                    b.HasKey("IdUtilisateur");

                    b.ToTable("utilisateur");
                });

            // Second pass: relationships are declared after every entity block, so each principal
            // type and its key already exist when a foreign key refers to them.
            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    // IsRequired makes the foreign key non-nullable, so a bugdet row cannot be
                    // inserted without an existing utilisateur, and HasConstraintName fixes the
                    // database constraint name.
                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Bugdets")
                        .HasForeignKey("IdUtilisateur")
                        .IsRequired()
                        .HasConstraintName("FK_bugdet_utilisateur");

                    b.Navigation("IdUtilisateurNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Comptes")
                        .HasForeignKey("IdUtilisateur")
                        .IsRequired()
                        .HasConstraintName("FK_compte_utilisateur");

                    b.Navigation("IdUtilisateurNavigation");
                });

            // Depense depends on three principals at once. Its navigation to compte is named
            // Compte, while the other two use the IdXNavigation pattern, and code that loads
            // related data must use these exact names.
            modelBuilder.Entity("FamilyBudget.Models.Depense", b =>
                {
                    b.HasOne("FamilyBudget.Models.Bugdet", "IdBudgetNavigation")
                        .WithMany("Depenses")
                        .HasForeignKey("IdBudget")
                        .IsRequired()
                        .HasConstraintName("FK_depense_bugdet");

                    b.HasOne("FamilyBudget.Models.Compte", "Compte")
                        .WithMany("Depenses")
                        .HasForeignKey("IdCompte")
                        .IsRequired()
                        .HasConstraintName("FK_depense_compte");

                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Depenses")
                        .HasForeignKey("IdUtilisateur")
                        .IsRequired()
                        .HasConstraintName("FK_depense_utilisateur");

                    b.Navigation("Compte");

                    b.Navigation("IdBudgetNavigation");

                    b.Navigation("IdUtilisateurNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Facture", b =>
                {
                    // Without IsRequired this relationship is optional, matching the nullable
                    // IdCompte column, so a facture's Compte navigation can be null.
                    b.HasOne("FamilyBudget.Models.Compte", "Compte")
                        .WithMany("Factures")
                        .HasForeignKey("IdCompte")
                        .HasConstraintName("FK_facture_compte");

                    b.Navigation("Compte");
                });

            modelBuilder.Entity("FamilyBudget.Models.Revenu", b =>
                {
                    // Revenu's link to compte is required, unlike Facture's, so every revenu must
                    // point at an existing compte.
                    b.HasOne("FamilyBudget.Models.Compte", "IdCompteNavigation")
                        .WithMany("Revenus")
                        .HasForeignKey("IdCompte")
                        .IsRequired()
                        .HasConstraintName("FK_revenu_compte");

                    b.Navigation("IdCompteNavigation");
                });

            // Third pass: these blocks register the inverse collection navigations named in the
            // WithMany calls above, giving each principal its list of dependents.
            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    b.Navigation("Depenses");
                });

            // A compte collects three kinds of dependents, its depense, facture and revenu rows,
            // one collection for each relationship declared in the second pass.
            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    b.Navigation("Depenses");

                    b.Navigation("Factures");

                    b.Navigation("Revenus");
                });

            // A utilisateur collects bugdet, compte and depense rows. Facture and revenu have no
            // direct link to utilisateur and reach a user only through compte.
            modelBuilder.Entity("FamilyBudget.Models.Utilisateur", b =>
                {
                    b.Navigation("Bugdets");

                    b.Navigation("Comptes");

                    b.Navigation("Depenses");
                });
#pragma warning restore 612, 618
        }
    }
}
