/*
 * Builds the starting schema of six tables. The tables with no foreign keys come first (bugdet,
 * facture, utilisateur), then compte, depense and revenu, whose keys point back at them. Each
 * foreign key column also gets its own index, and every key uses Restrict, so a row cannot be
 * deleted while another row still points at it. Down removes the tables in reverse dependency
 * order. ApplicationDbContext maps no entity to facture or revenu.
 */
using System;
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace FamilyBudget.Data.Migrations
{
    /// <summary>
    /// The schema before mig2: the tables, keys and indexes that mig2 and later steps rename, drop
    /// and alter. Each int key is an identity column for SQL Server and for PostgreSQL.
    /// </summary>
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250325130000_mig1")]
    public class mig1 : Migration
    {
        /// <summary>
        /// Principal tables must be created before the tables that depend on them, because a
        /// foreign key can only name a table that already exists.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each key carries both providers' annotations, and a provider reads only the ones
            // under its own prefix, so the same step builds an identity column on either database.
            // IdentityByDefaultColumn lets PostgreSQL number new rows while still accepting an
            // explicit id on insert.
            migrationBuilder.CreateTable(
                name: "bugdet",
                columns: table => new
                {
                    id_budget = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    categorie = table.Column<string>(type: "varchar(128)", unicode: false, maxLength: 128, nullable: false),
                    montant_alloue = table.Column<decimal>(type: "decimal(10,2)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_bugdet", x => x.id_budget);
                });

            // char(32) is fixed-length: PostgreSQL pads a shorter value with spaces up to 32
            // characters and rejects a longer one, so 'eau' is stored followed by 29 spaces.
            migrationBuilder.CreateTable(
                name: "facture",
                columns: table => new
                {
                    id_facture = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    categorie_facture = table.Column<string>(type: "char(32)", unicode: false, fixedLength: true, maxLength: 32, nullable: false),
                    date_facture = table.Column<DateTime>(type: "date", nullable: false),
                    montant = table.Column<decimal>(type: "decimal(10,2)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_facture", x => x.id_facture);
                });

            // mot_de_passe starts as char(32), and mig8 widens it to varchar(128). prenom and
            // date_de_naissance are added by mig7.
            migrationBuilder.CreateTable(
                name: "utilisateur",
                columns: table => new
                {
                    id_utilisateur = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    email = table.Column<string>(type: "varchar(128)", unicode: false, maxLength: 128, nullable: false),
                    mot_de_passe = table.Column<string>(type: "char(32)", unicode: false, fixedLength: true, maxLength: 32, nullable: false),
                    nom = table.Column<string>(type: "varchar(128)", unicode: false, maxLength: 128, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_utilisateur", x => x.id_utilisateur);
                });

            // compte is created after utilisateur because its id_utilisateur column references
            // that table.
            migrationBuilder.CreateTable(
                name: "compte",
                columns: table => new
                {
                    id_compte = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    id_utilisateur = table.Column<int>(type: "int", nullable: false),
                    solde = table.Column<decimal>(type: "decimal(10,2)", nullable: false),
                    type = table.Column<string>(type: "varchar(128)", unicode: false, maxLength: 128, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_compte", x => x.id_compte);
                    // Restrict refuses to delete a user while any compte still points at it. For
                    // example, user 3 who owns account 7 cannot be removed until account 7 is
                    // removed.
                    table.ForeignKey(
                        name: "FK_compte_utilisateur",
                        column: x => x.id_utilisateur,
                        principalTable: "utilisateur",
                        principalColumn: "id_utilisateur",
                        onDelete: ReferentialAction.Restrict);
                });

            // depense needs bugdet, facture and utilisateur to exist already, because it holds a
            // foreign key to each of them. date_depense is the only nullable column in this table,
            // so an expense can be stored without a day.
            migrationBuilder.CreateTable(
                name: "depense",
                columns: table => new
                {
                    id_depenses = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    date_depense = table.Column<DateTime>(type: "date", nullable: true),
                    id_budget = table.Column<int>(type: "int", nullable: false),
                    id_facture = table.Column<int>(type: "int", nullable: false),
                    id_utilisateur = table.Column<int>(type: "int", nullable: false),
                    nom = table.Column<string>(type: "varchar(128)", unicode: false, maxLength: 128, nullable: false),
                    type = table.Column<string>(type: "varchar(128)", unicode: false, maxLength: 128, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_depense", x => x.id_depenses);
                    // Deleting a budget that any depense still uses is refused, and so is deleting
                    // a facture or a user that a depense points at.
                    table.ForeignKey(
                        name: "FK_depense_bugdet",
                        column: x => x.id_budget,
                        principalTable: "bugdet",
                        principalColumn: "id_budget",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_depense_facture",
                        column: x => x.id_facture,
                        principalTable: "facture",
                        principalColumn: "id_facture",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_depense_utilisateur",
                        column: x => x.id_utilisateur,
                        principalTable: "utilisateur",
                        principalColumn: "id_utilisateur",
                        onDelete: ReferentialAction.Restrict);
                });

            // revenu depends on compte, so it is created after it. Its Montant column is
            // decimal(18,2), wider than the decimal(10,2) used by every other money column.
            migrationBuilder.CreateTable(
                name: "revenu",
                columns: table => new
                {
                    id_revenu = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    id_compte = table.Column<int>(type: "int", nullable: false),
                    date_revenu = table.Column<DateTime>(type: "date", nullable: false),
                    Montant = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    source_revenu = table.Column<string>(type: "char(32)", unicode: false, fixedLength: true, maxLength: 32, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_revenu", x => x.id_revenu);
                    table.ForeignKey(
                        name: "FK_revenu_compte",
                        column: x => x.id_compte,
                        principalTable: "compte",
                        principalColumn: "id_compte",
                        onDelete: ReferentialAction.Restrict);
                });

            // PostgreSQL does not index referencing columns on its own, so each foreign key column
            // gets an index here. The index speeds up joins and the Restrict check that runs when
            // a parent row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_compte_id_utilisateur",
                table: "compte",
                column: "id_utilisateur");

            migrationBuilder.CreateIndex(
                name: "IX_depense_id_budget",
                table: "depense",
                column: "id_budget");

            migrationBuilder.CreateIndex(
                name: "IX_depense_id_facture",
                table: "depense",
                column: "id_facture");

            migrationBuilder.CreateIndex(
                name: "IX_depense_id_utilisateur",
                table: "depense",
                column: "id_utilisateur");

            migrationBuilder.CreateIndex(
                name: "IX_revenu_id_compte",
                table: "revenu",
                column: "id_compte");
        }

        /// <summary>
        /// Drops depense and revenu first, since nothing references them. Then it drops bugdet and
        /// facture, which only depense referenced, then compte, and last utilisateur, which compte
        /// referenced.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "depense");

            migrationBuilder.DropTable(
                name: "revenu");

            migrationBuilder.DropTable(
                name: "bugdet");

            migrationBuilder.DropTable(
                name: "facture");

            migrationBuilder.DropTable(
                name: "compte");

            migrationBuilder.DropTable(
                name: "utilisateur");
        }
    }
}
