/*
 * Adds three optional product references to the contract-conditions table, each an int column with
 * its own index and a foreign key to the ID column of the Produkte table. EF Core runs Up to apply
 * the change and Down to revert it. Down undoes the steps in reverse order: constraints first,
 * then indexes, then columns. The DbContext attribute ties the migration to QlDataContext, and the
 * Migration attribute gives the identifier by which it is ordered and recorded as applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{

    [DbContext(typeof(QlDataContext))]
    [Migration("20250710094720_AddProdukteVertragsbedingungen")]
    public partial class AddProdukteVertragsbedingungen : Migration
    {
        /// <summary>
        /// The dependent table lives in schema SELTANIA while the principal Produkte table is in
        /// QBASE, so both schemas must exist for the constraints to be created.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing rows receive NULL. No default value is
            // needed, and a condition may exist without a base product.
            migrationBuilder.AddColumn<int>(
                name: "BasisProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                type: "int",
                nullable: true);

            // Nullable for the same reason, so rows added before this migration stay valid with no
            // module product.
            migrationBuilder.AddColumn<int>(
                name: "ModulProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                type: "int",
                nullable: true);

            // Also nullable: a condition may name any combination of the three products, or none.
            migrationBuilder.AddColumn<int>(
                name: "SpeicherProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                type: "int",
                nullable: true);

            // One index per new foreign key column. This lets lookups by product avoid scanning
            // the whole table, including the constraint check made when a Produkte row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_PriletraVerträgeBedingungen_BasisProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                column: "BasisProduktId");

            // Same index pattern for the module product column.
            migrationBuilder.CreateIndex(
                name: "IX_PriletraVerträgeBedingungen_ModulProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                column: "ModulProduktId");

            // Same index pattern for the storage product column.
            migrationBuilder.CreateIndex(
                name: "IX_PriletraVerträgeBedingungen_SpeicherProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                column: "SpeicherProduktId");

            // The foreign keys come after the columns they constrain. No onDelete argument is
            // given, so EF Core uses NoAction: deleting a Produkte row that is still referenced
            // fails instead of cascading or setting the column to NULL.
            migrationBuilder.AddForeignKey(
                name: "FK_PriletraVerträgeBedingungen_Produkte_BasisProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                column: "BasisProduktId",
                principalSchema: "QBASE",
                principalTable: "Produkte",
                principalColumn: "ID");

            // Same constraint and delete behaviour for the module product.
            migrationBuilder.AddForeignKey(
                name: "FK_PriletraVerträgeBedingungen_Produkte_ModulProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                column: "ModulProduktId",
                principalSchema: "QBASE",
                principalTable: "Produkte",
                principalColumn: "ID");

            // Same constraint and delete behaviour for the storage product.
            migrationBuilder.AddForeignKey(
                name: "FK_PriletraVerträgeBedingungen_Produkte_SpeicherProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen",
                column: "SpeicherProduktId",
                principalSchema: "QBASE",
                principalTable: "Produkte",
                principalColumn: "ID");
        }

        /// <summary>
        /// Every name used here must match the names created in Up exactly, or the drop cannot find
        /// its object.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys are dropped first, because a column cannot be removed while a
            // constraint still uses it.
            migrationBuilder.DropForeignKey(
                name: "FK_PriletraVerträgeBedingungen_Produkte_BasisProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            migrationBuilder.DropForeignKey(
                name: "FK_PriletraVerträgeBedingungen_Produkte_ModulProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            migrationBuilder.DropForeignKey(
                name: "FK_PriletraVerträgeBedingungen_Produkte_SpeicherProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            // Indexes are dropped next, before the columns they cover.
            migrationBuilder.DropIndex(
                name: "IX_PriletraVerträgeBedingungen_BasisProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            migrationBuilder.DropIndex(
                name: "IX_PriletraVerträgeBedingungen_ModulProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            migrationBuilder.DropIndex(
                name: "IX_PriletraVerträgeBedingungen_SpeicherProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            // Dropping the columns discards any product links stored in them. Running Up again
            // restores empty columns, not the old values.
            migrationBuilder.DropColumn(
                name: "BasisProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            migrationBuilder.DropColumn(
                name: "ModulProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");

            migrationBuilder.DropColumn(
                name: "SpeicherProduktId",
                schema: "SELTANIA",
                table: "PriletraVerträgeBedingungen");
        }
    }
}
