/*
 * An Entity Framework Core migration, tied to QlDataContext, that reshapes the
 * QCASH.AuftraegeKosten cost table and adds columns to tables in the QBASE and ZALLELIO schemas.
 * Up first drops the two foreign keys on AuftraegeKosten and removes five booking columns. It then
 * adds and alters columns, creates an index, and finally adds three foreign keys. Down undoes this
 * in roughly the opposite order: it removes constraints and the index before their columns, then
 * restores the old columns and the cascading foreign keys. Each step names its schema because the
 * affected tables live in three different schemas.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <summary>
    /// DbContext ties this migration to QlDataContext, and the Migration attribute's id string
    /// decides where this migration falls in the ordered list of migrations that EF applies.
    /// </summary>
    [DbContext(typeof(QlDataContext))]
    [Migration("20260407141524_Item3015")]
    public class Item3015 : Migration
    {
        /// <summary>
        /// Applies the schema change. Constraints are dropped before the columns they touch are
        /// changed, and new constraints are added only after their columns and index exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both foreign keys on AuftraegeKosten are removed here so that KontoID and
            // SteuerartID can be altered below. They are re-created with the same names at the end
            // of Up.
            migrationBuilder.DropForeignKey(
                name: "FK_AuftraegeKosten_Konten_KontoID",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropForeignKey(
                name: "FK_AuftraegeKosten_Steuerarten_SteuerartID",
                table: "AuftraegeKosten",
                schema: "QCASH");

            // These five drops delete their stored values for every row. Down re-adds the columns
            // but cannot bring the old values back.
            migrationBuilder.DropColumn(
                name: "AnzahlBuchungen",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropColumn(
                name: "BetragBuchung",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropColumn(
                name: "BetragGesamtBuchungen",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropColumn(
                name: "ZeitraumBis",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropColumn(
                name: "ZeitraumVon",
                table: "AuftraegeKosten",
                schema: "QCASH");

            // Nullable, so existing TeilnehmerMaßnahmedaten rows get NULL and need no default
            // value.
            migrationBuilder.AddColumn<DateTime>(
                name: "DatumAbschlusstestOrientierungskurs",
                table: "TeilnehmerMaßnahmedaten",
                type: "datetime2",
                schema: "ZALLELIO",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "DatumAbschlusstestSprache",
                table: "TeilnehmerMaßnahmedaten",
                type: "datetime2",
                schema: "ZALLELIO",
                nullable: true);

            // decimal(18,2) holds up to 18 digits, 2 of them after the decimal point. For example,
            // 12.5 is stored as 12.50.
            migrationBuilder.AddColumn<decimal>(
                name: "AnzahlUETeamteaching",
                table: "AuftraegeStufen",
                type: "decimal(18,2)",
                schema: "QBASE",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "AnzahlUETeamteachingPraxisphase",
                table: "AuftraegeStufen",
                type: "decimal(18,2)",
                schema: "QBASE",
                nullable: true);

            // Turns SteuerartID from NOT NULL into nullable. Existing values stay as they are, and
            // cost rows may now omit a tax type.
            migrationBuilder.AlterColumn<int>(
                name: "SteuerartID",
                table: "AuftraegeKosten",
                type: "int",
                schema: "QCASH",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Same change for KontoID, so a cost row no longer needs an account.
            migrationBuilder.AlterColumn<int>(
                name: "KontoID",
                table: "AuftraegeKosten",
                type: "int",
                schema: "QCASH",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
            
            // Nullable, so rows that already exist get NULL. A NULL foreign key value passes the
            // constraint added further down.
            migrationBuilder.AddColumn<int>(
                name: "AbschnittID",
                table: "AuftraegeKosten",
                type: "int",
                schema: "QCASH",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Bemerkungen",
                table: "AuftraegeKosten",
                type: "nvarchar(max)",
                schema: "QCASH",
                nullable: true);

            // A NOT NULL column added to a table with rows needs a default. Every existing row
            // therefore gets DateTime(1,1,1), the smallest DateTime value.
            migrationBuilder.AddColumn<DateTime>(
                name: "Datum",
                table: "AuftraegeKosten",
                type: "datetime2",
                schema: "QCASH",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<int>(
                name: "ProduktTeamTeaching",
                table: "AuftraegeInGeDaten",
                type: "int",
                schema: "QBASE",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ProduktTeamTeachingPraxis",
                table: "AuftraegeInGeDaten",
                type: "int",
                schema: "QBASE",
                nullable: true);

            // Nullable decimal(18,2), so existing AuftraegeInGeDaten rows start with NULL.
            migrationBuilder.AddColumn<decimal>(
                name: "VergabeErstattungssatz",
                table: "AuftraegeInGeDaten",
                type: "decimal(18,2)",
                schema: "QBASE",
                nullable: true);

            // NOT NULL bit with default false, so every existing Anwesenheitsschluessel row starts
            // as false.
            migrationBuilder.AddColumn<bool>(
                name: "IstBamfParagraph14",
                table: "Anwesenheitsschluessel",
                type: "bit",
                schema: "ZALLELIO",
                nullable: false,
                defaultValue: false);

            // Indexes the new foreign key column before the constraint on it is added. Down drops
            // this index before dropping AbschnittID.
            migrationBuilder.CreateIndex(
                name: "IX_AuftraegeKosten_AbschnittID",
                table: "AuftraegeKosten",
                column: "AbschnittID",
                schema: "QCASH");

            // Links each cost row to a row of QBASE.AuftraegeStufen across schemas. No onDelete is
            // given, so MigrationBuilder's default of ReferentialAction.NoAction applies.
            migrationBuilder.AddForeignKey(
                name: "FK_AuftraegeKosten_AuftraegeStufen_AbschnittID",
                schema: "QCASH",
                table: "AuftraegeKosten",
                column: "AbschnittID",
                principalSchema: "QBASE",
                principalTable: "AuftraegeStufen",
                principalColumn: "ID");

            // Re-creates the constraint dropped at the start of Up under the same name. It now has
            // no cascade, while Down restores it with ReferentialAction.Cascade.
            migrationBuilder.AddForeignKey(
                name: "FK_AuftraegeKosten_Konten_KontoID",
                schema: "QCASH",
                table: "AuftraegeKosten",
                column: "KontoID",
                principalSchema: "QCASH",
                principalTable: "Konten",
                principalColumn: "ID");

            // Same as the KontoID key: the name is kept, and delete behaviour falls back to the
            // MigrationBuilder default instead of cascading.
            migrationBuilder.AddForeignKey(
                name: "FK_AuftraegeKosten_Steuerarten_SteuerartID",
                schema: "QCASH",
                table: "AuftraegeKosten",
                column: "SteuerartID",
                principalSchema: "QCASH",
                principalTable: "Steuerarten",
                principalColumn: "ID");
        }

        /// <summary>
        /// Reverts Up. Foreign keys and the index go first, because AbschnittID cannot be dropped
        /// while the index and constraint still depend on it. KontoID and SteuerartID must be NOT
        /// NULL again before their cascading keys are restored.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_AuftraegeKosten_AuftraegeStufen_AbschnittID",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropForeignKey(
                name: "FK_AuftraegeKosten_Konten_KontoID",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropForeignKey(
                name: "FK_AuftraegeKosten_Steuerarten_SteuerartID",
                table: "AuftraegeKosten",
                schema: "QCASH");

            // Must run before AbschnittID is dropped further down.
            migrationBuilder.DropIndex(
                name: "IX_AuftraegeKosten_AbschnittID",
                table: "AuftraegeKosten",
                schema: "QCASH");

            // Dropping the columns that Up added removes whatever data they held since the
            // migration ran.
            migrationBuilder.DropColumn(
                name: "DatumAbschlusstestOrientierungskurs",
                table: "TeilnehmerMaßnahmedaten",
                schema: "ZALLELIO");

            migrationBuilder.DropColumn(
                name: "DatumAbschlusstestSprache",
                table: "TeilnehmerMaßnahmedaten",
                schema: "ZALLELIO");

            migrationBuilder.DropColumn(
                name: "AnzahlUETeamteaching",
                table: "AuftraegeStufen",
                schema: "QBASE");

            migrationBuilder.DropColumn(
                name: "AnzahlUETeamteachingPraxisphase",
                table: "AuftraegeStufen",
                schema: "QBASE");

            migrationBuilder.DropColumn(
                name: "AbschnittID",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropColumn(
                name: "Bemerkungen",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropColumn(
                name: "Datum",
                table: "AuftraegeKosten",
                schema: "QCASH");

            migrationBuilder.DropColumn(
                name: "ProduktTeamTeaching",
                table: "AuftraegeInGeDaten",
                schema: "QBASE");

            migrationBuilder.DropColumn(
                name: "ProduktTeamTeachingPraxis",
                table: "AuftraegeInGeDaten",
                schema: "QBASE");

            migrationBuilder.DropColumn(
                name: "VergabeErstattungssatz",
                table: "AuftraegeInGeDaten",
                schema: "QBASE");

            migrationBuilder.DropColumn(
                name: "IstBamfParagraph14",
                table: "Anwesenheitsschluessel",
                schema: "ZALLELIO");

            // Makes SteuerartID NOT NULL again. defaultValue: 0 gives the column a default, and
            // oldNullable: true records the nullable state it is leaving.
            migrationBuilder.AlterColumn<int>(
                name: "SteuerartID",
                table: "AuftraegeKosten",
                type: "int",
                schema: "QCASH",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Same reversal for KontoID. It must finish before FK_AuftraegeKosten_Konten_KontoID
            // is re-added at the end.
            migrationBuilder.AlterColumn<int>(
                name: "KontoID",
                table: "AuftraegeKosten",
                type: "int",
                schema: "QCASH",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Re-added as NOT NULL with default 0, so every existing row gets 0 rather than the
            // count it held before Up.
            migrationBuilder.AddColumn<int>(
                name: "AnzahlBuchungen",
                table: "AuftraegeKosten",
                type: "int",
                schema: "QCASH",
                nullable: false,
                defaultValue: 0);

            // SQL float maps to C# double. The old amounts come back as 0.0 for all rows.
            migrationBuilder.AddColumn<double>(
                name: "BetragBuchung",
                table: "AuftraegeKosten",
                type: "float",
                schema: "QCASH",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "BetragGesamtBuchungen",
                table: "AuftraegeKosten",
                type: "float",
                schema: "QCASH",
                nullable: false,
                defaultValue: 0.0);

            // The period columns return as nullable datetime2, so existing rows get NULL.
            migrationBuilder.AddColumn<DateTime>(
                name: "ZeitraumBis",
                table: "AuftraegeKosten",
                type: "datetime2",
                schema: "QCASH",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "ZeitraumVon",
                table: "AuftraegeKosten",
                type: "datetime2",
                schema: "QCASH",
                nullable: true);

            // With Cascade, deleting a Konten row also deletes the AuftraegeKosten rows that
            // reference it. This matches the delete behaviour Up removed.
            migrationBuilder.AddForeignKey(
                name: "FK_AuftraegeKosten_Konten_KontoID",
                schema: "QCASH",
                table: "AuftraegeKosten",
                column: "KontoID",
                principalSchema: "QCASH",
                principalTable: "Konten",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            // The same cascading delete applies between Steuerarten and the cost rows that use
            // that tax type.
            migrationBuilder.AddForeignKey(
                name: "FK_AuftraegeKosten_Steuerarten_SteuerartID",
                schema: "QCASH",
                table: "AuftraegeKosten",
                column: "SteuerartID",
                principalSchema: "QCASH",
                principalTable: "Steuerarten",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
