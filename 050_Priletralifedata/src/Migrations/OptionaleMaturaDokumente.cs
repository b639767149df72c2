/*
 * Creates the CloudDokumente table and fills it from existing TrainerDokumente rows. The SQL joins
 * each document to the Clients row whose TeilnehmerID equals the TrainerID and whose DocUrl is the
 * document ID in brackets, so document 42 matches DocUrl '[42]'. Rows whose Info is
 * 'BTZChecklist.BR' are skipped; a null Info counts as empty and the row is kept. Each copy takes
 * DokumentID from GridFsID, DokumentType as the extension with a leading dot ('pdf' becomes
 * '.pdf'), HinweisID from the client's ID, zero for SignLimit and NotAfter, and the original
 * timestamps.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Model.Teilnehmer;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class OptionaleMaturaDokumente : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // DokumentID holds at most 100 characters, so each copied GridFsID must fit that
            // length for the insert to succeed.
            migrationBuilder.CreateTable(
                name: "CloudDokumente",
                columns: table => new
                {
                    Id               = table.Column<int>(type: "int", nullable: false)
                                           .Annotation("SqlServer:Identity", "1, 1"),
                    CloudID          = table.Column<int>(type: "int",    nullable: false),
                    CloudTyp         = table.Column<int>(type: "int",    nullable: false),
                    DokumentID       = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    DokumentType     = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    SignLimit        = table.Column<int>(type: "int",    nullable: false),
                    NotAfter         = table.Column<int>(type: "int",    nullable: false),
                    HinweisID        = table.Column<long>(type: "bigint", nullable: true),
                    CreationDateTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ChangeDateTime   = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CloudDokumente", x => x.Id);
                    // Each copied HinweisID comes from Clients.ID and must exist as an
                    // EntryBase.ID, or the insert fails. A null HinweisID needs no matching row.
                    table.ForeignKey(
                        name: "FK_CloudDokumente_EntryBase_HinweisID",
                        column: x => x.HinweisID,
                        principalTable: "EntryBase",
                        principalColumn: "ID");
                });

            // Client existierende Dokumente auf die neue Struktur migrieren, nachdem die Tabelle
            // erstellt wurde. HinweisID wird aus dem Ordnerpfad des Dokuments abgeleitet.
            migrationBuilder.Sql(
                @"INSERT INTO CloudDokumente
                      (CloudID, CloudTyp, DokumentID, DokumentType, SignLimit, NotAfter,
                       HinweisID, CreationDateTime, ChangeDateTime)
                  SELECT
                      DATEPART(day,    td.ID * 1000000 + c.ID),
                      DATEPART(month,  td.ID * 1000000 + c.ID),
                      td.GridFsID,
                      '.' + td.Extension,
                      0, 0,
                      c.ID,
                      td.CreationDateTime, td.ChangeDateTime
                  FROM TrainerDokumente td
                  JOIN Clients c
                      ON  c.TeilnehmerID = td.TrainerID
                      AND c.DocUrl      = '[' + CAST(td.ID AS varchar(max)) + ']'
                  WHERE CAST(COALESCE(td.Info, '') AS varchar(max)) != 'BTZChecklist.BR'");
        }
    }
}
