/*
 * Adds prenom and date_de_naissance to utilisateur as required columns. Down drops them again and
 * discards whatever values they held.
 */
using System;
using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace FamilyBudget.Data.Migrations
{
    /// <summary>
    /// Adds the first name and the birth date that Register stores for each user.
    /// </summary>
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250327100000_mig7")]
    public class mig7 : Migration
    {
        /// <summary>
        /// A NOT NULL column needs a default before it can be added to a table that may already
        /// hold rows; without one, PostgreSQL refuses the change.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing users get an empty first name and the date 0001-01-01.
            migrationBuilder.AddColumn<string>(
                name: "prenom",
                table: "utilisateur",
                type: "varchar(128)",
                unicode: false,
                maxLength: 128,
                nullable: false,
                defaultValue: "");

            // The date type stores only the calendar day, which matches the date mapping that
            // ApplicationDbContext gives DateDeNaissance.
            migrationBuilder.AddColumn<DateTime>(
                name: "date_de_naissance",
                table: "utilisateur",
                type: "date",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }

        /// <summary>
        /// Dropping the columns loses every first name and birth date, and running Up again
        /// restores only the defaults.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "prenom",
                table: "utilisateur");

            migrationBuilder.DropColumn(
                name: "date_de_naissance",
                table: "utilisateur");
        }
    }
}
