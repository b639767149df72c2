/*
 * Creates the AsaAbrechnungen table when the InitialCreate migration is applied to the database
 * behind QlDataContext. Up first defines every column with its SQL Server type and nullability,
 * then adds a primary key on Id and a foreign key from AuftragId to the Auftraege table in the
 * QBASE schema. The DbContext and Migration attributes bind this class to that context and give EF
 * Core the identifier it uses to order and record the migration.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data.Persistence;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Guid, int, bool and decimal columns are non-nullable, so every insert needs a
            // value for them. Strings and Modified may be null. String lengths are enforced on
            // insert: a 513-character Kunde is rejected, while Pos, as nvarchar(max), has no such
            // limit. The decimal(18,2) columns keep two decimal places, so 12.5 is stored as
            // 12.50.
            migrationBuilder.CreateTable(
                name: "AsaAbrechnungen",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Aktionen = table.Column<int>(type: "int", nullable: false),
                    Aktiv = table.Column<bool>(type: "bit", nullable: false),
                    Archiv = table.Column<bool>(type: "bit", nullable: false),
                    AuftragId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Barumsatz = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Gebühren = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Gruppe = table.Column<string>(type: "nvarchar(512)", nullable: true),
                    Hack = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Hintergrund = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Identity = table.Column<string>(type: "nvarchar(128)", nullable: true),
                    Inaktiv = table.Column<bool>(type: "bit", nullable: false),
                    ItemIds = table.Column<string>(type: "nvarchar(256)", nullable: true),
                    Kasse = table.Column<string>(type: "nvarchar(512)", nullable: true),
                    Klasse = table.Column<string>(type: "nvarchar(512)", nullable: true),
                    Kunde = table.Column<string>(type: "nvarchar(512)", nullable: true),
                    Login = table.Column<string>(type: "nvarchar(256)", nullable: true),
                    Modified = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(512)", nullable: true),
                    Oberhaupt = table.Column<string>(type: "nvarchar(512)", nullable: true),
                    OrderCount = table.Column<int>(type: "int", nullable: false),
                    Performer = table.Column<string>(type: "nvarchar(512)", nullable: true),
                    PerformerId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Pin = table.Column<int>(type: "int", nullable: false),
                    Pos = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Preis = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Provision = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    QBASE = table.Column<string>(type: "nvarchar(512)", nullable: true)
                },
                constraints: table =>
                {
                    // Id has no default or generated value in this definition, so each row's Guid
                    // must be supplied by the caller.
                    table.PrimaryKey("PK_AsaAbrechnungen", x => x.Id);
                    // The QBASE.Auftraege table with its ID column must already exist when this
                    // runs, or creating the constraint fails. Because AuftragId is non-nullable,
                    // each row must point at an existing Auftrag. Deleting that Auftrag also
                    // deletes its rows here. NoAction on update blocks changing a referenced ID
                    // while rows still point at it.
                    table.ForeignKey(
                        name: "FK_AsaAbrechnungen_Auftraege_AuftragId",
                        column: x => x.AuftragId,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
