/*
 * Part of the initial EF Core migration's Up step, creating the SQL Server table
 * FahrkostenlistenTnPositionen. Each row must point to one parent row in QCASH.FahrkostenlistenTn
 * and to two rows in QBASE.AdressenBase, one as start and one as destination. Origin and
 * destination address parts are also stored as separate columns on the row itself. The foreign
 * keys need QCASH.FahrkostenlistenTn and QBASE.AdressenBase to exist before this statement runs.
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
            // No schema argument is passed, so the table goes into the connection's default
            // schema, while the tables it references sit in QBASE and QCASH. Every Guid, int, bool
            // and date column is NOT NULL, so inserts must supply them. The address text columns
            // may be null. KalenderEintragID gets no foreign key here, so the database does not
            // check its value against any table.
            migrationBuilder.CreateTable(
                name: "FahrkostenlistenTnPositionen",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FahrkostenlistenTnID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StartAdresseID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ZielAdresseID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Datum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    OriginAddressLine1 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OriginAddressLine2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OriginStreet = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OriginStreetNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OriginPostalCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OriginLocality = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OriginRegion = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OriginState = table.Column<int>(type: "int", nullable: false),
                    OriginCountry = table.Column<int>(type: "int", nullable: false),
                    DestinationAddressLine1 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DestinationAddressLine2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DestinationStreet = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DestinationStreetNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DestinationPostalCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DestinationLocality = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DestinationRegion = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DestinationState = table.Column<int>(type: "int", nullable: false),
                    DestinationCountry = table.Column<int>(type: "int", nullable: false),
                    Notizen = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Flags = table.Column<int>(type: "int", nullable: false),
                    KalenderEintragID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StrassennameFrei = table.Column<bool>(type: "bit", nullable: false),
                    StrassennummerFrei = table.Column<bool>(type: "bit", nullable: false),
                    ZielStrassennameFrei = table.Column<bool>(type: "bit", nullable: false),
                    ZielStrassennummerFrei = table.Column<bool>(type: "bit", nullable: false),
                    HinRueckfahrt = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the ID column alone, and no default value is declared for it, so
                    // each insert must supply its own Guid.
                    table.PrimaryKey("PK_FahrkostenlistenTnPositionen", x => x.ID);
                    // NoAction means deleting an address row still used as a start address fails;
                    // dependent rows are not removed. If both address keys cascaded, AdressenBase
                    // would have two cascade paths into this table, which SQL Server rejects.
                    table.ForeignKey(
                        name: "FK_FahrkostenlistenTnPositionen_AdressenBase_StartAdresseID",
                        column: x => x.StartAdresseID,
                        principalSchema: "QBASE",
                        principalTable: "AdressenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                    // This uses the same principal table and delete rule as the start address.
                    // Both address IDs may hold the same value, since nothing here forbids it.
                    table.ForeignKey(
                        name: "FK_FahrkostenlistenTnPositionen_AdressenBase_ZielAdresseID",
                        column: x => x.ZielAdresseID,
                        principalSchema: "QBASE",
                        principalTable: "AdressenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                    // Cascade means deleting a FahrkostenlistenTn row also deletes all of its
                    // positions. This is the only delete that reaches this table automatically.
                    table.ForeignKey(
                        name: "FK_FahrkostenlistenTnPositionen_FahrkostenlistenTn_FahrkostenlistenTnID",
                        column: x => x.FahrkostenlistenTnID,
                        principalSchema: "QCASH",
                        principalTable: "FahrkostenlistenTn",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
