/*
 * Reshapes the depense table. Up drops the old invoice foreign key, its index and the nom and type
 * columns, renames IdCompte to id_compte, and moves each row's invoice link from id_facture into a
 * new nullable FactureIdFacture column with its own index and foreign key to facture. Down
 * reverses these steps, copying the link back before dropping FactureIdFacture. Order matters in
 * both directions: a column's constraint and index are removed before the column itself, and data
 * is copied before its source column is dropped.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace FamilyBudget.Data.Migrations
{
    public partial class mig3 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQL Server refuses to drop a column that a constraint or index still depends on, so
            // these go first, ahead of the later drop of id_facture.
            migrationBuilder.DropForeignKey(
                name: "FK_depense_facture",
                table: "depense");

            migrationBuilder.DropIndex(
                name: "IX_depense_id_facture",
                table: "depense");

            // The values in nom and type are lost here; Down re-adds both columns but only fills
            // them with its default.
            migrationBuilder.DropColumn(
                name: "nom",
                table: "depense");

            migrationBuilder.DropColumn(
                name: "type",
                table: "depense");

            // Brings the column name in line with id_compte, the name the target model maps
            // IdCompte to.
            migrationBuilder.RenameColumn(
                name: "IdCompte",
                table: "depense",
                newName: "id_compte");

            migrationBuilder.RenameIndex(
                name: "IX_depense_IdCompte",
                table: "depense",
                newName: "IX_depense_id_compte");

            // Nullable, so an expense may exist without an invoice. Each existing row keeps its
            // invoice: id_facture is copied over before it is dropped.
            migrationBuilder.AddColumn<int>(
                name: "FactureIdFacture",
                table: "depense",
                type: "int",
                nullable: true);

            // Must run between the AddColumn and the DropColumn; a row whose id_facture is null
            // gets a null FactureIdFacture.
            migrationBuilder.Sql("UPDATE depense SET \"FactureIdFacture\" = id_facture");

            migrationBuilder.DropColumn(
                name: "id_facture",
                table: "depense");

            migrationBuilder.CreateIndex(
                name: "IX_depense_FactureIdFacture",
                table: "depense",
                column: "FactureIdFacture");

            // With Restrict, deleting a facture row that any depense still references fails,
            // instead of cascading or clearing the link.
            migrationBuilder.AddForeignKey(
                name: "FK_depense_facture_FactureIdFacture",
                table: "depense",
                column: "FactureIdFacture",
                principalTable: "facture",
                principalColumn: "id_facture",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_depense_facture_FactureIdFacture",
                table: "depense");

            migrationBuilder.DropIndex(
                name: "IX_depense_FactureIdFacture",
                table: "depense");

            migrationBuilder.RenameColumn(
                name: "id_compte",
                table: "depense",
                newName: "IdCompte");

            migrationBuilder.RenameIndex(
                name: "IX_depense_id_compte",
                table: "depense",
                newName: "IX_depense_IdCompte");

            // The restored id_facture is nullable: each row gets back the invoice it had, and a row
            // without one stays null, so the foreign key added below holds.
            migrationBuilder.AddColumn<int>(
                name: "id_facture",
                table: "depense",
                type: "int",
                nullable: true);

            // Runs before FactureIdFacture is dropped, so no row loses its link.
            migrationBuilder.Sql("UPDATE depense SET id_facture = \"FactureIdFacture\"");

            migrationBuilder.DropColumn(
                name: "FactureIdFacture",
                table: "depense");

            // Non-nullable, so the defaultValue fills every existing row.
            migrationBuilder.AddColumn<string>(
                name: "nom",
                table: "depense",
                type: "varchar(128)",
                unicode: false,
                maxLength: 128,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "type",
                table: "depense",
                type: "varchar(128)",
                unicode: false,
                maxLength: 128,
                nullable: false,
                defaultValue: "");

            migrationBuilder.CreateIndex(
                name: "IX_depense_id_facture",
                table: "depense",
                column: "id_facture");

            // Created last, after id_facture holds its copied values, so every referenced invoice
            // already exists when the constraint is checked.
            migrationBuilder.AddForeignKey(
                name: "FK_depense_facture",
                table: "depense",
                column: "id_facture",
                principalTable: "facture",
                principalColumn: "id_facture",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
