/*
 * Builds, in the database's default schema, one table of records that each tie a required lesson
 * row in ZALLELIO.Unterrichte to an optional row in QBASE.Teilnahmeverlauf. Each record carries
 * presence and lateness flags, small-number ratings, free-text remarks and created/changed audit
 * stamps. Both foreign keys cascade deletes, so removing either parent row removes the dependent
 * records with it. Up only adds this table and its two keys, so the principal tables must already
 * exist before it runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates only the attendance record table; the principal tables must already exist in
        /// QBASE and ZALLELIO before this runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed here, so the table goes into the connection's default
            // schema while its two principals sit in QBASE and ZALLELIO. The TINYINT columns map
            // to byte, so ratings and counts must lie between 0 and 255; a value such as 300
            // cannot be stored. The unicode:false varchar and char columns hold only non-Unicode
            // text.
            migrationBuilder.CreateTable(
                    name: "UnterrichteTnReg",
                    columns: table => new
                    {
                        ID = table.Column<string>(type: "VARCHAR(36)", unicode: false, maxLength: 36, nullable: false),
                        UnterrichtID = table.Column<string>(type: "varchar(36)", unicode: false, maxLength: 36, nullable: false),
                        TeilnahmeverlaufID = table.Column<string>(type: "varchar(36)", unicode: false, maxLength: 36, nullable: true),
                        Anwesend = table.Column<bool>(type: "bit", nullable: false),
                        Verspätet = table.Column<bool>(type: "bit", nullable: false),
                        Festgestellt = table.Column<DateTime>(type: "datetime", nullable: true),
                        NAbdLektions = table.Column<byte>(type: "TINYINT", nullable: true),
                        NAbmeld = table.Column<byte>(type: "TINYINT", nullable: true),
                        Abmeldungsart = table.Column<string>(type: "VARCHAR(5)", unicode: false, maxLength: 5, nullable: true),
                        Entschulat = table.Column<DateTime>(type: "datetime", nullable: true),
                        Ummeldungsart = table.Column<string>(type: "varchar(20)", unicode: false, maxLength: 20, nullable: true),
                        Notenbeurteilung = table.Column<byte>(type: "TINYINT", nullable: true),
                        Lernerfolgsbeurteilung = table.Column<byte>(type: "TINYINT", nullable: true),
                        Sozialverhalten = table.Column<byte>(type: "TINYINT", nullable: true),
                        Zeit = table.Column<int>(type: "int", nullable: true),
                        Bemerkungen = table.Column<string>(type: "varchar(100)", unicode: false, maxLength: 100, nullable: true),
                        Geaendert = table.Column<DateTime>(type: "datetime", nullable: true),
                        GeaendertVon = table.Column<string>(type: "CHAR(8)", unicode: false, maxLength: 8, nullable: true),
                        ErstelltVon = table.Column<string>(type: "CHAR(8)", unicode: false, maxLength: 8, nullable: true),
                        Erstellt = table.Column<DateTime>(type: "datetime", nullable: true)
                    },
                    constraints: table =>
                    {
                        // The key is the 36-character string ID, and its column definition has no
                        // default value, so the code that inserts a record must supply the ID
                        // itself.
                        table.PrimaryKey("PK_UnterrichteTnReg", x => x.ID);
                        // TeilnahmeverlaufID is nullable, so a record may exist with no link at
                        // all. When it is set, deleting the referenced Teilnahmeverlauf row also
                        // deletes this record. NoAction on update means the referenced ID cannot
                        // be changed while records still point to it.
                        table.ForeignKey(
                                name: "FK_UnterrichteTnReg_Teilnahmeverlauf_TeilnahmeverlaufID",
                                column: x => x.TeilnahmeverlaufID,
                                principalTable: "Teilnahmeverlauf",
                                principalColumn: "ID",
                                principalSchema: "QBASE",
                                onUpdate: ReferentialAction.NoAction,
                                onDelete: ReferentialAction.Cascade);
                        // UnterrichtID is required, so every record belongs to exactly one lesson
                        // in ZALLELIO. Deleting that lesson deletes all its attendance records.
                        table.ForeignKey(
                                name: "FK_UnterrichteTnReg_Unterrichte_UnterrichtID",
                                column: x => x.UnterrichtID,
                                principalTable: "Unterrichte",
                                principalColumn: "ID",
                                principalSchema: "ZALLELIO",
                                onUpdate: ReferentialAction.NoAction,
                                onDelete: ReferentialAction.Cascade);
                    });
        }
    }
}
