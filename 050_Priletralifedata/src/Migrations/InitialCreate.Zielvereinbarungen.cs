/*
 * Creates the Zielvereinbarungen table when the migration is applied, and drops it when the
 * migration is reverted. Each row holds its current and archived versions as JSON in Core. The
 * participation-history link is read from that JSON and checked against QBASE.Teilnahmeverlauf.
 * The creation, edit and deletion audit columns record the time and the user ID for each action.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // TeilnahmeverlaufID is a stored computed column read from $.IDTeilnahmeverlauf in the
            // Core column that this table defines below. A
            // row whose JSON lacks that path yields NULL, which the NOT NULL rule rejects.
            migrationBuilder.CreateTable(
                name: "Zielvereinbarungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false, comment: "Id des Models")
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CreationDate = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "GETDATE()", comment: "Erstellung amUser"),
                    DeleteDate = table.Column<DateTime>(type: "datetime2", nullable: true, comment: "Löschzeitpunkt des Benutzer"),
                    EditDate = table.Column<DateTime>(type: "datetime2", nullable: true, comment: "letzte User-initiierte Änderung des Models"),
                    CreateUserID = table.Column<int>(type: "int", nullable: false, comment: "Id des Users, der das Model erstellt hat"),
                    DeleteUserID = table.Column<int>(type: "int", nullable: true, comment: "Id des Users, der das Model gelöscht hat"),
                    EditUserID = table.Column<int>(type: "int", nullable: true, comment: "Id des Users, der zuletzt die Daten geändert hat"),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false, comment: "Id des zugehörigen Teilnahmeverlaufs", computedColumnSql: "JSON_VALUE(Core, '$.IDTeilnahmeverlauf')", stored: true),
                    Core = table.Column<string>(type: "nvarchar(max)", nullable: false, comment: "Inhalt aktueller und archivierter Versionen im JSON Format")
                },
                constraints: table =>
                {
                    // ID is an identity column seeded at 1 and incremented by 1, so the first rows
                    // get 1, 2 and 3; the database assigns these values, not the inserting code.
                    table.PrimaryKey("PK_Zielvereinbarungen", x => x.ID);
                    // SQL Server accepts a computed column in a foreign key only if it is
                    // persisted, which is why TeilnahmeverlaufID is declared with stored: true.
                    // Deleting a Teilnahmeverlauf row also deletes its Zielvereinbarungen rows.
                    // Changing that row's ID fails while rows here still reference it.
                    table.ForeignKey(
                        name: "FK_Zielvereinbarungen_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its primary key and foreign key, and every stored
            // JSON version is lost. The referenced QBASE.Teilnahmeverlauf table is left untouched.
            migrationBuilder.DropTable(
                name: "Zielvereinbarungen");
        }
    }
}
