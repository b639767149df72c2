/*
 * Declares list columns for participant records as attributed properties of the partial class
 * TnListDaten. Each CustomData attribute gives a column's display name, title, category, sort
 * position, the JOIN fragments it needs and the SQL expression it selects. All of these are
 * written against a query that exposes the participation history under the alias tv. Plain
 * properties hold single selected values, while computed properties such as Status and the
 * supervisor name variants list their source properties in Combine and build their value from
 * them. Name combinations trim surrounding spaces, so missing parts leave no stray blanks, and the
 * Nachname-Vorname variant inserts a comma only when both parts are present.
 */
using Boc.DataFilter;

using Elect.Runtime;

using Microsoft.EntityFrameworkCore;

using Microsoft.Extensions.DependencyInjection;

using seltania.controlsWPF.Runtime;

using Raldero.Types;
using Raldero.Types.Enums;

using Priletra.life.Infrastructure;
using Priletra.life.Types.EF.Logic;
using Priletra.life.Types.Enums;

using System;
using System.Text.Json;
using Priletra.Service.Tenant.Authorization.Events;
using Priletra.life.Types.Services;
using Priletra.life.Types.EF;
using Priletra.life.Reporting;


namespace Priletra.life
{
    public partial class TnListDaten
        : ITnListDaten
    {
        /// <summary>
        /// Joins each participation history row to the staff person assigned through
        /// QBASE.TeilnehmerZustaendigkeiten, keeping only undeleted assignments whose
        /// responsibility has InternArt = 1 and only undeleted persons; the subquery exposes the
        /// person's columns as alias pb. As a LEFT OUTER JOIN, it keeps a participation without
        /// such an assignment in the result, with every pb column NULL, which the name properties
        /// turn into empty or trimmed text. The fragment ends in a space so that the next JOIN
        /// fragment or SQL text placed after it stays a separate token; the other fragments keep
        /// the same trailing space.
        /// </summary>
        private const string PrimaerBetreuerJoin =
            "LEFT OUTER JOIN (SELECT pbtz.TeilnahmeverlaufID,pbp.* FROM QBASE.TeilnehmerZustaendigkeiten as pbtz JOIN QBASE.ZustaendigkeitenBase as pbzb ON pbtz.ID = pbzb.ID JOIN QBASE.Zustaendigkeiten as pbza ON pbza.ID = pbzb.ZustaendigkeitID JOIN QBASE.PersonenBase as pbp ON pbp.ID = pbzb.MitarbeiterID WHERE pbzb.TechDatenGeloescht = 0 AND pbza.InternArt = 1 AND pbp.TechDatenGeloescht = 0) as pb ON pb.TeilnahmeverlaufID = tv.ID ";

        /// <summary>
        /// Adds the assigned person's address as alias pbad, restricted to undeleted addresses
        /// flagged IstKorrespondenzanschrift = 1 and matched on pbad.PersonID = pb.ID. Because it
        /// reads pb, every JOIN array that uses it lists PrimaerBetreuerJoin before it, and the
        /// Bundesland column chains one more join on pbad.BundeslandID after both. When there is no
        /// supervisor or no such address, the outer join leaves the pbad columns NULL, so the
        /// address, phone and fax properties come back null rather than dropping the participant.
        /// </summary>
        private const string PrimaerBetreuerAnschriftJoin =
            "LEFT OUTER JOIN (SELECT pbpa.PersonID,pbab.* FROM QBASE.PersonenAdressen as pbpa JOIN QBASE.AdressenBase as pbab ON pbpa.ID = pbab.ID WHERE pbab.TechdatenGeloescht = 0 AND pbab.IstKorrespondenzanschrift = 1) as pbad ON pbad.PersonID = pb.ID ";

        /// <summary>
        /// Selects the end date of phase 1 from EMAW.TeilnehmerEmawDaten, matched on
        /// RegistrierungID = tv.ID through a left outer join, so participants without an EMAW
        /// record stay in the list with a null date. SQLField names the column without an alias
        /// because the column name already equals the property name, just as the AS aliases in the
        /// other SQLField strings make column names equal their property names. The format {0:d}
        /// shows only the date part, in the current culture's short date pattern.
        /// </summary>
        [CustomData(
            Name = "Datum des Ende Phase I (AsA)",
            UseStichtag = true,
            Titel = "P.1 Ende Datum",
            Kategorie = "EMAW",
            StringFormat = "{0:d}",
            SortOrder = 990,
            JOIN = new string[] { "TV",
                        "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " },
            SQLField = "ted.AsaPhase1EndeDatum")]
        public DateTime? AsaPhase1EndeDatum
        {
            // Nullable so that a missing EMAW row, which the outer join turns into a NULL column,
            // can be held as null instead of a substitute date such as DateTime.MinValue.
            get; set;
        }

        /// <summary>
        /// Zeilennnummer
        /// </summary>
        [CustomData(Name = "laufende Nummer",
                    Titel = "Nr.",
                    ToolTip = "laufende Nummer",
                    Kategorie = "Stammdaten",
                    StandartOn = true,
                    StringFormat = "{0:0}",
                    ALIGNMENT = (int)System.Windows.HorizontalAlignment.Right,
                    SortOrder = 1000)]
        public TnListDaten Zeilennr { get; private set; }

        /// <summary>
        /// Teilnahmestatus
        /// </summary>
        [CustomData(Name = "Status",
                    Kategorie = "Maßnahmedaten",
                    Width = 80,
                    ALIGNMENT = (int)System.Windows.HorizontalAlignment.Center,
                    ColumnValueType = typeof(Teilnahmestatus),
                    UseStichtag = true,
                    SortOrder = 1010,
                    Combine = new string[] {
                        "StatusStufe",
                        "StatusAktuell",
                        "StatusSeit" },
                    JOIN =
                    [
                        "TV",
                        """
                        OUTER APPLY (
                            SELECT TOP(1) *
                            FROM (
                                SELECT *,
                                    ROW_NUMBER() OVER (
                                        ORDER BY
                                            -- 1. Zeitraum-Kategorisierung
                                            CASE
                                                WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                                                    CASE
                                                        WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                                        ELSE 1 -- abgelaufen
                                                    END
                                                ELSE 2 -- zukünftig
                                            END,
                                            -- 2. zuletzt begonnene bevorzugen
                                            tvst.RealerZeitraumVon DESC,
                                            tvst.RealerZeitraumBis ASC,
                                            tvst.GeplanterZeitraumVon DESC,
                                            tvst.GeplanterZeitraumBis ASC
                                    ) AS rn
                                FROM QBASE.TeilnahmeverlaufsStufen AS tvst
                                WHERE tvst.TeilnahmeverlaufID = tv.ID
                                  AND tvst.TechdatenGeloescht = 0
                            ) ranked
                            WHERE rn = 1
                        ) AS tst
                        """ + " "
                    ],
                    SQLField = "tst.Status as StatusStufe," +
                    "tv.Status as StatusAktuell," +
                    "tv.StatusSeit as StatusSeit")]
        public int? Status =>
            StatusSeit.HasValue
            ? StatusStufe.HasValue
                   ? StatusSeit.Value.Date <= Stichtag
                        ? StatusAktuell
                        : StatusStufe
                   : StatusAktuell
            : StatusAktuell
            ;

        public int? StatusStufe { get; set; }
        /// <summary>
        /// Status stored on the participation history row itself (tv.Status), not on the applied
        /// stage row. Status returns it whenever StatusSeit or StatusStufe is null, and also when
        /// that status took effect on or before the reference date.
        /// </summary>
        public int? StatusAktuell { get; set; }
        /// <summary>
        /// Date from which StatusAktuell applies; Status compares only its date part with Stichtag,
        /// so a time of day on StatusSeit does not affect the choice. Example: with StatusSeit
        /// three days after Stichtag and a stage status present, StatusStufe is returned; with
        /// StatusSeit on Stichtag itself, the &lt;= comparison returns StatusAktuell. If StatusSeit
        /// is null, StatusAktuell is returned even when a stage status exists.
        /// </summary>
        public DateTime? StatusSeit { get; set; }

        /// <summary>
        /// Anrede, Titel, Vorname und Nachname des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Anrede Titel Vorname Nachname",
            Titel = "Primärer Betreuer",
            ToolTip = "Anrede, Titel, Vorname und Nachname des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            UseStichtag = true,
            SortOrder = 1020,
            Combine = ["PbAnrede",
                       "PbTitel",
                       "PbVorname",
                       "PbNachname"
                       ],
            JOIN =["TV",
                    PrimaerBetreuerJoin],
            SQLField = "pb.NameAnrede AS PbAnrede,pb.NameTitel AS PbTitel,pb.NameVorname AS PbVorname,pb.NameNachname AS PbNachname")]
        public string PrimärerBetreuer => ((PbAnrede + " " + PbTitel).Trim() + " " + (PbVorname + " " + PbNachname).Trim()).Trim();

        /// <summary>
        /// Vorname und Nachname des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Nachname, Vorname",
            Titel = "Primärer Betreuer",
            ToolTip = "Vorname und Nachname des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            SQLField = "pb.NameNachname as PbNachname,pb.NameVorname as PbVorname",
            UseStichtag = true,
            SortOrder = 1030,
            Combine = ["PbNachname"
                       , "PbVorname"
                       ],
            JOIN = ["TV",
                    PrimaerBetreuerJoin])]
        public string PbNachnameVorname => !string.IsNullOrWhiteSpace(PbVorname) ? string.IsNullOrWhiteSpace(PbNachname) ? PbVorname : PbNachname + ", " + PbVorname : PbNachname;

        /// <summary>
        /// Vorname und Nachname des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Vorname Nachname",
            Titel = "Primärer Betreuer",
            ToolTip = "Vorname und Nachname des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            SQLField = "pb.NameNachname as PbNachname,pb.NameVorname as PbVorname",
            UseStichtag = true,
            SortOrder = 1040,
            Combine = ["PbNachname"
                       , "PbVorname"
                       ],
            JOIN = ["TV",
                    PrimaerBetreuerJoin])]
        public string PbVornameNachname => (PbVorname + " " + PbNachname).Trim();


        /// <summary>
        /// Anrede und Nachname des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Anrede Nachname",
            Titel = "Primärer Betreuer",
            ToolTip = "Anrede und Nachname des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            UseStichtag = true,
            SortOrder = 1050,
            Combine = ["PbAnrede",
                       "PbNachname"
                       ],
            JOIN = ["TV",
                    PrimaerBetreuerJoin],
            SQLField = "pb.NameAnrede as PbAnrede,pb.NameNachname as PbNachname")]
        public string PbAnredeNachname => (PbAnrede + " " + PbNachname).Trim();

        /// <summary>
        /// Anrede, Vorname und Nachname des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Anrede Vorname Nachname",
            Titel = "Primärer Betreuer",
            ToolTip = "Anrede Vorname und Nachname des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            UseStichtag = true,
            SortOrder = 1060,
            Combine = ["PbAnrede",
                       "PbNachname",
                       "PbVorname"
                       ],
            JOIN = ["TV",
                    PrimaerBetreuerJoin],
            SQLField = "pb.NameAnrede as PbAnrede,pb.NameNachname as PbNachname,pb.NameVorname as PbVorname")]
        public string PbAnredeVornameNachname => (PbAnrede + " " + (PbVorname + " " + PbNachname).Trim()).Trim();
        /// <summary>
        /// Anrede des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Anrede",
            Titel = "Anrede",
            ToolTip = "Anrede des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            UseStichtag = true,
            SortOrder = 1070,
            JOIN = ["TV",
                    PrimaerBetreuerJoin],
            SQLField = "pb.NameAnrede")]
        public string PbAnrede { get; set; }

        /// <summary>
        /// Titel des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Titel",
            Titel = "Titel",
            ToolTip = "Titel des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            UseStichtag = true,
            SortOrder = 1080,
            JOIN = ["TV",
                    PrimaerBetreuerJoin],
            SQLField = "pb.NameTitel")]
        public string PbTitel { get; set; }

        /// <summary>
        /// Vorname des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Vorname",
            Titel = "Vorname",
            ToolTip = "Vorname des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            UseStichtag = true,
            SortOrder = 1090,
            JOIN = ["TV",
                    PrimaerBetreuerJoin],
            SQLField = "pb.NameVorname")]
        public string PbVorname { get; set; }

        /// <summary>
        /// Nachname des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Nachname",
            Titel = "Name",
            ToolTip = "Nachname des primären Betreuers",
            Kategorie = "Primärer Betreuer",
            UseStichtag = true,
            SortOrder = 1100,
            JOIN = ["TV",
                    PrimaerBetreuerJoin],
            SQLField = "pb.NameNachname")]
        public string PbNachname { get; set; }

        /// <summary>
        /// Strasse und Hausnummer
        /// </summary>
        [CustomData(
            Name = "Straße mit Haus-Nr.",
            UseStichtag = true,
            SortOrder = 1110,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            Combine = [
                       nameof(PbStrasseOH),
                       nameof(PbHausnummer)],
            SQLField = "pbad.AnschriftStrasse As PbStrasseOH,pbad.AnschriftHausNr as PbHausnummer")]
        public string PbStrasse => (PbStrasseOH + " " + PbHausnummer).Trim();

        /// <summary>
        /// Strasse
        /// </summary>
        [CustomData(
            Name = "Straße ohne Haus-Nr.",
            UseStichtag = true,
            SortOrder = 1120,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.AnschriftStrasse")]
        public string PbStrasseOH { get; set; }

        /// <summary>
        /// Hausnummer
        /// </summary>
        [CustomData(
            Name = "Hausnummer",
            UseStichtag = true,
            SortOrder = 1130,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.AnschriftHausNr")]
        public string PbHausnummer { get; set; }

        /// <summary>
        /// Zustellzusatz des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Zustellzusatz",
            UseStichtag = true,
            SortOrder = 1140,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.AnschriftZustellzusatz")]
        public string PbZustellzusatz { get; set; }

        /// <summary>
        /// Postleitzahl des primären Betreuers 
        /// </summary>  
        [CustomData(
            Name = "Postleitzahl",
            Titel = "Plz",
            UseStichtag = true,
            SortOrder = 1150,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.AnschriftPlz")]
        public string PbPostleitzahl { get; set; }

        /// <summary>
        /// Ort des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Ort",
            UseStichtag = true,
            SortOrder = 1160,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.AnschriftOrt")]
        public string PbOrt { get; set; }

        /// <summary>
        /// Bundesland des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Bundesland",
            UseStichtag = true,
            SortOrder = 1170,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin,
                    "LEFT OUTER JOIN Common.Bundeslaender as pbbl on pbbl.ID = pbad.BundeslandID "
                    ],
            SQLField = "pbbl.Name")]
        public string PbBundesland { get; set; }

        /// <summary>
        /// Telefon 1 des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Telefon 1",
            UseStichtag = true,
            SortOrder = 1180,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.KommunikationTelefon1")]
        public string PbTelefon1 { get; set; }

        /// <summary>
        /// Telefon 2 des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Telefon 2",
            UseStichtag = true,
            SortOrder = 1190,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.KommunikationTelefon2")]
        public string PbTelefon2 { get; set; }

        /// <summary>
        /// Mobiltelefon der primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Mobiltelefon 1",
            UseStichtag = true,
            SortOrder = 1200,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.KommunikationMobil1")]
        public string PbMobiltelefon1 { get; set; }

        /// <summary>
        /// Mobiltelefon 2 des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Mobiltelefon 2",
            UseStichtag = true,
            SortOrder = 1210,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.KommunikationMobil2")]
        public string PbMobiltelefon2 { get; set; }

        /// <summary>
        /// Fax des primären Betreuers
        /// </summary>
        [CustomData(
            Name = "Fax",
            UseStichtag = true,
            SortOrder = 1220,
            Kategorie = "Primärer Betreuer",
            JOIN = [
                    "TV",
                    PrimaerBetreuerJoin,
                    PrimaerBetreuerAnschriftJoin
                    ],
            SQLField = "pbad.KommunikationTelefax")]
        public string PbFax { get; set; }
    }
}
