/*
 * Changes utilisateur.mot_de_passe from char(32) to varchar(128), the type ApplicationDbContext
 * maps MotPasse to. Down changes it back.
 */
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace FamilyBudget.Data.Migrations
{
    /// <summary>
    /// Widens the password column to hold the salted hash that Register stores.
    /// </summary>
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250327110000_mig8")]
    public class mig8 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing values survive the move to varchar. PostgreSQL treats trailing padding
            // spaces as not part of a char value, so they are removed in the conversion.
            migrationBuilder.AlterColumn<string>(
                name: "mot_de_passe",
                table: "utilisateur",
                type: "varchar(128)",
                unicode: false,
                maxLength: 128,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "char(32)",
                oldUnicode: false,
                oldFixedLength: true,
                oldMaxLength: 32);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Narrowing back to char(32) only works while every stored value fits in 32
            // characters, and shorter values are padded with spaces again.
            migrationBuilder.AlterColumn<string>(
                name: "mot_de_passe",
                table: "utilisateur",
                type: "char(32)",
                unicode: false,
                fixedLength: true,
                maxLength: 32,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(128)",
                oldUnicode: false,
                oldMaxLength: 128);
        }
    }
}
