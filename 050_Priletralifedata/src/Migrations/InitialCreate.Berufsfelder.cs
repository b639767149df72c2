/*
 * Creates the Berufsfelder table as one step of the InitialCreate migration's Up method. It
 * defines an auto-numbered key, a required link to a tenant row, a 150-character code name, and
 * audit, lock and sync columns. A cascading foreign key ties each row to QBASE.Mandanten.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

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
            // ID starts at 1 and grows by 1. The user columns hold at most 4 characters. Only
            // editTimestamp and editUser are required among the audit pairs; the save, deletion
            // and sys pairs may stay null. synchMsgIn is unbounded. No schema is passed here,
            // unlike for the principal table.
            migrationBuilder.CreateTable ( name: "Berufsfelder", columns: table => new
                {
                    ID = table.Column<int> ( type: "int", nullable: false )
                        .Annotation ( "SqlServer:Identity", "1, 1" ),
                    MandantID = table.Column<int> ( type: "int", nullable: false ),
                    codename = table.Column<string> ( type: "nvarchar(150)", maxLength: 150, nullable: false ),
                    Deprecated = table.Column<bool> ( type: "bit", nullable: false ),
                    deletionTimestamp = table.Column<DateTime> ( type: "datetime2", nullable: true ),
                    deletionUser = table.Column<string> ( type: "nvarchar(4)", maxLength: 4, nullable: true ),
                    editTimestamp = table.Column<DateTime> ( type: "datetime2", nullable: false ),
                    editUser = table.Column<string> ( type: "nvarchar(4)", maxLength: 4, nullable: false ),
                    saveTimestamp = table.Column<DateTime> ( type: "datetime2", nullable: true ),
                    saveUser = table.Column<string> ( type: "nvarchar(4)", maxLength: 4, nullable: true ),
                    sysLock = table.Column<bool> ( type: "bit", nullable: false ),
                    sysTimestamp = table.Column<DateTime> ( type: "datetime2", nullable: true ),
                    sysUser = table.Column<string> ( type: "nvarchar(4)", maxLength: 4, nullable: true ),
                    synchID = table.Column<string> ( type: "nvarchar(50)", maxLength: 50, nullable: true ),
                    version = table.Column<int> ( type: "int", nullable: true ),
                    synchMsgIn = table.Column<string> ( type: "nvarchar(max)", nullable: true )
                }, constraints: table =>
                {
                    // ID alone is the primary key.
                    table.PrimaryKey ( "PK_Berufsfelder", x => x.ID );
                    // Every MandantID must match an existing ID in QBASE.Mandanten, so that table
                    // has to exist when this runs. Deleting a tenant row also deletes all of its
                    // Berufsfelder rows.
                    table.ForeignKey ( name: "FK_Berufsfelder_Mandanten_MandantID", column: x => x.MandantID, principalSchema: "QBASE", principalTable: "Mandanten", principalColumn: "ID", onDelete:ReferentialAction.Cascade );
                } );
        } // End Up

    } // End partial class

} // End namespace
