/*
 * Adds four tables to the Up step of the initial migration. Each table extends a base row
 * one-to-one and links it to an owning record: Fälle to a Mandant, the two Ansprechpartner tables
 * to an institution or a contact, and the notes to a person and, optionally, a firm. No schema
 * argument is passed, so these tables land in the default schema, while every table they reference
 * lives in QBASE or ZALLELIO. The referenced tables must already exist when these CreateTable
 * calls run.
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
            // Each table here shares its primary key with a row in QBASE.PersonenBase or
            // ZALLELIO.EntryBase, so a row can only be inserted after that base row exists, under the
            // same ID, and it has no identity of its own.
            migrationBuilder.CreateTable(
                name: "Fälle",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    MandantID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is both the key and the foreign key to PersonenBase, so each person has
                    // at most one Fälle row.
                    table.PrimaryKey("PK_Fälle", x => x.ID);
                    // MandantID is nullable, so a case may have no Mandant. Deleting a Mandant
                    // cascades and removes all of its Fälle rows.
                    table.ForeignKey(
                        name: "FK_Fälle_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the PersonenBase row removes its Fälle row, but deleting a Fälle
                    // row leaves the person in place.
                    table.ForeignKey(
                        name: "FK_Fälle_PersonenBase_ID",
                        column: x => x.ID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // InstitutionenID is not nullable, so every row must name an existing institution.
            migrationBuilder.CreateTable(
                name: "InstitutionenAnsprechpartner",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    InstitutionenID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_InstitutionenAnsprechpartner", x => x.ID);
                    // Deleting an institution removes these extension rows only. The matching
                    // PersonenBase rows stay, because a cascade runs from principal to dependent
                    // and never the other way.
                    table.ForeignKey(
                        name: "FK_InstitutionenAnsprechpartner_Institutionen_InstitutionenID",
                        column: x => x.InstitutionenID,
                        principalSchema: "QBASE",
                        principalTable: "Institutionen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // This is a shared-key link, so the row disappears together with its
                    // PersonenBase row.
                    table.ForeignKey(
                        name: "FK_InstitutionenAnsprechpartner_PersonenBase_ID",
                        column: x => x.ID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "KontakteAnsprechpartner",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    KontakteId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key column follows the same one-person-one-row pattern as the two tables
                    // above.
                    table.PrimaryKey("PK_KontakteAnsprechpartner", x => x.ID);
                    // The foreign key column is named KontakteId, not KontakteID, and mappings
                    // must use that exact spelling.
                    table.ForeignKey(
                        name: "FK_KontakteAnsprechpartner_Kontakte_KontakteId",
                        column: x => x.KontakteId,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a person, or the contact that person belongs to, removes the row
                    // through either cascade.
                    table.ForeignKey(
                        name: "FK_KontakteAnsprechpartner_PersonenBase_ID",
                        column: x => x.ID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // The ID is bigint because it must match the ID of ZALLELIO.EntryBase rows, and a note is
            // deleted along with its base entry.
            migrationBuilder.CreateTable(
                name: "KontakteGesprächsnotizen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    Datum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LetzteÄnderung = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Notiz = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BenutzerName = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    PersonID = table.Column<int>(type: "int", nullable: false),
                    FirmaID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // Notiz is required and has no length limit. BenutzerName is limited to 200
                    // characters. Datum and LetzteÄnderung may both be null.
                    table.PrimaryKey("PK_KontakteGesprächsnotizen", x => x.ID);
                    // The note's key is the EntryBase row's key, so a note cannot be inserted
                    // before its EntryBase row exists.
                    table.ForeignKey(
                        name: "FK_KontakteGesprächsnotizen_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // FirmaID is optional. Deleting a firm also deletes every note that points to
                    // it.
                    table.ForeignKey(
                        name: "FK_KontakteGesprächsnotizen_FirmenBase_FirmaID",
                        column: x => x.FirmaID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so MigrationBuilder uses ReferentialAction.NoAction.
                    // For example, deleting PersonenBase row 7 is rejected while any note still
                    // has PersonID 7, so those notes must be removed first.
                    table.ForeignKey(
                        name: "FK_KontakteGesprächsnotizen_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                });
        }
    }
}
