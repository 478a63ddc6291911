/*
 * Up replaces the link from expense rows to a bill with a link from each bill row to an account,
 * and Down restores the earlier shape. Each method runs its steps in dependency order: constraint
 * first, then index, then column when removing, and the reverse when adding.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace FamilyBudget.Data.Migrations
{
    /// <inheritdoc />
    public partial class mig4 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQL Server refuses to drop a column still referenced by a constraint or index, so
            // both go first.
            migrationBuilder.DropForeignKey(
                name: "FK_depense_facture_FactureIdFacture",
                table: "depense");

            migrationBuilder.DropIndex(
                name: "IX_depense_FactureIdFacture",
                table: "depense");

            // Values in this column are lost; Down recreates it empty.
            migrationBuilder.DropColumn(
                name: "FactureIdFacture",
                table: "depense");

            // Nullable, so existing bill rows get no account and the foreign key added below
            // holds.
            migrationBuilder.AddColumn<int>(
                name: "id_compte",
                table: "facture",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_facture_id_compte",
                table: "facture",
                column: "id_compte");

            // Restrict makes the database refuse to delete an account that still has bills,
            // instead of cascading.
            migrationBuilder.AddForeignKey(
                name: "FK_facture_compte",
                table: "facture",
                column: "id_compte",
                principalTable: "compte",
                principalColumn: "id_compte",
                onDelete: ReferentialAction.Restrict);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping in this order mirrors Up, so the column is free of dependents when removed.
            migrationBuilder.DropForeignKey(
                name: "FK_facture_compte",
                table: "facture");

            migrationBuilder.DropIndex(
                name: "IX_facture_id_compte",
                table: "facture");

            migrationBuilder.DropColumn(
                name: "id_compte",
                table: "facture");

            migrationBuilder.AddColumn<int>(
                name: "FactureIdFacture",
                table: "depense",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_depense_FactureIdFacture",
                table: "depense",
                column: "FactureIdFacture");

            // The restored key points at facture.id_facture, so facture rows must exist before
            // expenses can reference them again.
            migrationBuilder.AddForeignKey(
                name: "FK_depense_facture_FactureIdFacture",
                table: "depense",
                column: "FactureIdFacture",
                principalTable: "facture",
                principalColumn: "id_facture",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
