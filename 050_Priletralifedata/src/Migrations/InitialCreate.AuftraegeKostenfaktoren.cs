/*
 * Creates the AuftraegeKostenfaktoren table as part of this migration's Up step, with an identity
 * key, mostly non-nullable numeric columns and three optional foreign keys. The keys point to
 * tables in the QBASE and QCASH schemas, while the new table itself names no schema and so lands
 * in the default one.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations;

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration {
  /// <inheritdoc />
  protected override void Up(MigrationBuilder migrationBuilder) {
    // Each decimal(18,4) column keeps four places after the point and at most fourteen before it,
    // so 12.34567 is stored as 12.3457. The nullable int columns let a row exist without the
    // matching related row.
    migrationBuilder.CreateTable(
        name: "AuftraegeKostenfaktoren",
        columns: table => new {
          ID = table.Column<int>(type: "int", nullable: false)
              .Annotation(
              "SqlServer:Identity",
              "1, 1"),
          AuftragID = table.Column<int>(type: "int", nullable: true),
          Version = table.Column<int>(type: "int", nullable: false),
          Indiz = table.Column<int>(type: "int", nullable: false),
          LohnartID = table.Column<int>(type: "int", nullable: true),
          Faktor = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          Stundensatz = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          Taktzeit = table.Column<int>(type: "int", nullable: false),
          VerdienstID = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          StundensatzRabatt = table.Column<bool>(type: "bit", nullable: false),
          Stundensatzpauschale = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          AuftragOPID = table.Column<int>(type: "int", nullable: true),
          Verdiensthoehe = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          Mittelwert = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          StundensatzAnsatz = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          DebitorID = table.Column<int>(type: "int", nullable: true),
          Taetigkeitsgrad = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          PCstundensatz = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
          KostenartID = table.Column<int>(type: "int", nullable: true)
        },
        constraints: table => {
          // The key is the identity ID column, which SQL Server fills starting at 1 and stepping
          // by 1, so inserts must not supply it.
          table.PrimaryKey("PK_AuftraegeKostenfaktoren", x => x.ID);
          // Deleting an Auftraege row also deletes every row here that points to it. Rows whose
          // AuftragID is null are not constrained.
          table.ForeignKey(
                  name: "FK_AuftraegeKostenfaktoren_Auftraege_AuftragID",
                  column: x => x.AuftragID,
                  principalSchema: "QBASE",
                  principalTable: "Auftraege",
                  principalColumn: "ID",
                  onDelete: ReferentialAction.Cascade);
          // With no onDelete given, the builder uses NoAction, so deleting a FirmenBase row that
          // is still referenced here fails.
          table.ForeignKey(
                  name: "FK_AuftraegeKostenfaktoren_FirmenBase_DebitorID",
                  column: x => x.DebitorID,
                  principalSchema: "QBASE",
                  principalTable: "FirmenBase",
                  principalColumn: "ID");
          // Deleting a QCASH Kostenarten row also deletes the cost factor rows that refer to it.
          table.ForeignKey(
                  name: "FK_AuftraegeKostenfaktoren_Kostenarten_KostenartID",
                  column: x => x.KostenartID,
                  principalSchema: "QCASH",
                  principalTable: "Kostenarten",
                  principalColumn: "ID",
                  onDelete: ReferentialAction.Cascade);
        });
  }
}
