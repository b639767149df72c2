/*
 * Defines one EF Core schema step for QlDataContext. Up creates five tables with their primary and
 * foreign keys, then adds one index for each foreign-key column, and Down removes the same five
 * tables. Within the step, every referenced table is created before the table that points at it,
 * and Down drops tables in the reverse dependency order. Several keys point at app_interface,
 * Entry_points and Terminal_list, which this step does not create, so those tables must already
 * exist when Up runs or creating the keys fails.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// The builder calls are applied in order. Moving a CreateTable that holds a foreign key
        /// above the table it references would make that key name a table that does not exist yet.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Message-type lookup table. Its id has no identity annotation, so every insert must
            // supply its own id value, and type is limited to 4 characters.
            migrationBuilder.CreateTable(
                name: "app_mess_type",
                columns: table => new
                {
                    id = table.Column<int>(type: "int", nullable: false),
                    created_at = table.Column<DateTime>(type: "datetime2", nullable: false),
                    edit_at = table.Column<DateTime>(type: "datetime2", nullable: false),
                    type = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false)
                },
                constraints: table =>
                {
                    // app_mess_m.type_id references this key further down, which is why this table
                    // is created first.
                    table.PrimaryKey("PK_app_mess_type", x => x.id);
                });

            // Source table keyed by a short code. Besides name it carries three id and datetime
            // pairs, of which only C_id and C_d are required, plus a non-null Is_deleted bit.
            migrationBuilder.CreateTable(
                name: "app_source",
                columns: table => new
                {
                    source = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    name = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    C_id = table.Column<int>(type: "int", nullable: false),
                    C_d = table.Column<DateTime>(type: "datetime2", nullable: false),
                    u_id = table.Column<int>(type: "int", nullable: true),
                    U_d = table.Column<DateTime>(type: "datetime2", nullable: true),
                    D_id = table.Column<int>(type: "int", nullable: true),
                    D_d = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Is_deleted = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the 4-character source string, so codes must be unique and no
                    // longer than 4 characters. Both app_mess_m.prev_source and
                    // app_user.prev_source point at it.
                    table.PrimaryKey("PK_app_source", x => x.source);
                });

            // Message table with a bigint identity key that starts at 1 and steps by 1. text is
            // required and unbounded, and most of the audit and origin columns are nullable.
            // source is required but gets no foreign key, while prev_source does.
            migrationBuilder.CreateTable(
                name: "app_mess_m",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CreatedStamp = table.Column<DateTime>(type: "datetime2", nullable: false),
                    locale = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    text = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    type_id = table.Column<int>(type: "int", nullable: false),
                    prev__id = table.Column<int>(type: "int", nullable: true),
                    prev_text = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    u_d = table.Column<DateTime>(type: "datetime2", nullable: true),
                    u_u = table.Column<int>(type: "int", nullable: true),
                    D_u = table.Column<int>(type: "int", nullable: true),
                    LastUpdateInterfaceId = table.Column<int>(type: "int", nullable: true),
                    is_deleted = table.Column<bool>(type: "bit", nullable: false),
                    date_of_deleted = table.Column<DateTime>(type: "datetime2", nullable: true),
                    prev_source = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    c_d = table.Column<DateTime>(type: "datetime2", nullable: false),
                    source = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    prev_created_stamp = table.Column<DateTime>(type: "datetime2", nullable: true),
                    created_from = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    is_active = table.Column<bool>(type: "bit", nullable: false),
                    LextUpdatedStamp = table.Column<DateTime>(type: "datetime2", nullable: true),
                    updated_from = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    created_src_id = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Interface_Id = table.Column<int>(type: "int", nullable: true),
                    UpdateTerminalID = table.Column<int>(type: "int", nullable: true),
                    EntryPointID = table.Column<int>(type: "int", nullable: true),
                    LastSrvTxnId = table.Column<long>(type: "bigint", nullable: true),
                    objVersionNr = table.Column<int>(type: "int", nullable: false),
                    ModificationSrv = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only key. No unique index is placed on any other column.
                    table.PrimaryKey("PK_app_mess_m", x => x.Id);
                    // This key gives no onDelete, so it uses the NoAction default. A message may
                    // have no interface, but an app_interface row still referenced by a message
                    // cannot be deleted.
                    table.ForeignKey(
                        name: "FK_app_mess_m_app_interface_Interface_Id",
                        column: x => x.Interface_Id,
                        principalTable: "app_interface",
                        principalColumn: "InterfaceId");
                    // This is the only cascading key on messages: deleting an app_mess_type row
                    // deletes every app_mess_m row with that type_id. Because type_id is non-null,
                    // each message needs an existing type.
                    table.ForeignKey(
                        name: "FK_app_mess_m_app_mess_type_type_id",
                        column: x => x.type_id,
                        principalTable: "app_mess_type",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    // Ties prev_source, not source, to app_source. A NULL value skips the check,
                    // and any non-null code must already exist in app_source.
                    table.ForeignKey(
                        name: "FK_app_mess_m_app_source_prev_source",
                        column: x => x.prev_source,
                        principalTable: "app_source",
                        principalColumn: "source");
                    // EntryPointID is optional. Under the NoAction default, an Entry_points row
                    // that messages still point at cannot be deleted.
                    table.ForeignKey(
                        name: "FK_app_mess_m_Entry_points_EntryPointID",
                        column: x => x.EntryPointID,
                        principalTable: "Entry_points",
                        principalColumn: "EntryPointID");
                    // Follows the same pattern for UpdateTerminalID against
                    // Terminal_list.TerminalID: the link is optional, and it blocks deleting a
                    // referenced terminal.
                    table.ForeignKey(
                        name: "FK_app_mess_m_Terminal_list_UpdateTerminalID",
                        column: x => x.UpdateTerminalID,
                        principalTable: "Terminal_list",
                        principalColumn: "TerminalID");
                });

            // Token table with an int identity key. It has no foreign keys, so its position among
            // the CreateTable calls does not matter. user_id is a plain required int with no key
            // to app_user.
            migrationBuilder.CreateTable(
                name: "app_token",
                columns: table => new
                {
                    id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    user_id = table.Column<int>(type: "int", nullable: false),
                    created_at = table.Column<DateTime>(type: "datetime2", nullable: false),
                    edit_at = table.Column<DateTime>(type: "datetime2", nullable: false),
                    token = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    crt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    finished = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // Only id is keyed here, so nothing in this step stops two rows from sharing a
                    // user_id or a token value.
                    table.PrimaryKey("PK_app_token", x => x.id);
                });

            // User table with an int identity key. Unlike in app_mess_m, Interface_Id,
            // created_from and LastSrvTxnId are required here, and LastSrvTxnId is int rather than
            // bigint.
            migrationBuilder.CreateTable(
                name: "app_user",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CreatedStamp = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LextUpdatedStamp = table.Column<DateTime>(type: "datetime2", nullable: false),
                    email = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    email_confirmed = table.Column<DateTime>(type: "datetime2", nullable: false),
                    tg_chat_id = table.Column<DateTime>(type: "datetime2", nullable: false),
                    tg_chat_id_confirmed = table.Column<DateTime>(type: "datetime2", nullable: false),
                    profession = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    c_u = table.Column<int>(type: "int", nullable: false),
                    c_d = table.Column<DateTime>(type: "datetime2", nullable: false),
                    u_u = table.Column<int>(type: "int", nullable: true),
                    u_d = table.Column<DateTime>(type: "datetime2", nullable: true),
                    d_u = table.Column<int>(type: "int", nullable: true),
                    d_d = table.Column<DateTime>(type: "datetime2", nullable: true),
                    is_deleted = table.Column<bool>(type: "bit", nullable: false),
                    source = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    prev_source = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    prev_created_stamp = table.Column<DateTime>(type: "datetime2", nullable: true),
                    created_from = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    created_src_id = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Interface_Id = table.Column<int>(type: "int", nullable: false),
                    objVersionNr = table.Column<int>(type: "int", nullable: false),
                    LastSrvTxnId = table.Column<int>(type: "int", nullable: false),
                    LastUpdateInterfaceId = table.Column<int>(type: "int", nullable: true),
                    UpdateTerminalID = table.Column<int>(type: "int", nullable: true),
                    FrownumEntryPointTypeID = table.Column<int>(type: "int", nullable: false),
                    EntryPointID = table.Column<int>(type: "int", nullable: true),
                    ModificationSrv = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true)
                },
                constraints: table =>
                {
                    // Id is referenced by no key in this step; app_token.user_id is not tied to
                    // it.
                    table.PrimaryKey("PK_app_user", x => x.Id);
                    // Required key with cascade delete: removing an app_interface row removes
                    // every app_user row that points at it. A user cannot be inserted without an
                    // existing interface id.
                    table.ForeignKey(
                        name: "FK_app_user_app_interface_Interface_Id",
                        column: x => x.Interface_Id,
                        principalTable: "app_interface",
                        principalColumn: "InterfaceId",
                        onDelete: ReferentialAction.Cascade);
                    // Applies the same optional prev_source check as on messages. With NoAction, a
                    // code still used by a user or a message cannot be deleted from app_source.
                    table.ForeignKey(
                        name: "FK_app_user_app_source_prev_source",
                        column: x => x.prev_source,
                        principalTable: "app_source",
                        principalColumn: "source");
                    // Optional link to Entry_points. FrownumEntryPointTypeID is required but gets
                    // no key, so it is not checked against any table.
                    table.ForeignKey(
                        name: "FK_app_user_Entry_points_EntryPointID",
                        column: x => x.EntryPointID,
                        principalTable: "Entry_points",
                        principalColumn: "EntryPointID");
                    // Optional link to Terminal_list under the NoAction default, matching the
                    // message table.
                    table.ForeignKey(
                        name: "FK_app_user_Terminal_list_UpdateTerminalID",
                        column: x => x.UpdateTerminalID,
                        principalTable: "Terminal_list",
                        principalColumn: "TerminalID");
                });

            // SQL Server does not index foreign-key columns by itself, so each key column gets its
            // own non-unique index. These indexes speed joins and the lookups the server makes
            // when a referenced row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_app_mess_m_Interface_Id",
                table: "app_mess_m",
                column: "Interface_Id");

            // Lets a delete attempt on an Entry_points row find referencing messages without
            // scanning app_mess_m.
            migrationBuilder.CreateIndex(
                name: "IX_app_mess_m_EntryPointID",
                table: "app_mess_m",
                column: "EntryPointID");

            // Supports the cascade from app_mess_type: the messages to delete for a type are found
            // through this index.
            migrationBuilder.CreateIndex(
                name: "IX_app_mess_m_type_id",
                table: "app_mess_m",
                column: "type_id");

            // A delete from app_source must be checked against both app_mess_m and app_user, and
            // this index covers the message side.
            migrationBuilder.CreateIndex(
                name: "IX_app_mess_m_prev_source",
                table: "app_mess_m",
                column: "prev_source");

            // Covers the Terminal_list key on messages. It is the last of the five app_mess_m
            // indexes, one per foreign key.
            migrationBuilder.CreateIndex(
                name: "IX_app_mess_m_UpdateTerminalID",
                table: "app_mess_m",
                column: "UpdateTerminalID");

            // Supports the cascade from app_interface into app_user, and is required for finding
            // the users to delete.
            migrationBuilder.CreateIndex(
                name: "IX_app_user_Interface_Id",
                table: "app_user",
                column: "Interface_Id");

            // Index for the optional app_user link to Entry_points.
            migrationBuilder.CreateIndex(
                name: "IX_app_user_EntryPointID",
                table: "app_user",
                column: "EntryPointID");

            // Covers the app_user side of the app_source delete check.
            migrationBuilder.CreateIndex(
                name: "IX_app_user_prev_source",
                table: "app_user",
                column: "prev_source");

            // The last of the four app_user indexes, one for each of its foreign keys.
            migrationBuilder.CreateIndex(
                name: "IX_app_user_UpdateTerminalID",
                table: "app_user",
                column: "UpdateTerminalID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dependent tables go first. app_mess_m and app_user hold keys to app_mess_type and
            // app_source, and SQL Server refuses to drop a table that another table's foreign key
            // still references. Dropping a table also removes its own indexes and keys.
            migrationBuilder.DropTable(
                name: "app_mess_m");

            // app_user must be gone before app_source can be dropped, because its prev_source key
            // points there.
            migrationBuilder.DropTable(
                name: "app_user");

            // Principal tables can be dropped only after both dependents are gone.
            migrationBuilder.DropTable(
                name: "app_mess_type");

            // app_source can go once neither prev_source key references it any longer.
            migrationBuilder.DropTable(
                name: "app_source");

            // app_token has no keys to or from other tables, so it could be dropped at any point
            // in this sequence.
            migrationBuilder.DropTable(
                name: "app_token");
        }
    }
}
