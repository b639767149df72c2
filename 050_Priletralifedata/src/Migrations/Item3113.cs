/*
 * Adds two nullable bit columns to ZALLELIO.Schuldaten when the migration is applied, and Down
 * drops the same two columns, so rolling back restores the earlier schema.
 */
using System.Numerics;
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Model.SystemData;
using Priletra.life.Infrastructure;
using Microsoft.EntityFrameworkCore;
using System.Timers;
using System.Threading;
using Timer = System.Timers.Timer;

namespace Priletra.life.data.Migrations
{
    /// <summary>
    /// The other part of this class binds this migration to QlDataContext; EF Core applies migrations in order of the id in the
    /// Migration attribute, so that id must stay unique.
    /// </summary>
    public partial class Item3113 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {

                // Nullable, so existing rows get NULL and need no default value; the bool maps to
                // the bit store type.
                migrationBuilder.AddColumn<bool>(
                    name: "BamfTestdatumOkursIstExtern",
                    schema: "ZALLELIO",
                    table: "Schuldaten",
                    type: "bit",
                    nullable: true);

                    // Same table, schema and settings as the column above; the two flags differ
                    // only in name.
                    migrationBuilder.AddColumn<bool>(
                    name: "BamfTestdatumSprachkursIstExtern",
                    schema: "ZALLELIO",
                    table: "Schuldaten",
                    type: "bit",
                    nullable: true);
        }

        /// <summary>
        /// Reverses Up; any values stored in the two columns are lost when the migration is rolled
        /// back.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

                    migrationBuilder.DropColumn(
                        name: "BamfTestdatumOkursIstExtern",
                        schema: "ZALLELIO",
                        table: "Schuldaten");


                    // Name, schema and table must match the second AddColumn in Up exactly, or
                    // rollback targets a different column.
                    migrationBuilder.DropColumn(
                        name: "BamfTestdatumSprachkursIstExtern",
                        schema: "ZALLELIO",
                        table: "Schuldaten");
        }
    }
}
