/*
 * Supplies column and primary-key definitions for tables in the initial SQL Server migration. Each
 * Create method builds a table's columns from a ColumnsBuilder and wraps them in a columns object.
 * Each Configure method then sets the named primary key on that object's ID.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        private sealed class TableBuilders
        {
            internal void ConfigureShopOrdersKey(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<ShopOrdersColumns> table) => table.PrimaryKey("PK_ShopOrders", x => x.ID);
            /// <summary>
            /// The columns are passed by position, so their order must match the columns type's
            /// constructor. The identity annotation starts at 1 and steps by 1, and only the third
            /// column, an int, may be null.
            /// </summary>
            internal SportartenColumns CreateSportartenColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new(table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"), table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false), table.Column<int>(type: "int", nullable: true));
            internal void ConfigureSportartenKey(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<SportartenColumns> table) => table.PrimaryKey("PK_Sportarten", x => x.ID);
            /// <summary>
            /// The 3-character code column is required, while the 2-character code column and the
            /// three 100-character text columns accept null.
            /// </summary>
            internal SprachenColumns CreateSprachenColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new(table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"), table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: false), table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: true), table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true), table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true), table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true));
            /// <summary>
            /// The key lambda reads ID from the columns object, so that object must come from
            /// CreateSprachenColumns.
            /// </summary>
            internal void ConfigureSprachenKey(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<SprachenColumns> table) => table.PrimaryKey("PK_Sprachen", x => x.ID);
        }
    }
}
