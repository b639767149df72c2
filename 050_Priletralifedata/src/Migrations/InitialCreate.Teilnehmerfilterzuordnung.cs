/*
 * Schema migration that adds five nullable integer columns to Massnahmeplanungen, creates the
 * Teilnehmerfilterzuordnung table linking a Teilnehmerfilter to an optional Auftrag, Standort and
 * Mandant, and puts foreign keys on two of the new columns. Up creates the columns before the
 * foreign keys that reference them. Down undoes the work in reverse order: constraints first, then
 * the table, then the columns.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            
            // All five columns are nullable, so existing Massnahmeplanungen rows simply get NULL
            // and no default value is needed; a non-nullable column would require one.
            migrationBuilder.AddColumn<int>(
                name: "AuftragID",
                table: "Massnahmeplanungen",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "KompetenzID",
                table: "Massnahmeplanungen",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MaßnahmeID",
                table: "Massnahmeplanungen",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MandantID",
                table: "Massnahmeplanungen",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "UserID",
                table: "Massnahmeplanungen",
                type: "int",
                nullable: true);

            // The table is created in the default schema, while the tables it references live in
            // QBASE and FILTER. Its three nullable reference columns may stay NULL, and foreign
            // keys are checked only for non-null values.
            migrationBuilder.CreateTable(
                name: "Teilnehmerfilterzuordnung",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    TeilnehmerfilterID = table.Column<int>(type: "int", nullable: false),
                    AuftragID = table.Column<int>(type: "int", nullable: true),
                    StandortID = table.Column<int>(type: "int", nullable: true),
                    MandantID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is an identity column with seed 1 and step 1, so the database assigns 1,
                    // 2, 3 and so on, and inserts leave it unset.
                    table.PrimaryKey("PK_TeilnehmerFilterzuordnung", x => x.ID);
                    // With no onDelete argument the action is no action, so the database refuses
                    // to delete an Auftrag, FirmenAdresse or Mandant that an assignment row still
                    // references.
                    table.ForeignKey(
                        name: "FK_TeilnehmerFilterzuordnung_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    table.ForeignKey(
                        name: "FK_TeilnehmerFilterzuordnung_FirmenAdressen_StandortID",
                        column: x => x.StandortID,
                        principalTable: "FirmenAdressen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    table.ForeignKey(
                        name: "FK_TeilnehmerFilterzuordnung_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // This is the only cascading link in the table: deleting a Teilnehmerfilter
                    // also deletes every assignment row that points at it, instead of blocking the
                    // delete.
                    table.ForeignKey(
                        name: "FK_TeilnehmerFilterzuordnung_Teilnehmerfilter_TeilnehmerfilterID",
                        column: x => x.TeilnehmerfilterID,
                        principalTable: "Teilnehmerfilter",
                        principalColumn: "ID",
                        principalSchema: "FILTER",
                        onDelete: ReferentialAction.Cascade);
                });

            // With cascade, deleting an Auftrag also deletes every Massnahmeplanung that
            // references it; rows whose AuftragID is NULL are not affected.
            migrationBuilder.AddForeignKey(
                name: "FK_Massnahmeplanung_Auftraege_AuftragID",
                table: "Massnahmeplanungen",
                column: "AuftragID",
                principalTable: "Auftraege",
                principalSchema: "QBASE",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            // There is no onDelete here, so a Kompetenz in ZALLELIO cannot be deleted while a plan
            // still references it.
            migrationBuilder.AddForeignKey(
                name: "FK_Massnahmeplanung_Kompetenzen_KompetenzID",
                table: "Massnahmeplanungen",
                column: "KompetenzID",
                principalTable: "Kompetenzen",
                principalSchema: "ZALLELIO",
                principalColumn: "ID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys are dropped first because SQL Server refuses to drop a column that
            // a constraint still uses.
            migrationBuilder.DropForeignKey(
                name: "FK_Massnahmeplanung_Auftraege_AuftragID",
                table: "Massnahmeplanungen");

            migrationBuilder.DropForeignKey(
                name: "FK_Massnahmeplanung_Kompetenzen_KompetenzID",
                table: "Massnahmeplanungen");

            // Dropping the table also removes its own four foreign keys, so they need no separate
            // DropForeignKey calls.
            migrationBuilder.DropTable(
                name: "TeilnehmerFilterzuordnung");

            // Dropping these columns discards any values stored in them, so rolling back loses
            // that data.
            migrationBuilder.DropColumn(
                name: "AuftragID",
                table: "Massnahmeplanungen");

            migrationBuilder.DropColumn(
                name: "KompetenzID",
                table: "Massnahmeplanungen");

            migrationBuilder.DropColumn(
                name: "MaßnahmeID",
                table: "Massnahmeplanungen");

            migrationBuilder.DropColumn(
                name: "MandantID",
                table: "Massnahmeplanungen");

            migrationBuilder.DropColumn(
                name: "UserID",
                table: "Massnahmeplanungen");
        }
    }
}
