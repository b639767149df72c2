/*
 * Adds list columns to the partial class TnListDaten: each property's CustomData attribute gives
 * display name, category, sort position, an SQL column expression and the JOIN or OUTER APPLY text
 * its alias needs, repeated wherever that alias recurs. The Kk columns read the undeleted main
 * address of the firm named by PersonenInfos.KrankenkasseID, and the school columns read the
 * person's undeleted Schuldaten row. Four exam aliases each take, per tv row, the newest undeleted
 * Pruefungsergebnisse entry dated before @StichtagNext, three of them limited to type codes. Coded
 * values land in plain int? properties named by Combine and an SQL alias, and read-only properties
 * turn them into text or a repeat flag.
 */
using Raldero.Types;
using Raldero.Types.Enums;
using System;
using System.Linq;
namespace Priletra.life
{
    /// <summary>
    /// Je Datensatz sind hier zusätzlich zur Person Daten zu Kursteilnahmen und Prüfungsergebnissen enthalten
    /// </summary>
    public partial class TnListDaten: ITnListDaten, IDisposable
    {
        /// <summary>
        /// Kk EMail 2
        /// </summary>
        [CustomData(Name = "Kk: EMail 2", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationEMail2",
            JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ",
                "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* " +
                "FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID " +
                "WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID "
            }, SortOrder = 5800)]
        public string KKEMail2 { get; set; }

        /// <summary>
        /// Kk Fax
        /// </summary>
        [CustomData(Name = "Kk: Fax", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationTelefax",
            JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ",
                "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* " +
                "FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID " +
                "WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID "
            }, SortOrder = 5810)]
        public string KKFax { get; set; }

        /// <summary>
        /// Kk Homepage
        /// </summary>
        [CustomData(Name = "Kk: Homepage", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationHomepage",
            JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ",
                "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* " +
                "FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID " +
                "WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID "
            }, SortOrder = 5820)]
        public string KKPage { get; set; }


        /// <summary>
        /// ISCED Level
        /// </summary>
        [CustomData(Name = "ISCED-Level", Kategorie = "Schule und Beruf", SQLField = "sd.IscedLevel",
            JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
            SortOrder = 5830)]
        public string IscedLevel { get; set; }

        /// <summary>
        /// Schreibkundigkeit
        /// </summary>
        [CustomData(Name = "Schreibkundigkeit", Kategorie = "Schule und Beruf", ColumnValueType = typeof(Schreibkundigkeiten), SQLField = "sd.Schreibkundigkeit",
            JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
            SortOrder = 5840)]
        public int? Schreibkundigkeit { get; set; }

        /// <summary>
        /// Anzahl Schuljahre
        /// </summary>
        [CustomData(Name = "Anzahl Schuljahre", Kategorie = "Schule und Beruf", SQLField = "sd.AnzahlSchuljahre",
            JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
            SortOrder = 5850)]
        public double? AnzahlSchuljahre { get; set; }

        /// <summary>
        /// Niederschwellig
        /// </summary>
        [CustomData(Name = "Niederschwellig", Titel = "Nied.", Kategorie = "Schule und Beruf", SQLField = "sd.Niederschwellig",
            JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
            SortOrder = 5860)]
        public bool? Niederschwellig { get; set; }

        /// <summary>
        /// Sprachlevel
        /// </summary>
        [CustomData(Name = "Sprachlevel", Kategorie = "Schule und Beruf", SQLField = "sd.Sprachkundigkeit",
            JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
            SortOrder = 5870)]
        public string Sprachkundigkeit { get; set; }


        /// <summary>
        /// Sprachlevel Zusatz
        /// </summary>
        [CustomData(Name = "Sprachlevel-Zusatz", Kategorie = "Schule und Beruf", SQLField = "sd.SprachkundigkeitExt",
           JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
           SortOrder = 5880)]
        public string SprachkundigkeitExt { get; set; }

        /// <summary>
        /// Schulpflicht
        /// </summary>
        [CustomData(Name = "Schulpflicht", Kategorie = "Schule und Beruf", ColumnValueType = typeof(SchulpflichtEnum), SQLField = "sd.Schulpflicht",
           JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
           SortOrder = 5890)]
        public int? Schulpflicht { get; set; }

        /// <summary>
        /// BAMF Test Verzicht
        /// </summary>
        [CustomData(Name = "Test Verzicht", Titel = "Verz.", Kategorie = "Einstufungstest Kursanmeldung", SQLField = "sd.BamfTestVerzicht",
           JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
           SortOrder = 5900)]
        public bool? BamfTestVerzicht { get; set; }


        /// <summary>
        /// BAMF Testdatum
        /// </summary>
        [CustomData(Name = "Test Datum", Kategorie = "Einstufungstest Kursanmeldung", SQLField = "sd.BamfTestdatum", StringFormat = "{0:d}",
           JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
           SortOrder = 5910)]
        public DateTime? BamfTestdatum { get; set; }


        /// <summary>
        /// BAMF Test Extern
        /// </summary>
        [CustomData(Name = "Test extern", Titel = "T.Ext.", Kategorie = "Einstufungstest Kursanmeldung", SQLField = "sd.BamfTestExtern",
           JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
           SortOrder = 5920)]
        public bool? BamfTestExtern { get; set; }


        /// <summary>
        /// BAMF Test Träger
        /// </summary>
        [CustomData(Name = "Test externer Träger", Kategorie = "Einstufungstest Kursanmeldung", SQLField = "bte.Anzeigename",
           JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 ",
                                 "LEFT OUTER JOIN QBASE.FirmenBase as bte on bte.ID = sd.BamfTestExternID AND bte.TechDatenGeloescht = 0 "  },
           SortOrder = 5930)]
        public string BamfTestTraeger { get; set; }


        /// <summary>
        /// BAMF Anmeldedatum
        /// </summary>
        [CustomData(Name = "Anmeldedatum", Kategorie = "Einstufungstest Kursanmeldung", SQLField = "sd.BamfAnmeldedatum", StringFormat = "{0:d}",
           JOIN = new string[] { "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " },
           SortOrder = 5940)]
        public DateTime? BamfAnmeldedatum { get; set; }


        /// <summary>
        /// Schulabschluss Bezeichnung
        /// </summary>
        [CustomData(Name = "höchster erreichter akademischer Abschluss", Titel = "erreichter Abschluss", Kategorie = "Schule und Beruf", SQLField = "bas.Bezeichnung",
            JOIN = new string[] { "OUTER APPLY (SELECT TOP(1) * FROM QBASE.Schulabschluesse as bass "+
                "WHERE bass.TechDatenGeloescht = 0 AND (" +
                "EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein as sdsub " +
                "JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID " +
                "WHERE sdbase.SchulabschlussID = bass.ID " +
                "AND sdsub.SchuldatenTeilnehmerID = ps.ID " +
                "AND sdbase.TechDatenGeloescht = 0 " +
                "AND sdbase.Status = 2) " +
                "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich as sdsub " +
                "JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID " +
                "WHERE sdbase.SchulabschlussID = bass.ID " +
                "AND sdsub.SchuldatenTeilnehmerID = ps.ID " +
                "AND sdbase.TechDatenGeloescht = 0 " +
                "AND sdbase.Status = 2) " +
                "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch as sdsub " +
                "JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID " +
                "WHERE sdbase.SchulabschlussID = bass.ID " +
                "AND sdsub.SchuldatenTeilnehmerID = ps.ID " +
                "AND sdbase.TechDatenGeloescht = 0 " +
                "AND sdbase.Status = 2) OR EXISTS (" +
                "SELECT * FROM ZALLELIO.BerufsdatenAusbildungen as bdata " +
                "WHERE bdata.AkademischerAbschlussID = bass.ID " +
                "AND bdata.BerufsdatenTeilnehmerID = ps.ID " +
                "AND bdata.TechDatenGeloescht = 0 " +
                "AND bdata.Status = 2)" +
                ") ORDER BY bass.Reihenfolge DESC) as bas "
            },
           SortOrder = 5950)]
        public string SchAbschlussErreicht { get; set; }


        /// <summary>
        /// Schulabschluss Bezeichnung angestrebt
        /// </summary>
        [CustomData(Name = "höchster angestrebter akademischer Abschluss", Titel = "angestrebter Abschluss", Kategorie = "Schule und Beruf", SQLField = "abas.Bezeichnung",
            JOIN = new string[] { "OUTER APPLY (SELECT TOP(1) * FROM QBASE.Schulabschluesse as bass WHERE bass.TechDatenGeloescht = 0 AND (" +
                "EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID WHERE sdbase.SchulabschlussID = bass.ID " +
                "AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status <= 2) " +
                "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID " +
                "WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status <= 2) " +
                "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID " +
                "WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status <= 2) " +
                "OR EXISTS (SELECT * FROM ZALLELIO.BerufsdatenAusbildungen as bdata WHERE bdata.AkademischerAbschlussID = bass.ID " +
                "AND bdata.BerufsdatenTeilnehmerID = ps.ID AND bdata.TechDatenGeloescht = 0 AND bdata.Status <= 2)) ORDER BY bass.Reihenfolge DESC) as abas "
            },
           SortOrder = 5960)]
        public string SchAbschlussAngestrebter { get; set; }


        /// <summary>
        /// Letzte Prüfung Datum
        /// </summary>
        [CustomData(Name = "Letzte Prüfung Datum", UseStichtag = true, Titel = "LP-Datum", Kategorie = "Prüfungen", SQLField = "lzp.Datum", StringFormat = "{0:d}",
            JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS lzp " },
            SortOrder = 5970)]
        public DateTime? LPruefungsdatum { get; set; }
       

        /// <summary>
        /// Letzte Prüfung Wiederholung
        /// </summary>
        [CustomData(Name = "Letzte Prüfung Wiederholung", UseStichtag = true, Titel = "LP-Art", Kategorie = "Prüfungen", Combine = new string[] { "L_Pruefungsart" }, SQLField = "lzp.Pruefungsart as L_Pruefungsart",
           JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS lzp " },
           SortOrder = 5980)]
        public string LPruefungsart { get { if (L_Pruefungsart != null) return Enumerations.EnumFunctions.GetEnumDescription(L_Pruefungsart.Value, typeof(Prüfungsarten), true); else return ""; } }


        public int? L_Pruefungsart { get; set; }

        /// <summary>
        /// Letzte Prüfung Status
        /// </summary>
        [CustomData(Name = "Letzte Prüfung Status", UseStichtag = true, Titel = "LP-Status", Kategorie = "Prüfungen", Combine = new string[] { "L_PruefungsStatus" }, SQLField = "lzp.Status as L_PruefungsStatus",
         JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS lzp " },
         SortOrder = 5990)]
        public string LPruefungsStatus { get { if (L_PruefungsStatus != null) return Enumerations.EnumFunctions.GetEnumDescription(L_PruefungsStatus.Value, typeof(Prüfungsstatus), true); else return ""; } }


        public int? L_PruefungsStatus { get; set; }


        /// <summary>
        /// Letzte Prüfung Note
        /// </summary>
        [CustomData(Name = "Letzte Prüfung Note", UseStichtag = true, Titel = "LP-Note", Kategorie = "Prüfungen", SQLField = "lzp.Note",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS lzp " },
        SortOrder = 6000)]
        public double? LPruefungsnote { get; set; }


        /// <summary>
        /// Letzte Prüfung Bewertung
        /// </summary>
        [CustomData(Name = "Letzte Prüfung Bewertung", UseStichtag = true, Titel = "LP-Bewertung", Kategorie = "Prüfungen", SQLField = "lzp.NoteAlpha",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS lzp " },
        SortOrder = 6010)]
        public string LPruefungsnotealpha { get; set; }

        /// <summary>
        /// Letzte Prüfung Bemerkung
        /// </summary>
        [CustomData(Name = "Letzte Prüfung Bemerkungen", UseStichtag = true, Titel = "LP-Bemerkungen", Kategorie = "Prüfungen", SQLField = "lzp.Bemerkungen",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS lzp " },
        SortOrder = 6020)]
        public string LPruefungsbemerkungen { get; set; }


        /// <summary>
        /// Hauptschulabschluss Datum
        /// </summary>
        [CustomData(Name = "Hauptschulprüfung Datum", UseStichtag = true, Titel = "HSA-Datum", Kategorie = "Prüfungen", SQLField = "hpe.Datum", StringFormat = "{0:d}",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (1, 2) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS hpe " },
        SortOrder = 6030)]
        public DateTime? HPruefungsdatum { get; set; }


        /// <summary>
        /// Hauptschulabschluss Wiederholung
        /// </summary>
        [CustomData(Name = "Hauptschulprüfung Wiederholung", UseStichtag = true, Titel = "HSA-WDH", Kategorie = "Prüfungen", Combine = new string[] { "HPruefungsart" }, SQLField = "hpe.Pruefungsart as HPruefungsart",
          JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (1, 2) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS hpe " },
          SortOrder = 6040)]
        public bool HWiederholung { get { if (HPruefungsart != null) return HPruefungsart == (int)Prüfungsarten.HauptschulabschlussWDH; else return false; } }


        public int? HPruefungsart { get; set; }


        /// <summary>
        /// Hauptschulabschluss Status
        /// </summary>
        [CustomData(Name = "Hauptschulprüfung Status", UseStichtag = true, Titel = "HSA-Status", Kategorie = "Prüfungen", Combine = new string[] { "H_PruefungsStatus" }, SQLField = "hpe.Status as H_PruefungsStatus",
         JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (1, 2) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS hpe " },
         SortOrder = 6050)]
        public string HPruefungsStatus { get { if (H_PruefungsStatus != null) return Enumerations.EnumFunctions.GetEnumDescription(H_PruefungsStatus.Value, typeof(Prüfungsstatus), true); else return ""; } }


        public int? H_PruefungsStatus { get; set; }


        /// <summary>
        /// Hauptschulabschluss Note
        /// </summary>
        [CustomData(Name = "Hauptschulprüfung Note", UseStichtag = true, Titel = "HSA-Note", Kategorie = "Prüfungen", SQLField = "hpe.Note",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (1, 2) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS hpe " },
        SortOrder = 6060)]
        public double? HPruefungsnote { get; set; }


        /// <summary>
        /// Hauptschulabschluss Bewertung
        /// </summary>
        [CustomData(Name = "Hauptschulprüfung Bewertung", UseStichtag = true, Titel = "HSA-Bewertung", Kategorie = "Prüfungen", SQLField = "hpe.NoteAlpha",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (1, 2) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS hpe " },
        SortOrder = 6070)]
        public string HPruefungsnotealpha { get; set; }

        /// <summary>
        /// Hauptschulabschluss Bemerkung
        /// </summary>
        [CustomData(Name = "Hauptschulprüfung Bemerkungen", UseStichtag = true, Titel = "HSA-Bemerkungen", Kategorie = "Prüfungen", SQLField = "hpe.Bemerkungen",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (1, 2) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS hpe " },
        SortOrder = 6080)]
        public string HPruefungsbemerkungen { get; set; }


        /// <summary>
        /// Zwischenprüfung Datum
        /// </summary>
        [CustomData(Name = "Zwischenprüfung Datum", UseStichtag = true, Titel = "ZP-Datum", Kategorie = "Prüfungen", SQLField = "zpe.Datum", StringFormat = "{0:d}",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (3, 4, 8, 9) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS zpe " },
        SortOrder = 6090)]
        public DateTime? ZPruefungsdatum { get; set; }


        /// <summary>
        /// Zwischenprüfung Wiederholung
        /// </summary>
        [CustomData(Name = "Zwischenprüfung Wiederholung", UseStichtag = true, Titel = "ZP-WDH", Kategorie = "Prüfungen", Combine = new string[] { "ZPruefungsart" }, SQLField = "zpe.Pruefungsart as ZPruefungsart",
          JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (3, 4, 8, 9) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS zpe " },
          SortOrder = 6100)]
        public bool ZWiederholung { get { if (ZPruefungsart != null) return new int[] { (int)Prüfungsarten.ZwischenprüfungEbeneIIWDH, (int)Prüfungsarten.ZwischenprüfungIIIWDH }.Contains(ZPruefungsart.Value); else return false; } }


        public int? ZPruefungsart { get; set; }


        /// <summary>
        /// Zwischenprüfung Status
        /// </summary>
        [CustomData(Name = "Zwischenprüfung Status", UseStichtag = true, Titel = "ZP-Status", Kategorie = "Prüfungen", Combine = new string[] { "Z_PruefungsStatus" }, SQLField = "zpe.Status as Z_PruefungsStatus",
         JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (3, 4, 8, 9) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS zpe " },
         SortOrder = 6110)]
        public string ZPruefungsStatus { get { if (Z_PruefungsStatus != null) return Enumerations.EnumFunctions.GetEnumDescription(Z_PruefungsStatus.Value, typeof(Prüfungsstatus), true); else return ""; } }

        public int? Z_PruefungsStatus { get; set; }

        /// <summary>
        /// Zwischenprüfung Note
        /// </summary>
        [CustomData(Name = "Zwischenprüfung Note", UseStichtag = true, Titel = "ZP-Note", Kategorie = "Prüfungen", SQLField = "zpe.Note",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (3, 4, 8, 9) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS zpe " },
        SortOrder = 6120)]
        public double? ZPruefungsnote { get; set; }


        /// <summary>
        /// Zwischenprüfung Bewertung
        /// </summary>
        [CustomData(Name = "Zwischenprüfung Bewertung", UseStichtag = true, Titel = "ZP-Bewertung", Kategorie = "Prüfungen", SQLField = "zpe.NoteAlpha",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (3, 4, 8, 9) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS zpe " },
        SortOrder = 6130)]
        public string ZPruefungsnotealpha { get; set; }

        /// <summary>
        /// Zwischenprüfung Bemerkung
        /// </summary>
        [CustomData(Name = "Zwischenprüfung Bemerkungen", UseStichtag = true, Titel = "ZP-Bemerkungen", Kategorie = "Prüfungen", SQLField = "zpe.Bemerkungen",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (3, 4, 8, 9) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS zpe " },
        SortOrder = 6140)]
        public string ZPruefungsbemerkungen { get; set; }


        /// <summary>
        /// Abschlussprüfung Datum
        /// </summary>
        [CustomData(Name = "Abschlussprüfung Datum", UseStichtag = true, Titel = "AP-Datum", Kategorie = "Prüfungen", SQLField = "ape.Datum", StringFormat = "{0:d}",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (5, 6, 10, 11) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS ape " },
        SortOrder = 6150)]
        public DateTime? APruefungsdatum { get; set; }


        /// <summary>
        /// Abschlussprüfung Wiederholung
        /// </summary>
        [CustomData(Name = "Abschlussprüfung Wiederholung", UseStichtag = true, Titel = "AP-WDH", Kategorie = "Prüfungen", Combine = new string[] { "APruefungsart" }, SQLField = "ape.Pruefungsart as APruefungsart",
        JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (5, 6, 10, 11) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS ape " },
        SortOrder = 6160)]
        public bool AWiederholung { get { if (APruefungsart != null) return new int[] { (int)Prüfungsarten.AbschlussprüfungIIWDH, (int)Prüfungsarten.AbschlussprüfungIIIWDH }.Contains(APruefungsart.Value); else return false; } }


        public int? APruefungsart { get; set; }


        /// <summary>
        /// Abschlussprüfung Status
        /// </summary>
        [CustomData(Name = "Abschlussprüfung Status", UseStichtag = true, Titel = "AP-Status", Kategorie = "Prüfungen", Combine = new string[] { "A_PruefungsStatus" }, SQLField = "ape.Status as A_PruefungsStatus",
         JOIN = new string[] { "TV","OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID " +
            "WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (5, 6, 10, 11) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS ape " },
         SortOrder = 6170)]
        public string APruefungsStatus { get { if (A_PruefungsStatus != null) return Enumerations.EnumFunctions.GetEnumDescription(A_PruefungsStatus.Value, typeof(Prüfungsstatus), true); else return ""; } }


        public int? A_PruefungsStatus { get; set; }
    }
}
