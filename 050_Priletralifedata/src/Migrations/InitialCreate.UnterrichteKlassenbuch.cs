/*
 * Up creates the UnterrichteKlassenbuch table, whose rows are register entries that each point at
 * one lesson, one teacher person and one content entry. EF Core runs Up when this migration is
 * applied. The DbContext attribute binds the migration to QlDataContext, and the Migration
 * attribute supplies the id that EF records in its migrations history table, so that id must stay
 * unchanged once any database has applied it. Column definitions and constraints are built in the
 * same CreateTable call, so every key below refers to a column declared above it. The three parent
 * tables must already exist when this runs, because SQL Server checks the referenced table when it
 * creates each foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This call gives no schema, so the table lands in the context's default schema, while
            // its parents live in QBASE and ZALLELIO. UnterrichtID, LehrkraftID and InhalteBezugID
            // are non-null and default to 0. An insert that leaves any of them out only succeeds
            // if a parent row with ID 0 exists. ts is a SQL Server rowversion: the server sets it
            // on every insert and update, so it must never be written by the application. Uid is
            // filled by newid() when none is supplied.
            migrationBuilder.CreateTable(
                name: "UnterrichteKlassenbuch",
                columns: table => new
                {
                    ID = table.Column<decimal>(type: "numeric(9,0)", unicode: false, precision: 9, nullable: false),
                    mandant = table.Column<decimal>(type: "numeric(9,0)", unicode: false, precision: 9, nullable: false),
                    art = table.Column<byte>(type: "tinyint", unicode: false, precision: 2, nullable: true, defaultValue: (byte)0),
                    status = table.Column<byte>(type: "tinyint", unicode: false, precision: 2, nullable: true, defaultValue: (byte)0),
                    ActionTag = table.Column<decimal>(type: "numeric(38,0)", unicode: false, precision: 38, nullable: true, defaultValue: 0m),
                    ActionTime = table.Column<DateTime>(type: "datetime", unicode: false, nullable: true),
                    crtDate = table.Column<DateTime>(type: "datetime", unicode: false, nullable: true),
                    crtUserID = table.Column<int>(type: "int", unicode: false, precision: 6, nullable: true),
                    ts = table.Column<byte[]>(type: "timestamp", rowVersion: true, nullable: true),
                    Uid = table.Column<Guid>(type: "uniqueidentifier", unicode: false, nullable: false, defaultValueSql: "(newid())"),
                    Version = table.Column<int>(type: "int", unicode: false, precision: 10, nullable: true, defaultValue: 1),
                    Uri = table.Column<string>(type: "nvarchar(250)", unicode: false, maxLength: 250, nullable: true),
                    customProps = table.Column<string>(type: "nvarchar(max)", unicode: false, nullable: true),
                    Color = table.Column<string>(type: "char(6)", unicode: false, fixedLength: true, maxLength: 6, nullable: true),
                    CustomChar = table.Column<string>(type: "nvarchar(30)", unicode: false, maxLength: 30, nullable: true),
                    CustomInt = table.Column<int>(type: "int", unicode: false, precision: 6, nullable: true),
                    CustomDouble = table.Column<double>(type: "float", nullable: true),
                    CustomBool = table.Column<bool>(type: "bit", nullable: true),
                    CustomDate = table.Column<DateTime>(type: "datetime", nullable: true),
                    TempID = table.Column<decimal>(type: "numeric(9,0)", unicode: false, precision: 9, nullable: true),
                    Tag = table.Column<string>(type: "nvarchar(60)", unicode: false, maxLength: 60, nullable: true),
                    Code = table.Column<string>(type: "nvarchar(1)", unicode: false, nullable: true),
                    Name = table.Column<string>(type: "nvarchar(100)", unicode: false, maxLength: 100, nullable: true),
                    Beschreibung = table.Column<string>(type: "nvarchar(200)", unicode: false, maxLength: 200, nullable: true),
                    UnterrichtID = table.Column<decimal>(type: "numeric(9,0)", unicode: false, precision: 9, nullable: false, defaultValue: 0m),
                    Datum = table.Column<DateTime>(type: "datetime", unicode: false, nullable: true),
                    StartStunde = table.Column<short>(type: "smallint", unicode: false, precision: 3, nullable: true),
                    LehrkraftID = table.Column<decimal>(type: "numeric(9,0)", unicode: false, precision: 9, nullable: false, defaultValue: 0m),
                    ThemaStunden = table.Column<int>(type: "int", unicode: false, precision: 6, nullable: true),
                    InhalteBezugID = table.Column<decimal>(type: "numeric(9,0)", unicode: false, precision: 9, nullable: false, defaultValue: 0m),
                    Thema = table.Column<string>(type: "nvarchar(200)", unicode: false, maxLength: 200, nullable: true),
                    Bemerkungen = table.Column<string>(type: "nvarchar(200)", unicode: false, maxLength: 200, nullable: true),
                    published = table.Column<bool>(type: "bit", unicode: false, nullable: true, defaultValue: false),
                    Shortname = table.Column<string>(type: "nvarchar(20)", unicode: false, maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    // The key is ID alone. The column has no default and no identity, so every
                    // insert must supply it. Because mandant is not part of the key, ID must be
                    // unique across all mandants. For example, a row with ID 5 under mandant 1 and
                    // another with ID 5 under mandant 2 would violate PK_UnterrichteKlassenbuch.
                    table.PrimaryKey("PK_UnterrichteKlassenbuch", x => x.ID);
                    // No onDelete is given here, so EF Core's default of NoAction applies.
                    // Deleting a person in QBASE.PersonenBase who is still referenced as
                    // LehrkraftID fails until those entries are removed or pointed at another
                    // person. LehrkraftID is non-null, so a set-null action is not available for
                    // this link. Every row therefore always names some person, even if that is
                    // only the default ID 0.
                    table.ForeignKey(
                        name: "FK_UnterrichteKlassenbuch_PersonenBase_LehrkraftID",
                        column: x => x.LehrkraftID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // This link also has no onDelete, so it uses NoAction. Deleting a row in
                    // ZALLELIO.UnterrichteInhalte fails while any register entry still references
                    // it. Combined with the column default: an entry inserted without
                    // InhalteBezugID points at content ID 0. As long as such an entry exists,
                    // content row 0 cannot be deleted. If that row is missing, the insert itself
                    // is rejected.
                    table.ForeignKey(
                        name: "FK_UnterrichteKlassenbuch_UnterrichteInhalte_InhalteBezugID",
                        column: x => x.InhalteBezugID,
                        principalTable: "UnterrichteInhalte",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO");
                    // Deleting a lesson in ZALLELIO.Unterrichte removes all of its register entries
                    // with it. This is the only cascading relationship on the table, so the order
                    // of deletes matters only for the other two links.
                    table.ForeignKey(
                        name: "FK_UnterrichteKlassenbuch_Unterrichte_UnterrichtID",
                        column: x => x.UnterrichtID,
                        principalTable: "Unterrichte",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
