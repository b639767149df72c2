/*
 * Maps a participant's most recent school record before their current one onto list columns,
 * together with that record's institution and the institution's main address. Each property's
 * CustomData attribute names the SQL column it reads and the join fragments it needs. The
 * fragments build on each other: the school record is exposed as lsd, the institution as lsi and
 * the address as lia. A property that lists the address join also lists the two joins before it,
 * because that join refers to lsi, which in turn refers to lsd.
 */
using Priletra.Tools;
using System;
using Raldero.Types;

namespace Priletra.life
{
	public partial class TnListDaten : ITnListDaten, IDisposable
	{
		#region Schule
        /// <summary>
        /// For each participant row ps, picks one school record from the general, vocational or
        /// academic tables whose status is one of the listed codes and that lies before some
        /// current, undeleted record of the same participant. A record's date is its completion
        /// date, else its period start, else its period end. The current record prefers its period
        /// start. Missing dates compare as earliest or latest possible. An undated record qualifies
        /// only if its ID is below the current record's ID. The latest date wins, ties broken by
        /// the single date columns, then ID. Without a current record, all lsd columns are null.
        /// </summary>
        private const string LastSchuldatenJoin =
            "OUTER APPLY (SELECT TOP(1) base.* FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase WHERE base.TechDatenGeloescht = 0 " +
            "AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) " +
            "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) " +
            "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) " +
            "AND base.[Status] IN (2,3,5,6,7) AND abase.IstAktuell = 1 AND abase.TechDatenGeloescht = 0 " +
            "AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) " +
            "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) " +
            "OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) " +
            "AND CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END " +
            "< CASE WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis ELSE '31.12.9999' END " +
            "AND CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 WHEN NOT base.Abschlussdatum IS NULL THEN 0 WHEN NOT base.ZeitraumBis IS NULL THEN 0 ELSE base.ID END < abase.ID " +
            "ORDER BY CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END DESC, " +
            "base.Abschlussdatum DESC, base.ZeitraumVon DESC, base.ZeitraumBis DESC, base.ID DESC) as lsd ";

        /// <summary>
        /// A left join keeps the school columns filled when the record has no institution or the
        /// institution is deleted; in that case the lsi columns are null.
        /// </summary>
        private const string LastSchuleInstitutJoin =
            "LEFT OUTER JOIN QBASE.FirmenBase as lsi ON lsi.ID = lsd.InstitutID AND lsi.TechDatenGeloescht = 0 ";

        /// <summary>
        /// Only undeleted addresses flagged as main address are joined by firm ID, so the lia
        /// columns are null when the institution has no such address.
        /// </summary>
        private const string LastSchuleInstitutAdresseJoin =
            "LEFT OUTER JOIN (SELECT liaf.FirmaID,lia.* FROM QBASE.FirmenAdressen as liaf JOIN QBASE.AdressenBase as lia ON lia.ID = liaf.ID " +
            "WHERE lia.TechDatenGeloescht = 0 AND lia.IstHauptanschrift = 1) as lia ON lia.FirmaID = lsi.ID ";

        /// <summary>
        /// Null when no earlier school record qualifies, as with every column read from lsd.
        /// </summary>
        [CustomData(Name = "Letzte Schule Bezeichnung", Kategorie = "Schule und Beruf", SortOrder = 3100,
            JOIN = [LastSchuldatenJoin,],
            SQLField = "lsd.Bezeichnung")]
        public string LastAbschlussSchule { get; set; }

        /// <summary>
        /// Needs the institution join on top of the school record join because the display name
        /// comes from lsi.
        /// </summary>
        [CustomData(Name = "Letzte Schule Anzeigename Institut", Kategorie = "Schule und Beruf", SortOrder = 3110,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin],
            SQLField = "lsi.Anzeigename")]

        public string LastSchuleInstitut { get; set; }

        [CustomData(Name = "Letzte Schule Name 1", Kategorie = "Schule und Beruf", SortOrder = 3120,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin],
            SQLField = "lsi.FirmennameName1")]
        public string LastSchuleInstitut1 { get; set; }

        [CustomData(Name = "Letzte Schule Name 2", Kategorie = "Schule und Beruf", SortOrder = 3130,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin],
            SQLField = "lsi.FirmennameName2")]
        public string LastSchuleInstitut2 { get; set; }

        /// <summary>
        /// Reads street and house number under aliases matching the two properties that Combine
        /// names. The getter then joins them with a space and trims, so a missing part leaves no
        /// stray space and two nulls give an empty string.
        /// </summary>
        [CustomData(Name = "Letzte Schule Straße mit Haus-Nr.", Kategorie = "Schule und Beruf", SortOrder = 3140,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin,
                    LastSchuleInstitutAdresseJoin],
            Combine = ["LastSchuleInstitutStrasseOH", "LastSchuleInstitutHausnummer"],
            SQLField = "lia.AnschriftStrasse as LastSchuleInstitutStrasseOH,lia.AnschriftHausNr as LastSchuleInstitutHausnummer")]
        public string LastSchuleInstitutStrasse => (LastSchuleInstitutStrasseOH + " " + LastSchuleInstitutHausnummer).Trim();

        [CustomData(Name = "Letzte Schule Straße ohne Haus-Nr.", Kategorie = "Schule und Beruf", SortOrder = 3150,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin,
                    LastSchuleInstitutAdresseJoin],
            SQLField = "lia.AnschriftStrasse")]
        public string LastSchuleInstitutStrasseOH { get; set; }

        [CustomData(Name = "Letzte Schule Hausnummer", Kategorie = "Schule und Beruf", SortOrder = 3160,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin,
                    LastSchuleInstitutAdresseJoin],
            SQLField = "lia.AnschriftHausNr")]
        public string LastSchuleInstitutHausnummer { get; set; }

        [CustomData(Name = "Letzte Schule Zustellzusatz", Kategorie = "Schule und Beruf", SortOrder = 3170,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin,
                    LastSchuleInstitutAdresseJoin],
            SQLField = "lia.AnschriftZustellzusatz")]
        public string LastSchuleInstitutZZ { get; set; }

        [CustomData(Name = "Letzte Schule PLZ", Kategorie = "Schule und Beruf", SortOrder = 3180,
            JOIN = [LastSchuldatenJoin,
                    LastSchuleInstitutJoin,
                    LastSchuleInstitutAdresseJoin],
            SQLField = "lia.AnschriftPlz")]
        public string LastSchuleInstitutPLZ { get; set; }

        /// <summary>
        /// Like the other address columns, this is null when the institution or its main address is
        /// missing.
        /// </summary>
        [CustomData(Name = "Letzte Schule Ort", Kategorie = "Schule und Beruf", SortOrder = 3190,
             JOIN = [LastSchuldatenJoin,
                     LastSchuleInstitutJoin,
                     LastSchuleInstitutAdresseJoin],
             SQLField = "lia.AnschriftOrt")]
        public string LastSchuleInstitutOrt { get; set; }

        #endregion
    }
}
