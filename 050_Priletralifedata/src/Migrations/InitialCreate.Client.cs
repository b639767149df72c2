/*
 * Defines an Entity Framework Core migration for SQL Server. Up creates the "client" table with an
 * auto-numbered integer key, and Down removes that table again, so applying then reverting the
 * migration leaves the schema as it was before.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The identity annotation "1, 1" means seed 1 and step 1, so the first inserted row
            // gets idclient 1 and the next gets 2. No foreign keys are declared, so the other id
            // columns are plain integers that the database does not check against other tables.
            // The nvarchar lengths are enforced by the database, so a five-character statecode
            // fails on insert. statedescription is also required, so it needs a non-null value of
            // at most four characters.
            migrationBuilder.CreateTable(
                name: "client",
                columns: table => new
                {
                    idclient = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    idagent = table.Column<int>(type: "int", nullable: false),
                    idbotuser = table.Column<int>(type: "int", nullable: false),
                    idbrowser = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    idip = table.Column<int>(type: "int", nullable: true),
                    idmaster = table.Column<int>(type: "int", nullable: true),
                    idmastertype = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: true),
                    iduser = table.Column<int>(type: "int", nullable: false),
                    idwebclient = table.Column<int>(type: "int", nullable: true),
                    idworkplace = table.Column<int>(type: "int", nullable: true),
                    pincode = table.Column<bool>(type: "bit", nullable: false),
                    registdate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    statecode = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    statedate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    statedescription = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    statehost = table.Column<DateTime>(type: "datetime2", nullable: true),
                    statehostname = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    statestatus = table.Column<bool>(type: "bit", nullable: false),
                    updatedate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    workingcopy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    signature = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    idupdateuser = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint gets this explicit name instead of one derived from the
                    // table, so any later migration that alters or drops the key must use exactly
                    // this name.
                    table.PrimaryKey("PK__client__D8B2C5C5E2FC2FB7", x => x.idclient);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table reverses Up but also deletes every stored client row.
            migrationBuilder.DropTable(
                name: "client");
        }
    }
}
