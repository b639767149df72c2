/*
 * Creates the VorgängeOutlookConversations table when this migration is applied. Each row holds a
 * conversation ID of up to 50 characters, a required AuswählerID, and two flag groups (Betreﬀ and
 * Erledigt), each with an optional timestamp and user code. It also keeps a required creation time
 * and user, an optional last-change time and user, an optional subject text, and an optional
 * VorgangID that links the row to a case row in another schema.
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
            // SQL Server assigns ID itself, starting at 1 and rising by 1, so inserts must leave
            // it unset. The nvarchar lengths are enforced by the database: a user code longer than
            // 4 characters or a conversation ID longer than 50 makes the write fail. The two bit
            // flags are required, while their timestamp and user columns may stay null.
            migrationBuilder.CreateTable(
                name: "VorgängeOutlookConversations",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ConversationID = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    AuswählerID = table.Column<int>(type: "int", nullable: false),
                    Betreﬀ = table.Column<bool>(type: "bit", nullable: false),
                    BetreﬀTimeStamp = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BetreﬀNutzer = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ErfassungsZeitpunkt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ErfassungsNutzer = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    VeraenderungTS = table.Column<DateTime>(type: "datetime2", nullable: true),
                    VeraenderungNutzer = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Erledigt = table.Column<bool>(type: "bit", nullable: false),
                    ErledigtTimeStamp = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ErledigtNutzer = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Betreffsatz = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    VorgangID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the generated ID, not ConversationID. The constraint is named
                    // explicitly so that later migrations can refer to it by that name.
                    table.PrimaryKey("PK_VorgängeOutlookConversations", x => x.ID);
                    // Deleting a row in VALDELOR.Vorgänge also deletes every conversation row linked
                    // to it; rows whose VorgangID is null are never touched. The case table lives
                    // in the VALDELOR schema while this table gets the default schema, so the
                    // principal schema must stay named here.
                    table.ForeignKey(
                        name: "FK_VorgängeOutlookConversations_Vorgänge_VorgangID",
                        column: x => x.VorgangID,
                        principalTable: "Vorgänge",
                        principalColumn: "ID",
                        principalSchema: "VALDELOR",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
