/*
 * An Entity Framework Core migration that ties each row of table "bugdet" to a row of
 * "utilisateur". Up adds a non-null int column id_utilisateur, indexes it, then adds a foreign
 * key. Down removes the same three objects in reverse order. BuildTargetModel describes the whole
 * model, six entities and their relationships, as it stands once this migration is applied. In Up
 * the column must exist before the index and the key can refer to it.
 */
using System;
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace FamilyBudget.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to ApplicationDbContext. The Migration id's
    /// leading digits sort it among the other migrations, so it runs after every migration with a
    /// smaller id.
    /// </summary>
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250326001021_mig5")]
    public class mig5 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive 0 because the column is non-nullable. The constraint added
            // below then checks every existing budget row against utilisateur, so it can only be
            // created if each such row finds a matching user id, or if the table is empty.
            migrationBuilder.AddColumn<int>(
                name: "id_utilisateur",
                table: "bugdet",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // The name follows EF's IX_table_column pattern and matches HasIndex("IdUtilisateur")
            // on Bugdet in the target model.
            migrationBuilder.CreateIndex(
                name: "IX_bugdet_id_utilisateur",
                table: "bugdet",
                column: "id_utilisateur");

            // Restrict makes the database refuse to delete a utilisateur that still owns bugdet
            // rows. The constraint name must equal the one used in Down and in HasConstraintName
            // below, since it is dropped by name.
            migrationBuilder.AddForeignKey(
                name: "FK_bugdet_utilisateur",
                table: "bugdet",
                column: "id_utilisateur",
                principalTable: "utilisateur",
                principalColumn: "id_utilisateur",
                onDelete: ReferentialAction.Restrict);
        }

        /// <summary>
        /// Runs in the reverse order of Up. The key and the index both depend on the column, so
        /// they must go before it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_bugdet_utilisateur",
                table: "bugdet");

            migrationBuilder.DropIndex(
                name: "IX_bugdet_id_utilisateur",
                table: "bugdet");

            // Dropping the column discards every budget-to-user link. Re-running Up restores the
            // column with 0 in each row, not the old values.
            migrationBuilder.DropColumn(
                name: "id_utilisateur",
                table: "bugdet");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Identity columns make SQL Server assign keys. The CI_AS collation compares strings
            // case-insensitively and accent-sensitively. The 128 limit caps identifier names.
            modelBuilder
                .UseIdentityColumns()
                .HasAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("ProductVersion", "5.0.1");

            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    // ValueGeneratedOnAdd together with UseIdentityColumn means the database sets
                    // id_budget on insert. Any value the application supplies for a new row is not
                    // used as the key.
                    b.Property<int>("IdBudget")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_budget")
                        .UseIdentityColumn();

                    // IsUnicode(false) yields varchar rather than nvarchar, so only characters the
                    // column's code page can hold are stored as given.
                    b.Property<string>("Categorie")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("categorie");

                    // The property this migration adds. As a non-nullable int it needs no
                    // IsRequired.
                    b.Property<int>("IdUtilisateur")
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur");

                    // decimal(10,2) keeps two fractional digits and eight integer digits. The
                    // largest value is 99999999.99, and 12.345 is stored with two decimals.
                    b.Property<decimal>("MontantAlloue")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant_alloue");

                    b.HasKey("IdBudget");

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

            // Depense has three required parents: a budget, an account and a user. It gets one
            // index per foreign key column.
            modelBuilder.Entity("FamilyBudget.Models.Depense", b =>
                {
                    b.Property<int>("IdDepenses")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_depenses")
                        .UseIdentityColumn();

                    // The date type stores no time of day. Any time part of the DateTime is not
                    // kept.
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

                    // Unlike the montant columns of facture and revenu, this one is named with a
                    // capital M. Raw SQL against depense must use that exact name where case
                    // matters.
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

                    // char(32) with IsFixedLength is a fixed-width column. SQL Server pads shorter
                    // values with trailing spaces, so values read back can be longer than those
                    // written.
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

                    b.Property<int>("IdCompte")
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
                        .HasColumnName("id_utilisateur")
                        .UseIdentityColumn();

                    b.Property<string>("Email")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("email");

                    // Also char(32) fixed-length. Stored values are padded to 32 characters, and
                    // anything longer exceeds HasMaxLength(32).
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

            // Relationships are declared in separate blocks for entities already configured above.
            // EF merges blocks that share an entity name into one entity type.
            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    // Each Bugdet has exactly one Utilisateur, reached through
                    // IdUtilisateurNavigation. Utilisateur.Bugdets holds the inverse collection.
                    // IsRequired matches the non-nullable column that Up adds.
                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Bugdets")
                        .HasForeignKey("IdUtilisateur")
                        .HasConstraintName("FK_bugdet_utilisateur")
                        .IsRequired();

                    b.Navigation("IdUtilisateurNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Comptes")
                        .HasForeignKey("IdUtilisateur")
                        .HasConstraintName("FK_compte_utilisateur")
                        .IsRequired();

                    b.Navigation("IdUtilisateurNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Depense", b =>
                {
                    // Depense has three required relationships. Each uses its own named
                    // constraint, so any of them can be dropped by name on its own.
                    b.HasOne("FamilyBudget.Models.Bugdet", "IdBudgetNavigation")
                        .WithMany("Depenses")
                        .HasForeignKey("IdBudget")
                        .HasConstraintName("FK_depense_bugdet")
                        .IsRequired();

                    // This navigation is named Compte, while the other reference navigations use
                    // the IdXNavigation form. Code that loads the account of a Depense must use
                    // this name.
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
                    b.HasOne("FamilyBudget.Models.Compte", "Compte")
                        .WithMany("Factures")
                        .HasForeignKey("IdCompte")
                        .HasConstraintName("FK_facture_compte")
                        .IsRequired();

                    b.Navigation("Compte");
                });

            modelBuilder.Entity("FamilyBudget.Models.Revenu", b =>
                {
                    // Revenu reaches its account through IdCompteNavigation, while Facture uses
                    // Compte for the same kind of link.
                    b.HasOne("FamilyBudget.Models.Compte", "IdCompteNavigation")
                        .WithMany("Revenus")
                        .HasForeignKey("IdCompte")
                        .HasConstraintName("FK_revenu_compte")
                        .IsRequired();

                    b.Navigation("IdCompteNavigation");
                });

            // Collection navigations on the principal side, matching the WithMany names above.
            // Bugdet lists the Depense rows that point to it.
            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    b.Navigation("Depenses");
                });

            // A Compte collects Depense, Facture and Revenu rows, one collection for each
            // relationship that targets id_compte.
            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    b.Navigation("Depenses");

                    b.Navigation("Factures");

                    b.Navigation("Revenus");
                });

            // Utilisateur owns three collections. Bugdets is the inverse of the foreign key that
            // this migration introduces.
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
