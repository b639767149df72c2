/*
 * Creates the VitaCheckVorlagenStatus table within the InitialCreate migration. Each row has an
 * identity key, status fields (AKTIV as text, PROZESS as a flag, optional SORTNR), audit columns
 * recording who and when for creation, change, deletion and archiving, and a required link to one
 * template row. Creation date and user, the deletion flag and the template link are required; the
 * other audit fields stay null until used.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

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
            // No schema is given, so this table goes into the database user's default schema,
            // while its template table is looked up in ZALLELIO. That template table must already
            // exist there, or creating the foreign key fails.
            migrationBuilder.CreateTable(
                name: "VitaCheckVorlagenStatus",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AKTIV = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    PROZESS = table.Column<bool>(type: "bit", nullable: false),
                    CHGDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CHGUSER = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ERSTDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ERSTUSER = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    DELDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DELUSER = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    DELFLAG = table.Column<bool>(type: "bit", nullable: false),
                    ARCHDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ARCHUSER = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    DELREASON = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    SORTNR = table.Column<int>(type: "int", nullable: true),
                    VorlageID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // ID is filled by SQL Server as an identity starting at 1 and stepping by 1,
                    // so inserts leave it out and rows receive 1, 2, 3 in insert order.
                    table.PrimaryKey("PK_VitaCheckVorlagenStatus", x => x.ID);
                    // VorlageID cannot be null, so every status row must reference an existing
                    // template ID. Cascade makes the database delete a template's status rows when
                    // that template row is removed. This is separate from the DELFLAG and DELDATE
                    // columns, which mark deletion without removing rows.
                    table.ForeignKey(
                        name: "FK_VitaCheckVorlagenStatus_VitaCheckVorlagen_VorlageID",
                        column: x => x.VorlageID,
                        principalSchema: "ZALLELIO",
                        principalTable: "VitaCheckVorlagen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
