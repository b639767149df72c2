/*
 * Up creates the TeilnahmeverlaufsStufen table in the QBASE schema as one step of the
 * InitialCreate migration. It defines the columns, a primary key on ID and foreign keys to
 * AuftraegeStufen, FirmenAdressen and Teilnahmeverlauf in the same schema. Those three tables must
 * already exist when the constraints are created, or table creation fails.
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
            // ID is an identity column with seed 1 and increment 1, so the first row gets 1 and
            // the next gets 2. TimestampID is a SQL Server rowversion that the database sets on
            // every write, which EF Core can use for optimistic concurrency checks. Nullable
            // columns such as Abgeschlossen or Lieferfrist may stay empty, while the int status
            // and enum-like columns always need a value.
            migrationBuilder.CreateTable(
    name: "TeilnahmeverlaufsStufen",
    schema: "QBASE",
    columns: table => new
    {
        ID = table.Column<int>(type: "int", nullable: false)
            .Annotation("SqlServer:Identity", "1, 1"),
        TimestampID = table.Column<byte[]>(type: "timestamp", rowVersion: true, nullable: true),
        Start = table.Column<DateTime>(type: "datetime2", nullable: false),
        Abgeschlossen = table.Column<DateTime>(type: "datetime2", nullable: true),
        Bearbeitungsstatus = table.Column<int>(type: "int", nullable: false),
        Aenderungsvermerk = table.Column<string>(type: "nvarchar(max)", nullable: true),
        Organisationsvermerk = table.Column<string>(type: "nvarchar(max)", nullable: true),
        AufGueltigkeitUeberpruefen = table.Column<bool>(type: "bit", nullable: false),
        Entscheidung = table.Column<int>(type: "int", nullable: false),
        AnkuendigungsArt = table.Column<int>(type: "int", nullable: false),
        AnkuendigungsBeginn = table.Column<DateTime>(type: "datetime2", nullable: true),
        AnkuendigungsEnde = table.Column<DateTime>(type: "datetime2", nullable: true),
        AnkuendigungsGrund = table.Column<string>(type: "nvarchar(max)", nullable: true),
        Verwendungszweck = table.Column<int>(type: "int", nullable: false),
        Masstabsklasse = table.Column<int>(type: "int", nullable: false),
        Lieferfrist = table.Column<DateTime>(type: "datetime2", nullable: true),
        Genauigkeitsgrade = table.Column<int>(type: "int", nullable: false),
        FreigegebenAb = table.Column<DateTime>(type: "datetime2", nullable: true),
        GenehmigtBis = table.Column<DateTime>(type: "datetime2", nullable: true),
        Inbetriebnahmedatum = table.Column<DateTime>(type: "datetime2", nullable: true),
        Anlagenkennzeichen = table.Column<string>(type: "nvarchar(max)", nullable: true),
        Hinweise = table.Column<string>(type: "nvarchar(max)", nullable: true),
        BearbeitendeID = table.Column<string>(type: "nvarchar(max)", nullable: true),
        Urheber = table.Column<string>(type: "nvarchar(max)", nullable: true),
        TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
        AuftraegeStufenID = table.Column<int>(type: "int", nullable: true),
        FirmaID = table.Column<int>(type: "int", nullable: false),
        StandortID = table.Column<int>(type: "int", nullable: false)
    },
    constraints: table =>
    {
        // The key is the identity ID, so callers never supply it.
        table.PrimaryKey("PK_TeilnahmeverlaufsStufen", x => x.ID);
        // AuftraegeStufenID is nullable, so a stage may have no linked order stage. With no
        // onDelete given, the action is NoAction, so deleting a referenced AuftraegeStufen row
        // fails while stages point to it.
        table.ForeignKey(
            name: "FK_TeilnahmeverlaufsStufen_AuftraegeStufen_AuftraegeStufenID",
            column: x => x.AuftraegeStufenID,
            principalSchema: "QBASE",
            principalTable: "AuftraegeStufen",
            principalColumn: "ID");
        // StandortID is required and uses NoAction, so a referenced FirmenAdressen row cannot be
        // deleted first.
        table.ForeignKey(
            name: "FK_TeilnahmeverlaufsStufen_FirmenAdressen_StandortID",
            column: x => x.StandortID,
            principalSchema: "QBASE",
            principalTable: "FirmenAdressen",
            principalColumn: "ID");
        // With Cascade, deleting a Teilnahmeverlauf row also deletes all its stages.
        table.ForeignKey(
            name: "FK_TeilnahmeverlaufsStufen_Teilnahmeverlauf_TeilnahmeverlaufID",
            column: x => x.TeilnahmeverlaufID,
            principalSchema: "QBASE",
            principalTable: "Teilnahmeverlauf",
            principalColumn: "ID",
            onDelete: ReferentialAction.Cascade);
    });
        }
    }
}
