/*
 * An Entity Framework Core migration for QlDataContext that creates the "client" table with
 * explicit SQL Server column types and a primary key on id. Up is the only method that changes the
 * schema; Down leaves it unchanged.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Up issues a single CreateTable. Only id, gid, code, i03 and b00 are declared
        /// non-nullable, and none has a default, so every insert must supply them. Every other
        /// column accepts NULL.
        /// </summary>
        protected override void Up( MigrationBuilder mb)
        {
            // Each property name of the anonymous object becomes a column name as written. The
            // type strings are SQL Server store types, and maxLength 250 matches nvarchar(250).
            // The constraint names the key PK_client, so the database rejects a second row with
            // the same id. No identity annotation is given, so id values come from the inserting
            // code.
            mb.CreateTable( "client", table => new { 
              id             = table.Column<long>("bigint", nullable: false),
              gid            = table.Column<int>("int", nullable: false), 
              code           = table.Column<string>("nvarchar(250)", maxLength: 250, nullable: false), 
              i00            = table.Column<int>("int", nullable: true),
              brith          = table.Column<DateTime>("datetime2", nullable: true), 
              createAt       = table.Column<DateTime>("datetime2", nullable: true),
              name           = table.Column<string>("nvarchar(250)", maxLength: 250, nullable: true), 
              surname        = table.Column<string>("nvarchar(250)", maxLength: 250, nullable: true), 
              eMail          = table.Column<string>("nvarchar(max)", nullable: true), 
              other00        = table.Column<string>("nvarchar(max)", nullable: true), 
              other01        = table.Column<string>("nvarchar(max)", nullable: true), 
              fiscal         = table.Column<string>("nvarchar(250)", maxLength: 250, nullable: true),
              i01            = table.Column<int>("int", nullable: true),
              i02            = table.Column<int>("int", nullable: true),
              i03            = table.Column<int>("int", nullable: false),
              i04            = table.Column<int>("int", nullable: true),
              x00            = table.Column<double>("float", nullable: true),
              i05            = table.Column<int>("int", nullable: true),
              x01            = table.Column<double>("float", nullable: true),
              x02            = table.Column<double>("float", nullable: true),
              dateTime00     = table.Column<DateTime>("datetime2", nullable: true),
              b00            = table.Column<bool>("bit", nullable: false),
              uid00          = table.Column<Guid>("uniqueidentifier", nullable: true), } 
              ,
              constraints: table => { table.PrimaryKey(@"PK_client", x => x.id); }
            );
        }

        /// <summary>
        /// Down has no body, so reverting this migration does not drop the client table.
        /// </summary>
        protected override void Down( MigrationBuilder mb)
        {
        }
            
    }
}
