/*
 * Creates the Transaktionen table as part of the InitialCreate migration, which EF Core applies to
 * a SQL Server database. Up queues a single CreateTable operation. Its columns lambda sets each
 * column's type, nullability and default, and its constraints lambda adds the primary key and six
 * foreign keys. Those keys point into tables in the QBASE and LIB schemas, which must already
 * exist when the operation runs. The DbContext and Migration attributes bind the class to
 * QlDataContext and give the migration its ordering identifier.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed, so the table goes into the database's default schema,
            // while every referenced table names its schema explicitly. All columns are
            // non-nullable. The flags, dates, remark text and reference IDs have defaults, so
            // inserts may omit them. Created, CreatedBy, LastModified and LastModifiedBy have no
            // default and must always be supplied. The identity annotation "1, 1" makes SQL Server
            // number rows 1, 2, 3 and so on.
            migrationBuilder.CreateTable(
                name: "Transaktionen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QBASE = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    Von = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValue: new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    Bis = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValue: new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    Interpreter = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    Übersetzer = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    Blended = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    Bemerkung = table.Column<string>(type: "nvarchar(max)", nullable: false, defaultValue: ""),
                    AuftragsstufeID = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    AuftragID = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    PersonID = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    DokumentID = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    DokumentAntwortID = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    Created = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CreatedBy = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    LastModified = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastModifiedBy = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false)
                },
                constraints: table =>
                {
                    // The primary key is the identity column ID, so each row is addressed by its
                    // generated number.
                    table.PrimaryKey("PK_Transaktionen", x => x.ID);
                    // onDelete and onUpdate are not set here, so the MigrationBuilder default of
                    // no action applies. Deleting a referenced row fails while any Transaktionen
                    // row still points to it.
                    table.ForeignKey(
                        name: "FK_Transaktionen_AuftraegeStufen_AuftragsstufeID",
                        column: x => x.AuftragsstufeID,
                        principalTable: "AuftraegeStufen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // AuftragID refers to an order directly, in addition to the order stage
                    // referenced above.
                    table.ForeignKey(
                        name: "FK_Transaktionen_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // DokumentAntwortID and DokumentID both reference LIB.Dokumente, so one row
                    // can link two different documents, or the same document twice.
                    table.ForeignKey(
                        name: "FK_Transaktionen_Dokumente_DokumentAntwortID",
                        column: x => x.DokumentAntwortID,
                        principalTable: "Dokumente",
                        principalColumn: "ID",
                        principalSchema: "LIB");
                    table.ForeignKey(
                        name: "FK_Transaktionen_Dokumente_DokumentID",
                        column: x => x.DokumentID,
                        principalTable: "Dokumente",
                        principalColumn: "ID",
                        principalSchema: "LIB");
                    // PersonID must match an existing QBASE.PersonenBase row on every insert or
                    // update.
                    table.ForeignKey(
                        name: "FK_Transaktionen_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // TeilnahmeverlaufID is checked against QBASE.Teilnahmeverlauf in the same
                    // way.
                    table.ForeignKey(
                        name: "FK_Transaktionen_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}
