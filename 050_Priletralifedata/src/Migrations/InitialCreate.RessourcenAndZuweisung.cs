/*
 * Builds the initial database schema by creating two SQL Server tables in the migration's Up step:
 * a resource table and an assignment table that points back to it. Both tables have an identity
 * ID, a required 128-character QBASE string and twenty-six required text columns whose maximum
 * length equals their number. The resource table also requires each QBASE value to be unique. The
 * assignment table adds a RessourceID column tied to the resource table's ID by a foreign key. The
 * create operations run in sequence, so the referenced table exists before the key that points at
 * it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Ressourcen is the principal side of the later foreign key. The identity annotation,
            // with seed 1 and step 1, makes SQL Server number the rows itself: the first insert
            // gets ID 1, the next gets 2, and so on. Every TextN column is non-nullable with a
            // limit of N characters. For example, Text3 takes up to 3 characters, and the database
            // rejects longer values. An empty string still meets the not-null rule.
            migrationBuilder.CreateTable(
                name: "Ressourcen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QBASE = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Text1 = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: false),
                    Text2 = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: false),
                    Text3 = table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: false),
                    Text4 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    Text5 = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: false),
                    Text6 = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: false),
                    Text7 = table.Column<string>(type: "nvarchar(7)", maxLength: 7, nullable: false),
                    Text8 = table.Column<string>(type: "nvarchar(8)", maxLength: 8, nullable: false),
                    Text9 = table.Column<string>(type: "nvarchar(9)", maxLength: 9, nullable: false),
                    Text10 = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                    Text11 = table.Column<string>(type: "nvarchar(11)", maxLength: 11, nullable: false),
                    Text12 = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: false),
                    Text13 = table.Column<string>(type: "nvarchar(13)", maxLength: 13, nullable: false),
                    Text14 = table.Column<string>(type: "nvarchar(14)", maxLength: 14, nullable: false),
                    Text15 = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: false),
                    Text16 = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: false),
                    Text17 = table.Column<string>(type: "nvarchar(17)", maxLength: 17, nullable: false),
                    Text18 = table.Column<string>(type: "nvarchar(18)", maxLength: 18, nullable: false),
                    Text19 = table.Column<string>(type: "nvarchar(19)", maxLength: 19, nullable: false),
                    Text20 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    Text21 = table.Column<string>(type: "nvarchar(21)", maxLength: 21, nullable: false),
                    Text22 = table.Column<string>(type: "nvarchar(22)", maxLength: 22, nullable: false),
                    Text23 = table.Column<string>(type: "nvarchar(23)", maxLength: 23, nullable: false),
                    Text24 = table.Column<string>(type: "nvarchar(24)", maxLength: 24, nullable: false),
                    Text25 = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: false),
                    Text26 = table.Column<string>(type: "nvarchar(26)", maxLength: 26, nullable: false)
                },
                constraints: table =>
                {
                    // The generated ID is the row key, and it is the column that
                    // RessourcenZuweisung.RessourceID refers to.
                    table.PrimaryKey("PK_Ressourcen", x => x.ID);
                    // This alternate key stops two resources from sharing a QBASE value, so
                    // inserting a second row with the same QBASE fails with a constraint
                    // violation. Because QBASE is also required, every resource row must carry a
                    // distinct, non-null value.
                    table.UniqueConstraint("AK_Ressourcen_QBASE", x => x.QBASE);
                });

            // This table is created after Ressourcen because its foreign key refers to that table.
            // Its columns mirror Ressourcen, but here QBASE has no unique constraint, so several
            // assignment rows may share a value. RessourceID is required, so every assignment
            // names exactly one resource.
            migrationBuilder.CreateTable(
                name: "RessourcenZuweisung",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QBASE = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    RessourceID = table.Column<int>(type: "int", nullable: false),
                    Text1 = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: false),
                    Text2 = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: false),
                    Text3 = table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: false),
                    Text4 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    Text5 = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: false),
                    Text6 = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: false),
                    Text7 = table.Column<string>(type: "nvarchar(7)", maxLength: 7, nullable: false),
                    Text8 = table.Column<string>(type: "nvarchar(8)", maxLength: 8, nullable: false),
                    Text9 = table.Column<string>(type: "nvarchar(9)", maxLength: 9, nullable: false),
                    Text10 = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                    Text11 = table.Column<string>(type: "nvarchar(11)", maxLength: 11, nullable: false),
                    Text12 = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: false),
                    Text13 = table.Column<string>(type: "nvarchar(13)", maxLength: 13, nullable: false),
                    Text14 = table.Column<string>(type: "nvarchar(14)", maxLength: 14, nullable: false),
                    Text15 = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: false),
                    Text16 = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: false),
                    Text17 = table.Column<string>(type: "nvarchar(17)", maxLength: 17, nullable: false),
                    Text18 = table.Column<string>(type: "nvarchar(18)", maxLength: 18, nullable: false),
                    Text19 = table.Column<string>(type: "nvarchar(19)", maxLength: 19, nullable: false),
                    Text20 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    Text21 = table.Column<string>(type: "nvarchar(21)", maxLength: 21, nullable: false),
                    Text22 = table.Column<string>(type: "nvarchar(22)", maxLength: 22, nullable: false),
                    Text23 = table.Column<string>(type: "nvarchar(23)", maxLength: 23, nullable: false),
                    Text24 = table.Column<string>(type: "nvarchar(24)", maxLength: 24, nullable: false),
                    Text25 = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: false),
                    Text26 = table.Column<string>(type: "nvarchar(26)", maxLength: 26, nullable: false)
                },
                constraints: table =>
                {
                    // Each assignment row gets its own database-generated ID, independent of the
                    // resource it refers to.
                    table.PrimaryKey("PK_RessourcenZuweisung", x => x.ID);
                    // With NoAction, the database refuses to delete or re-key a Ressourcen row
                    // that assignments still reference, rather than cascading the change. Those
                    // RessourcenZuweisung rows must be removed or pointed at another resource
                    // first. Because RessourceID is non-nullable, an assignment also cannot be
                    // left without a resource.
                    table.ForeignKey(
                        name: "FK_RessourcenZuweisung_Ressourcen_RessourceID",
                        column: x => x.RessourceID,
                        principalTable: "Ressourcen",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
