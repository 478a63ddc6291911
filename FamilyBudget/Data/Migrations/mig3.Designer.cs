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
    [Migration("20250325214022_mig3")]
    partial class mig3
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS")
                .HasAnnotation("ProductVersion", "5.0.1")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder, 1L, 1);

            modelBuilder.Entity("FamilyBudget.Models.Bugdet", b =>
                {
                    b.Property<int>("IdBudget")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id_budget");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdBudget"), 1L, 1);

                    b.Property<string>("Categorie")
                        .IsRequired()
                        .HasColumnType("varchar(128)")
                        .HasColumnName("categorie")
                        .HasMaxLength(128)
                        .IsUnicode(false);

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

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdCompte"), 1L, 1);

                    b.Property<int>("IdUtilisateur")
                        .HasColumnType("int")
                        .HasColumnName("id_utilisateur");

                    b.Property<decimal>("Solde")
                        .HasColumnType("decimal(10,2)")
                        .HasColumnName("solde");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasColumnType("varchar(128)")
                        .HasColumnName("type")
                        .HasMaxLength(128)
                        .IsUnicode(false);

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

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdDepenses"), 1L, 1);

                    b.Property<DateTime>("DateDepense")
                        .HasColumnType("date")
                        .HasColumnName("date_depense");

                    b.Property<int?>("FactureIdFacture")
                        .HasColumnType("int");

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

                    b.HasIndex("FactureIdFacture");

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

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdFacture"), 1L, 1);

                    b.Property<string>("CategorieFacture")
                        .IsRequired()
                        .HasColumnType("char(32)")
                        .HasColumnName("categorie_facture")
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .IsFixedLength(true);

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

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdRevenu"), 1L, 1);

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
                        .HasColumnType("char(32)")
                        .HasColumnName("source_revenu")
                        .HasMaxLength(32)
                        .IsUnicode(false)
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

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdUtilisateur"), 1L, 1);

                    b.Property<string>("Email")
                        .IsRequired()
                        .HasColumnType("varchar(128)")
                        .HasColumnName("email")
                        .HasMaxLength(128)
                        .IsUnicode(false);

                    b.Property<string>("MotDePasse")
                        .IsRequired()
                        .HasColumnType("char(32)")
                        .HasColumnName("mot_de_passe")
                        .HasMaxLength(32)
                        .IsUnicode(false)
                        .IsFixedLength(true);

                    b.Property<string>("Nom")
                        .IsRequired()
                        .HasColumnType("varchar(128)")
                        .HasColumnName("nom")
                        .HasMaxLength(128)
                        .IsUnicode(false);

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
                    b.HasOne("FamilyBudget.Models.Facture", null)
                        .WithMany("Depenses")
                        .HasForeignKey("FactureIdFacture");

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
