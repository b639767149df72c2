/*
 * Creates the Bankverbindungen table as part of the InitialCreate migration's Up step, with an ID
 * primary key and two optional links to the FirmenBase and PersonenBase tables in the QBASE
 * schema. Those two tables must already exist when this runs, because the foreign keys are
 * declared in the same CreateTable call.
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
            // No schema is given, so the table goes into the database's default schema, unlike its
            // QBASE principal tables. Only ID, ChangeDate and Historized are required. The Date
            // columns keep no time of day, so times are stored separately as strings.
            // Decimal(18,2) keeps two places, so SQL Server stores 1234.567 as 1234.57.
            migrationBuilder.CreateTable(
                name: "Bankverbindungen",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ChangeDate = table.Column<DateTime>(type: "Date", nullable: false),
                    ChangeTime = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    UserCode = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: true),
                    Status = table.Column<bool>(type: "bit", nullable: true),
                    QLowner = table.Column<string>(type: "char(10)", nullable: true),
                    PersonID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    FirmaID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Kontoinhaber = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    Bankbezeichnung = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    Anmeldedatum = table.Column<DateTime>(type: "Date", nullable: true),
                    IBAN = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BIC = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Kreditrahmen = table.Column<decimal>(type: "Decimal(18,2)", nullable: true),
                    Sollzinssatz = table.Column<float>(type: "real", nullable: true),
                    IsLocked = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: true),
                    LockChangeDate = table.Column<DateTime>(type: "Date", nullable: true),
                    LockChangeTime = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    LockUserCode = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: true),
                    Historized = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The ID column has no default value here, so every insert must supply the
                    // Guid itself.
                    table.PrimaryKey("PK_Bankverbindungen", x => x.ID);
                    // FirmaID may be null, so a row need not belong to a firm. NoAction means
                    // deleting a FirmenBase row that is still referenced here fails instead of
                    // removing these rows.
                    table.ForeignKey(
                        name: "FK_Bankverbindungen_FirmenBase_FirmaID",
                        column: x => x.FirmaID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                    // The two keys are independent, so a row may reference a person, a firm, both
                    // or neither.
                    table.ForeignKey(
                        name: "FK_Bankverbindungen_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
