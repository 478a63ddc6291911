/*
 * Maps the four domain classes onto lowercase PostgreSQL tables and columns. OnConfiguring runs on
 * each context's first use and reads the connection string from a static property that all
 * instances share. OnModelCreating fixes the names, types, required fields and foreign keys, and
 * the constraint names it uses match those that mig1 creates. Only Depense has navigation
 * properties; every other link exists only as a key column.
 */
using FamilyBudget.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace FamilyBudget.Data
{
    public class ApplicationDbContext : DbContext
    {
        // Chaîne de connexion configurée (ConnectionStrings:DefaultConnection), donnée par Program.cs au démarrage
        public static string ChaineConnexion { get; set; }

        public DbSet<Utilisateur> Utilisateurs { get; set; }
        public DbSet<Compte> Comptes { get; set; }
        public DbSet<Bugdet> Bugdets { get; set; }
        public DbSet<Depense> Depenses { get; set; }

        /// <summary>
        /// The static string is read here on each context's first use, so it must be set before any
        /// context runs a query.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Le snapshot garde les annotations SQL Server : le modèle PostgreSQL en diffère toujours
            optionsBuilder
                .UseNpgsql(ChaineConnexion)
                .ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning));
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // An explicit column type decides the store type, so each string column is
            // varchar(128), and PostgreSQL rejects a longer value instead of truncating it.
            modelBuilder.Entity<Utilisateur>(entity =>
            {
                entity.ToTable("utilisateur");
                entity.HasKey(e => e.IdUtilisateur);
                entity.Property(e => e.IdUtilisateur).HasColumnName("id_utilisateur");
                entity.Property(e => e.Nom).IsRequired().HasMaxLength(128).IsUnicode(false).HasColumnType("varchar(128)").HasColumnName("nom");
                entity.Property(e => e.Prenom).IsRequired().HasMaxLength(128).IsUnicode(false).HasColumnType("varchar(128)").HasColumnName("prenom");
                // A date column keeps no time of day, so any time set on DateDeNaissance is lost
                // on save.
                entity.Property(e => e.DateDeNaissance).HasColumnType("date").HasColumnName("date_de_naissance");
                entity.Property(e => e.Email).IsRequired().HasMaxLength(128).IsUnicode(false).HasColumnType("varchar(128)").HasColumnName("email");
                entity.Property(e => e.MotPasse).IsRequired().HasMaxLength(128).IsUnicode(false).HasColumnType("varchar(128)").HasColumnName("mot_de_passe");
            });

            modelBuilder.Entity<Compte>(entity =>
            {
                entity.ToTable("compte");
                entity.HasKey(e => e.IdCompte);
                entity.Property(e => e.IdCompte).HasColumnName("id_compte");
                entity.Property(e => e.IdUtilisateur).HasColumnName("id_utilisateur");
                entity.Property(e => e.Type).IsRequired().HasMaxLength(128).IsUnicode(false).HasColumnType("varchar(128)").HasColumnName("type");
                // decimal(10,2) holds at most eight digits before the point and rounds to two
                // after it, so 12.345 is stored as 12.35.
                entity.Property(e => e.Solde).HasColumnType("decimal(10,2)").HasColumnName("solde");
                // Neither side has a navigation: the link is only the IdUtilisateur key and its
                // named constraint.
                entity.HasOne<Utilisateur>().WithMany().HasForeignKey(e => e.IdUtilisateur).HasConstraintName("FK_compte_utilisateur");
            });

            modelBuilder.Entity<Bugdet>(entity =>
            {
                entity.ToTable("bugdet");
                entity.HasKey(e => e.IdBudget);
                entity.Property(e => e.IdBudget).HasColumnName("id_budget");
                entity.Property(e => e.IdUtilisateur).HasColumnName("id_utilisateur");
                entity.Property(e => e.Categorie).IsRequired().HasMaxLength(128).IsUnicode(false).HasColumnType("varchar(128)").HasColumnName("categorie");
                entity.Property(e => e.MontantAlloue).HasColumnType("decimal(10,2)").HasColumnName("montant_alloue");
                entity.HasOne<Utilisateur>().WithMany().HasForeignKey(e => e.IdUtilisateur).HasConstraintName("FK_bugdet_utilisateur");
            });

            modelBuilder.Entity<Depense>(entity =>
            {
                entity.ToTable("depense");
                entity.HasKey(e => e.IdDepenses);
                entity.Property(e => e.IdDepenses).HasColumnName("id_depenses");
                entity.Property(e => e.IdUtilisateur).HasColumnName("id_utilisateur");
                entity.Property(e => e.IdCompte).HasColumnName("id_compte");
                entity.Property(e => e.IdBudget).HasColumnName("id_budget");
                // The column name keeps its capital M. EF Core quotes identifiers for PostgreSQL,
                // so the case must match the table exactly.
                entity.Property(e => e.Montant).HasColumnType("decimal(10,2)").HasColumnName("Montant");
                entity.Property(e => e.DateDepense).HasColumnType("date").HasColumnName("date_depense");
                // Compte and Utilisateur are navigations, so a query can load them with Include
                // alongside each expense.
                entity.HasOne(e => e.Compte).WithMany().HasForeignKey(e => e.IdCompte).HasConstraintName("FK_depense_compte");
                entity.HasOne(e => e.Utilisateur).WithMany().HasForeignKey(e => e.IdUtilisateur).HasConstraintName("FK_depense_utilisateur");
                // The budget link has no navigation, so a budget's category must be fetched
                // separately through IdBudget.
                entity.HasOne<Bugdet>().WithMany().HasForeignKey(e => e.IdBudget).HasConstraintName("FK_depense_bugdet");
            });
        }
    }
}
