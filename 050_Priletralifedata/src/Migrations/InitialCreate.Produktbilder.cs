/*
 * Creates the Produktbilder table when this EF Core migration is applied. Each row belongs to
 * exactly one row of QBASE.Produkte through ProduktID. The table stores flags, nullable
 * timestamps, two binary image columns, two prices and three required text fields. No schema is
 * passed for this table, so it is created in the connection's default schema.
 */
using System;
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
            // ID is an identity column with seed 1 and increment 1, so inserts get IDs 1, 2, 3 and
            // so on. Both price columns are decimal(20,2), which gives up to 18 digits before the
            // point and 2 after. The three nvarchar(100) columns are non-nullable.
            migrationBuilder.CreateTable(
                name: "Produktbilder",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ProduktID = table.Column<int>(type: "int", nullable: false),
                    aktiv = table.Column<bool>(type: "bit", nullable: false),
                    angelegt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    geloescht = table.Column<DateTime>(type: "datetime2", nullable: true),
                    inBearbeitung = table.Column<bool>(type: "bit", nullable: false),
                    istDeleted = table.Column<bool>(type: "bit", nullable: false),
                    istGeloescht = table.Column<bool>(type: "bit", nullable: false),
                    saleaktiv = table.Column<bool>(type: "bit", nullable: false),
                    saleStart = table.Column<DateTime>(type: "datetime2", nullable: true),
                    saleStop = table.Column<DateTime>(type: "datetime2", nullable: true),
                    system = table.Column<bool>(type: "bit", nullable: false),
                    utcInsert = table.Column<DateTime>(type: "datetime2", nullable: true),
                    PREISBILD = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    PREISZAHL = table.Column<decimal>(type: "decimal(20,2)", nullable: false),
                    PREISZAHLS = table.Column<decimal>(type: "decimal(20,2)", nullable: false),
                    Thumbnail = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    BILDNAME = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    ZUSATZENG = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    ZUSATZSALE = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    // ID alone is the key, so ProduktID may repeat and a product can have many
                    // images.
                    table.PrimaryKey("PK_Produktbilder", x => x.ID);
                    // Cascade means deleting a Produkte row also deletes all of its Produktbilder
                    // rows. ProduktID is non-nullable, so every image row must reference an
                    // existing product.
                    table.ForeignKey(
                        name: "FK_Produktbilder_Produkte_ProduktID",
                        column: x => x.ProduktID,
                        principalTable: "Produkte",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
