/*
 * Applies the initial EF Core migration for QlDataContext by creating the Jobnetzwerk and
 * Leistungen tables in Up. Both tables share a set of status, date, duration and workload columns
 * and each has a nullable TeilnahmeverlaufID. That column becomes a cascading foreign key to
 * QBASE.Teilnahmeverlauf.ID. That principal table must already exist when these statements run, or
 * creating the foreign keys fails. The column comments are passed to the database as column
 * descriptions alongside the schema.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations;

[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <summary>
    /// Runs when the migration is applied and issues one CREATE TABLE per call in order. Neither
    /// new table references the other, so their relative order carries no dependency; only the
    /// external Teilnahmeverlauf table must precede them.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // ID has no default value or database generation, so every insert must supply the Guid
        // itself. The smalldatetime columns hold minute precision between 1900-01-01 and
        // 2079-06-06 and round seconds: 10:15:40 is stored as 10:16. Erstellt uses datetime, which
        // keeps sub-second values and a wider range. The varchar columns are non-Unicode, so text
        // outside the column's code page can be altered on save.
        migrationBuilder.CreateTable(
            name: "Jobnetzwerk",
            columns: table => new
            {
                ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false, comment: "Eindeutiger Identifikator für die Jobnetzwerk-Eintragung."),
                Modifiziert = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Zeitpunkt der letzten Änderung."),
                StatusW = table.Column<byte>(type: "tinyint", nullable: false, comment: "Wiedereingliederung: 1=anhängig, 2=erfolgt start, 3=abgebrochen, 4=Abschluß."),
                TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true, comment: "Fremdschlüssel auf Teilnahmeverlauf.ID."),
                Beginndatum = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Start der Maßnahme."),
                Abbruchdatum = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Abbruchdatum der Maßnahme."),
                AbbruchDARId = table.Column<Guid>(type: "uniqueidentifier", nullable: true, comment: "Abbruch-DAR-Grund-ID."),
                BeendigtDatum = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Abschlußdatum der Maßnahme, wenn arbeitnehmerbezogene Maßnahme."),
                Plandauer = table.Column<int>(type: "int", nullable: true, comment: "Plandauer der beruflichen Wiedereingliederung."),
                AnzahlStunden = table.Column<int>(type: "int", nullable: true, comment: "Anzahl Tage/Wochen/Monate/Stunden."),
                AnzahlStundenTypId = table.Column<int>(type: "int", nullable: true, comment: "Einheit der Maßnahmendauer: 1=Tag, 2=Woche, 3=Monat, 4=Stunde."),
                Pensumn = table.Column<string>(type: "varchar(50)", unicode: false, maxLength: 50, nullable: true, comment: "Arbeitspensum in 25%-Schritten."),
                Erstellt = table.Column<DateTime>(type: "datetime", nullable: true, comment: "Zeitpunkt der Erstellung.")
            },
            constraints: table =>
            {
                // Besides making ID unique, the key also makes ID non-null.
                table.PrimaryKey("PK_Jobnetzwerk", x => x.ID);
                // Because TeilnahmeverlaufID is nullable, a row may exist without a
                // Teilnahmeverlauf, and null values are not checked against the principal. With
                // Cascade, deleting one Teilnahmeverlauf row also deletes every Jobnetzwerk row
                // pointing at it.
                table.ForeignKey(
                    name: "FK_Jobnetzwerk_Teilnahmeverlauf_TeilnahmeverlaufID",
                    column: x => x.TeilnahmeverlaufID,
                    principalSchema: "QBASE",
                    principalTable: "Teilnahmeverlauf",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
            });

        // Unlike Jobnetzwerk, the key here is an int declared without identity, so callers must
        // assign unique IDs themselves. This table adds classification IDs, a confirmed start date
        // and week count, a Beendigungs-DAR reason and an AngebotId. None of those ID columns gets
        // a foreign key constraint here, so their values are not checked by the database.
        migrationBuilder.CreateTable(
            name: "Leistungen",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false, comment: "Eindeutige ID der Leistung."),
                StatusW = table.Column<byte>(type: "tinyint", nullable: false, comment: "Wiedereingliederung: 1=anhängig, 2=erfolgt start, 3=abgebrochen, 4=Abschluß."),
                TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true, comment: "Fremdschlüssel auf Teilnahmeverlauf.ID."),
                LeistungsartenID = table.Column<int>(type: "int", nullable: true, comment: "Leistungsart (0, 5, 6)."),
                LeistungserbringerId = table.Column<int>(type: "int", nullable: true, comment: "ID des Leistungserbringers, falls leistungsträgerbezogen."),
                LeistungsgruppeId = table.Column<int>(type: "int", nullable: true, comment: "Leistungsgruppe: Aktivierung, Qualifizierung, Arbeitstherapie, Andere."),
                LeistungstypId = table.Column<int>(type: "int", nullable: true, comment: "Leistungsart (s. LkLeistungstyp)."),
                LeistungsortId = table.Column<int>(type: "int", nullable: true, comment: "Leistungsort (s. LkLeistungsort)."),
                Bemerkung = table.Column<string>(type: "varchar(150)", unicode: false, maxLength: 150, nullable: true, comment: "Bemerkung."),
                BestaetigteStunden = table.Column<int>(type: "int", nullable: true, comment: "Dauer in Wochen bestätigt."),
                BeginndatumBest = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Bestätigtes Beginndatum."),
                Beginndatum = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Beginn des Angebots."),
                Abbruchdatum = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Abbruchdatum."),
                AbbruchDARId = table.Column<Guid>(type: "uniqueidentifier", nullable: true, comment: "Abbruch-DAR-Grund-ID."),
                BeendigtDatum = table.Column<DateTime>(type: "smalldatetime", nullable: true, comment: "Beendigungsdatum."),
                BeendigtDARId = table.Column<Guid>(type: "uniqueidentifier", nullable: true, comment: "Beendigungs-DAR-Grund-ID."),
                Plandauer = table.Column<int>(type: "int", nullable: true, comment: "Plandauer."),
                AnzahlStunden = table.Column<int>(type: "int", nullable: true, comment: "Anzahl Stunden."),
                AnzahlStundenTypId = table.Column<int>(type: "int", nullable: true, comment: "Art der Stundenanzahl (1, 2, 3, 4)."),
                Pensumn = table.Column<string>(type: "varchar(50)", unicode: false, maxLength: 50, nullable: true, comment: "Pensum."),
                AngebotId = table.Column<int>(type: "int", nullable: true, comment: "Fremdschlüssel in Übersicht: Verknüpfung auf Angebot.Id.")
            },
            constraints: table =>
            {
                // The primary key on the int ID rejects a duplicate supplied ID on insert.
                table.PrimaryKey("PK_Leistungen", x => x.ID);
                // This mirrors the Jobnetzwerk key, so deleting a single Teilnahmeverlauf row
                // removes its matching rows from both new tables in the same delete. Null
                // TeilnahmeverlaufID rows are left untouched.
                table.ForeignKey(
                    name: "FK_Leistungen_Teilnahmeverlauf_TeilnahmeverlaufID",
                    column: x => x.TeilnahmeverlaufID,
                    principalSchema: "QBASE",
                    principalTable: "Teilnahmeverlauf",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
