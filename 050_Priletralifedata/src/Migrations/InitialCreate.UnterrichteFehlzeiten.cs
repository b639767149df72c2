/*
 * Defines the Up step of the InitialCreate migration that creates the UnterrichteFehlzeiten table.
 * Up makes one CreateTable call, which sets the columns and their SQL Server types, a computed
 * GUID column, an identity primary key, and two cascading foreign keys to tables in the ZALLELIO
 * schema. Because the class is partial, other parts of the same migration can define further
 * steps, and the FK targets must exist by the time these constraints are applied.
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
            // No schema is passed for this table, unlike its principals in ZALLELIO, so it is
            // created in whatever default schema the migration runs under. ID is an identity with
            // seed 1 and increment 1, so the first rows get 1, 2, 3. VONDATUM is the only date
            // column that cannot be null. The bit and int columns marked nullable: false have no
            // database default, so a raw SQL insert that leaves any of them out fails. GUID is a
            // virtual computed column (stored: false). It is recalculated on every read as
            // ORIGINID appended to dbo.fn_Guid2Char([ORIGIN]), so that function must already exist
            // when this table is created. Because concat treats NULL as an empty string, a null
            // ORIGINID gives just the function's result. SENABSENTENDTIME holds a time of day,
            // while VONTIME and BISTIME hold full datetime2 values.
            migrationBuilder.CreateTable(
                name: "UnterrichteFehlzeiten",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ANZAHL = table.Column<int>(type: "int", nullable: false),
                    ANZAHL50 = table.Column<int>(type: "int", nullable: false),
                    BISDATUM = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BISTIME = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BMMODE = table.Column<bool>(type: "bit", nullable: false),
                    BMTEXT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EXCUSEDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ROWKEY = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SENABSENT = table.Column<bool>(type: "bit", nullable: false),
                    SENABSENTENDTIME = table.Column<TimeSpan>(type: "time", nullable: true),
                    SENABSENTNEXTDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SENABSENTSTATUS = table.Column<int>(type: "int", nullable: true),
                    SENCODED = table.Column<bool>(type: "bit", nullable: false),
                    SENERROR = table.Column<bool>(type: "bit", nullable: false),
                    SENINTERRUPTED = table.Column<bool>(type: "bit", nullable: false),
                    SENMANUAL = table.Column<bool>(type: "bit", nullable: false),
                    URSACHE = table.Column<int>(type: "int", maxLength: 50, nullable: false),
                    VON = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BEMERKUNG = table.Column<string>(type: "nvarchar(255)", nullable: true),
                    KlassenbuchID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    ORIGIN = table.Column<int>(type: "int", nullable: false),
                    ORIGINID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    SPERRE = table.Column<bool>(type: "bit", nullable: false),
                    TIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GUID = table.Column<string>(type: "nvarchar(481)", nullable: true, computedColumnSql: "concat(dbo.fn_Guid2Char([ORIGIN]), [ORIGINID])", stored: false),
                    AUSBILDUNGGUID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    BEMA = table.Column<int>(type: "int", nullable: false),
                    FACHLEHRERGUID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    KBUCHGUID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    KLASSEGUID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    PHASEGUID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    ZALLELIO = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    QSTATUS = table.Column<int>(type: "int", nullable: false),
                    QUSER = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "current_user"),
                    QWERTIG = table.Column<int>(type: "int", nullable: true),
                    RECHUNGQWERTIG = table.Column<int>(type: "int", nullable: true),
                    SCHULEGUID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    STATUS = table.Column<int>(type: "int", nullable: false),
                    STUNDE = table.Column<int>(type: "int", nullable: true),
                    TNMEMO = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TnRegID = table.Column<long>(type: "bigint", nullable: true),
                    TUTATIONSSCHUELERGUID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    UAID = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    VONDATUM = table.Column<DateTime>(type: "datetime2", nullable: false),
                    VONTIME = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the only key declared in this table, so neither ROWKEY nor the
                    // computed GUID is forced to be unique. On SQL Server a primary key is
                    // clustered by default, so rows are physically ordered by the identity value.
                    table.PrimaryKey("PK_UnterrichteFehlzeiten", x => x.ID);
                    // KlassenbuchID is nullable, so an absence may exist without a register entry;
                    // deleting a row in ZALLELIO.UnterrichteKlassenbuch deletes every absence that
                    // points to it. The principal ID column must be a key of matching nvarchar(15)
                    // type.
                    table.ForeignKey(
                        name: "FK_UnterrichteFehlzeiten_UnterrichteKlassenbuch_KlassenbuchID",
                        column: x => x.KlassenbuchID,
                        principalTable: "UnterrichteKlassenbuch",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // TnRegID is also nullable and cascades, so removing a participant
                    // registration in ZALLELIO.UnterrichteTnReg removes its absences too. With two
                    // cascade paths into this table, SQL Server rejects the schema if both
                    // principals can themselves be reached by cascade from one common table, so
                    // adding such a path elsewhere can break this migration.
                    table.ForeignKey(
                        name: "FK_UnterrichteFehlzeiten_UnterrichteTnReg_TnRegID",
                        column: x => x.TnRegID,
                        principalTable: "UnterrichteTnReg",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
