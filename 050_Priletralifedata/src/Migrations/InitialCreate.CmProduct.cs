/*
 * Defines an Entity Framework Core migration that adds one product table to the database behind
 * QlDataContext and can remove it again. Up builds the Cm_Product table keyed on the integer PerCd
 * column, and Down drops that same table. The DbContext and Migration attributes tie the class to
 * its context and give it the identifier that EF Core records in its migrations history once the
 * migration has been applied.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward to this migration. PerCd is the only column
        /// declared non-nullable, so a row needs nothing but its key. No identity annotation is
        /// given for PerCd, so each insert must supply the key value itself.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The declared types set storage limits. nvarchar(n) columns also carry a matching
            // maxLength, while LineOfBusiness and DisplayName use nvarchar(max). The decimal(18,2)
            // columns keep two digits after the point and up to sixteen before it, so 1234.567 is
            // stored as 1234.57. The float columns map to double.
            migrationBuilder.CreateTable(
                name: "Cm_Product",
                columns: table => new
                {
                    PerCd = table.Column<int>(type: "int", nullable: false),
                    ProdCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    PreEff = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    BenefitType = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    ExcludeAdjRates = table.Column<bool>(type: "bit", nullable: true),
                    AllowStat = table.Column<bool>(type: "bit", nullable: true),
                    Cfr = table.Column<double>(type: "float", nullable: true),
                    LineOfBusiness = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Enabled = table.Column<bool>(type: "bit", nullable: true),
                    EffectiveDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ExpirationDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Offered = table.Column<bool>(type: "bit", nullable: true),
                    GroupCode = table.Column<int>(type: "int", nullable: true),
                    Interest = table.Column<double>(type: "float", nullable: true),
                    TxRt2014 = table.Column<int>(type: "int", nullable: true),
                    DistInstThresLo = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    DistInstThresHi = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    Postal = table.Column<int>(type: "int", nullable: true),
                    CompLevel = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: true),
                    LineOfAssurance = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    LineOfAssurance2 = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: true),
                    LOC = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    LOC2 = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    LOB = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    DBAName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    CreateDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdateDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Custom = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Face30 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    P5Yr30 = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    P10Yr30 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BestAt30_Dflt = table.Column<int>(type: "int", nullable: true),
                    CreatedBy_Dflt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Scope = table.Column<int>(type: "int", nullable: true),
                    UpdatedBy_Dflt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DisplayName = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint is explicitly named PK_Product rather than taking a name
                    // from the table. PerCd can only serve as the key because it is declared
                    // non-nullable above.
                    table.PrimaryKey("PK_Product", x => x.PerCd);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by dropping the whole table, so every stored product row is lost when
            // this migration is rolled back.
            migrationBuilder.DropTable(
                name: "Cm_Product");
        }
    }
}
