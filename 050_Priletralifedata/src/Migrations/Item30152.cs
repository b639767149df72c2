/*
 * Moves two test-date fields within the ZALLELIO schema: applying the migration removes two date
 * columns from TeilnehmerMaßnahmedaten and adds two nullable datetime2 columns to Schuldaten, and
 * rolling it back does the reverse. The EF Core migrations runner invokes Up and Down rather than
 * application code.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using qd.ql.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20260410123803_Item3015-2")]
    public partial class Item30152 : Migration
    {
        /// <inheritdoc />
        protected override void Up( MigrationBuilder migrationBuilder )
        {

            // No step copies the stored dates before these drops, so existing values in both
            // columns are discarded when Up runs.
            migrationBuilder.DropColumn(
                name: "DatumAbschlusstestOrientierungskurs",
                table: "TeilnehmerMaßnahmedaten",
                schema: "ZALLELIO");

            migrationBuilder.DropColumn(
                name: "DatumAbschlusstestSprache",
                table: "TeilnehmerMaßnahmedaten",
                schema: "ZALLELIO");



            // Nullable, so existing Schuldaten rows can take the new column without a default
            // value and start as NULL.
            migrationBuilder.AddColumn<DateTime>(
                            name: "BamfTestdatumOkurs",
                            table: "Schuldaten",
                            schema: "ZALLELIO",
                            type: "datetime2",
                            nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "BamfTestdatumSprachkurs",
                table: "Schuldaten",
                schema: "ZALLELIO",
                type: "datetime2",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down( MigrationBuilder migrationBuilder )
        {
            // Dropping the new columns first means any dates written to them after Up are
            // discarded on rollback.
            migrationBuilder.DropColumn(
                name: "BamfTestdatumOkurs",
                table: "Schuldaten",
                schema: "ZALLELIO");

            migrationBuilder.DropColumn(
                name: "BamfTestdatumSprachkurs",
                table: "Schuldaten",
                schema: "ZALLELIO");




            // The recreated columns are nullable and empty, because the dates removed by Up are
            // not restored.
            migrationBuilder.AddColumn<DateTime>(
                name: "DatumAbschlusstestOrientierungskurs",
                table: "TeilnehmerMaßnahmedaten",
                schema: "ZALLELIO",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "DatumAbschlusstestSprache",
                table: "TeilnehmerMaßnahmedaten",
                schema: "ZALLELIO",
                type: "datetime2",
                nullable: true);
        }
    }
}
