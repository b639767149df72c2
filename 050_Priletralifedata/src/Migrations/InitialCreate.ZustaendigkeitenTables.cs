/*
 * Creates four tables, each of which extends the shared ZustaendigkeitenBase table with one link
 * to an owning record in Auftraege, PersonenBase, Teilnehmerfilter or Teilnahmeverlauf. Every
 * table uses its ID both as its primary key and as a foreign key to ZustaendigkeitenBase.ID, so
 * each row shares its ID with one base row. Both foreign keys on every table cascade on delete, so
 * removing either the base row or the owner removes the row here. All principal tables must
 * already exist when these operations run.
 */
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
            // The table is created in the default schema, while both principals are in QBASE; the
            // explicit principalSchema values are what let the foreign keys resolve across
            // schemas.
            migrationBuilder.CreateTable(
                name: "AuftraegeZustaendigkeiten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    AuftragID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // ID has no identity option, so the key is never generated here; an insert
                    // must supply the ID of an existing ZustaendigkeitenBase row.
                    table.PrimaryKey("PK_AuftraegeZustaendigkeiten", x => x.ID);
                    // Deleting an Auftraege row also deletes every row here whose AuftragID points
                    // to it.
                    table.ForeignKey(
                        name: "FK_AuftraegeZustaendigkeiten_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // Because this foreign key sits on the primary key itself, each base row has
                    // at most one row in this table; deleting the base row removes it too.
                    table.ForeignKey(
                        name: "FK_AuftraegeZustaendigkeiten_ZustaendigkeitenBase_ID",
                        column: x => x.ID,
                        principalTable: "ZustaendigkeitenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });

            // Notiz is the only nullable column among the four tables, and it is limited to 200
            // characters by nvarchar(200).
            migrationBuilder.CreateTable(
                name: "MedDatZuständigkeiten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    Notiz = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    TeilnehmerID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MedDatZuständigkeiten", x => x.ID);
                    // TeilnehmerID is required, so every row must point to an existing
                    // PersonenBase row, and deleting that person cascades here.
                    table.ForeignKey(
                        name: "FK_MedDatZuständigkeiten_PersonenBase_TeilnehmerID",
                        column: x => x.TeilnehmerID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MedDatZuständigkeiten_ZustaendigkeitenBase_ID",
                        column: x => x.ID,
                        principalTable: "ZustaendigkeitenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });

            // The only table here whose owner lives in a different schema from
            // ZustaendigkeitenBase.
            migrationBuilder.CreateTable(
                name: "TeilnehmerfilterZuständigkeiten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    TeilnehmerfilterID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TeilnehmerfilterZuständigkeiten", x => x.ID);
                    // The principal Teilnehmerfilter is in the FILTER schema rather than QBASE, so
                    // the constraint spans schemas.
                    table.ForeignKey(
                        name: "FK_TeilnehmerfilterZuständigkeiten_Teilnehmerfilter_TeilnehmerfilterID",
                        column: x => x.TeilnehmerfilterID,
                        principalTable: "Teilnehmerfilter",
                        principalColumn: "ID",
                        principalSchema: "FILTER",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_TeilnehmerfilterZuständigkeiten_ZustaendigkeitenBase_ID",
                        column: x => x.ID,
                        principalTable: "ZustaendigkeitenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as the tables above: a shared ID plus one required owner key, here
            // TeilnahmeverlaufID.
            migrationBuilder.CreateTable(
                name: "TeilnehmerZustaendigkeiten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TeilnehmerZustaendigkeiten", x => x.ID);
                    // Deleting a Teilnahmeverlauf row deletes the linked rows here.
                    table.ForeignKey(
                        name: "FK_TeilnehmerZustaendigkeiten_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // As in the other tables, ID must match an existing ZustaendigkeitenBase row,
                    // and deleting that row removes this one.
                    table.ForeignKey(
                        name: "FK_TeilnehmerZustaendigkeiten_ZustaendigkeitenBase_ID",
                        column: x => x.ID,
                        principalTable: "ZustaendigkeitenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
