/*
 * Creates the SQL Server table VorgängeStatus as part of the InitialCreate migration's Up step,
 * declared in a partial class. Each row holds a status name with an optional short name, audit
 * columns for creation, booking, editing and deactivation, and a required link to a Mandanten row.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is given, so the table goes into the default schema, unlike the
            // QBASE principal table. ID is an identity starting at 1 and stepping by 1.
            // LastBookingDate and lastCreateBy are non-nullable, so inserts must supply both. The
            // user columns hold at most four characters.
            migrationBuilder.CreateTable(
                name: "VorgängeStatus",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    ice = table.Column<bool>(type: "bit", nullable: false),
                    CreationDate = table.Column<System.DateTime>(type: "datetime2", nullable: true),
                    lastBookingBy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LastBookingDate = table.Column<System.DateTime>(type: "datetime2", nullable: false),
                    lastCreateBy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    LastEditDate = table.Column<System.DateTime>(type: "datetime2", nullable: true),
                    editBy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Inactive = table.Column<bool>(type: "bit", nullable: false),
                    InactiveAt = table.Column<System.DateTime>(type: "datetime2", nullable: true),
                    InactiveBy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Kurzname = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    sh_ID = table.Column<int>(type: "int", nullable: true),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    stueckname = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers ID alone, so it is the only uniqueness rule here; duplicate
                    // Name values are allowed.
                    table.PrimaryKey("PK_VorgängeStatus", x => x.ID);
                    // MandantID is non-nullable, so every status row must point at an existing
                    // Mandanten row. With Cascade, deleting that row also deletes all its
                    // statuses.
                    table.ForeignKey(
                        name: "FK_VorgängeStatus_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
