/*
 * Creates, as an Entity Framework Core migration bound to QlDataContext, one SQL Server table
 * named Test with an identity primary key and columns of int, float, bit, datetime2 and nvarchar
 * types. The Migration attribute supplies the identifier under which EF records this step as
 * applied. Up runs a single CreateTable call whose column lambda and constraint lambda together
 * define the whole table.
 */
#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Priletra.life.data.QlDataContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Each nullable flag becomes NULL or NOT NULL in the generated DDL. The identity
            // annotation "1, 1" means seed 1 and increment 1, so the database numbers rows 1, 2, 3
            // and so on. The nvarchar(4) columns hold at most four characters, and SQL Server
            // rejects a longer value. AddedFee, as nvarchar(max), has no such limit.
            migrationBuilder.CreateTable(
                name: "Test",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DealerID = table.Column<int>(type: "int", nullable: false),
                    FileDate = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    LoadDate = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    TestID = table.Column<int>(type: "int", nullable: false),
                    SKU = table.Column<double>(type: "float", nullable: false),
                    NetPrice = table.Column<double>(type: "float", nullable: false),
                    NetQty = table.Column<int>(type: "int", nullable: false),
                    IsHOMO = table.Column<bool>(type: "bit", nullable: false),
                    FinalCreatedDate = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    RecordSource = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    HOMONumber = table.Column<global::System.DateTime>(type: "datetime2", nullable: false),
                    ProductCount = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    PromoEventStart = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    PromoEventEnd = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    AccountCustomerID = table.Column<bool>(type: "bit", nullable: false),
                    MonetaryAmount = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    MonetaryIndicator = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    DepartmentCode = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    OrderPeriod = table.Column<int>(type: "int", nullable: true),
                    AddedFee = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key named PK_Test is placed on the identity column ID, and no other key
                    // or index is declared for this table.
                    table.PrimaryKey("PK_Test", x => x.ID);
                });
        }
    }
}
