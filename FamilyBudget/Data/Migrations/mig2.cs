using System;
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace FamilyBudget.Data.Migrations
{
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250325140159_mig2")]
    public class mig2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "Montant",
                table: "revenu",
                newName: "montant");

            migrationBuilder.AlterColumn<decimal>(
                name: "montant",
                table: "revenu",
                type: "decimal(10,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<DateTime>(
                name: "date_depense",
                table: "depense",
                type: "date",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                oldClrType: typeof(DateTime),
                oldType: "date",
                oldNullable: true);

            migrationBuilder.AddColumn<int>(
                name: "IdCompte",
                table: "depense",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "Montant",
                table: "depense",
                type: "decimal(10,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.CreateIndex(
                name: "IX_depense_IdCompte",
                table: "depense",
                column: "IdCompte");

            migrationBuilder.AddForeignKey(
                name: "FK_depense_compte",
                table: "depense",
                column: "IdCompte",
                principalTable: "compte",
                principalColumn: "id_compte",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_depense_compte",
                table: "depense");

            migrationBuilder.DropIndex(
                name: "IX_depense_IdCompte",
                table: "depense");

            migrationBuilder.DropColumn(
                name: "IdCompte",
                table: "depense");

            migrationBuilder.DropColumn(
                name: "Montant",
                table: "depense");

            migrationBuilder.RenameColumn(
                name: "montant",
                table: "revenu",
                newName: "Montant");

            migrationBuilder.AlterColumn<decimal>(
                name: "Montant",
                table: "revenu",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(10,2)");

            migrationBuilder.AlterColumn<DateTime>(
                name: "date_depense",
                table: "depense",
                type: "date",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "date");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .UseIdentityColumns()
                .HasAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("ProductVersion", "5.0.1");

            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    b.Property<int>("IdBudget")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_budget");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdBudget"));

                    b.Property<string>("Categorie")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("categorie");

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
                        .HasColumnType("int");

                    b.Property<int>("IdFacture")
                        .HasColumnType("int")
                        .HasColumnName("id_facture");

                    b.Property<int>("IdUtilisateur")
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur");

                    b.Property<decimal>("Montant")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("Montant");

                    b.Property<string>("Nom")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("nom");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("type");

                    b.HasKey("IdDepenses");

                    b.HasIndex("IdBudget");

                    b.HasIndex("IdCompte");

                    b.HasIndex("IdFacture");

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

                    b.Property<decimal>("Montant")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("montant");

                    b.HasKey("IdFacture");

                    b.ToTable("facture");
                });

            modelBuilder.Entity("FamilyBudget.Models.Revenu", b =>
                {
                    b.Property<int>("IdRevenu")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_revenu");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdRevenu"));

                    b.Property<int>("IdCompte")
                        .HasColumnType("int")
                        .HasColumnName("id_compte");

                    b.Property<DateTime>("DateRevenu")
                        .HasColumnType("date")
                        .HasColumnName("date_revenu");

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
                        .HasColumnName("id_utilisateur");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdUtilisateur"));

                    b.Property<string>("Email")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("email");

                    b.Property<string>("MotDePasse")
                        .IsRequired()
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .IsFixedLength(true)
                        .HasColumnType("char(32)")
                        .HasColumnName("mot_de_passe");

                    b.Property<string>("Nom")
                        .IsRequired()
                        .HasMaxLength(128)
                        .IsUnicode(false)
                        .HasColumnType("varchar(128)")
                        .HasColumnName("nom");

                    b.HasKey("IdUtilisateur");

                    b.ToTable("utilisateur");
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

                    b.HasOne("FamilyBudget.Models.Facture", "IdFactureNavigation")
                        .WithMany("Depenses")
                        .HasForeignKey("IdFacture")
                        .IsRequired()
                        .HasConstraintName("FK_depense_facture");

                    b.HasOne("FamilyBudget.Models.Utilisateur", "IdUtilisateurNavigation")
                        .WithMany("Depenses")
                        .HasForeignKey("IdUtilisateur")
                        .IsRequired()
                        .HasConstraintName("FK_depense_utilisateur");

                    b.Navigation("Compte");

                    b.Navigation("IdBudgetNavigation");

                    b.Navigation("IdFactureNavigation");

                    b.Navigation("IdUtilisateurNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Revenu", b =>
                {
                    b.HasOne("FamilyBudget.Models.Compte", "IdCompteNavigation")
                        .WithMany("Revenus")
                        .HasForeignKey("IdCompte")
                        .IsRequired()
                        .HasConstraintName("FK_revenu_compte");

                    b.Navigation("IdCompteNavigation");
                });

            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    b.Navigation("Depenses");
                });

            modelBuilder.Entity("FamilyBudget.Models.Compte", b =>
                {
                    b.Navigation("Depenses");

                    b.Navigation("Revenus");
                });

            modelBuilder.Entity("FamilyBudget.Models.Facture", b =>
                {
                    b.Navigation("Depenses");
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
