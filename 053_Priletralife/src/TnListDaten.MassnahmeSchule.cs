/*
 * Declares report columns for a participant list as properties whose CustomData attribute carries
 * a display name, category, sort order, a SQL select fragment and the join clauses that fragment
 * needs. Plain settable properties take one selected value each. Read-only properties instead
 * build their value from helper properties whose names equal the aliases in SQLField and are
 * listed in Combine. One group reads measure and customer data through a left join from the tv
 * alias to TeilnehmerEmawDaten. The other reads the participant's current school record through
 * ps, sometimes extended to the institute and its main address; the enclosing query must bind tv
 * and ps.
 */
using Raldero.Types;
using System;

namespace Priletra.life
{
	public partial class TnListDaten : ITnListDaten, IDisposable
	{
		/// <summary>
		/// The four columns are selected under the names listed in Combine, which match the int?
		/// helpers below, and the getter only formats them; note ted.MassnahmeQuelle arrives as
		/// MassnahmeQuelleNr. With AANr 123, LfdNr 45, Quelle 2 and Jahr 24 the result is
		/// "123/45/2/24"; with Quelle 1 or null it is "123/45/24". The HasValue test is needed
		/// because the lifted comparison null != 1 is true, so a missing Quelle would otherwise
		/// take the four-part branch and give "123/45//24". Null parts print as empty text, so a
		/// participant without EMAW data gets "//".
		/// </summary>
		[CustomData(
			Name = "Maßnahmereferenznummer (Mrf)",
			UseStichtag = true,
			Titel = "Mrf",
			Kategorie = "EMAW",
			Combine = new string[] {
				"MassnahmeAANr",
				"MassnahmeLfdNr",
				"MassnahmeQuelleNr",
				"MassnahmeJahr"
			},
			SQLField = "ted.MassnahmeAANr as MassnahmeAANr," +
				"ted.MassnahmeLfdNr as MassnahmeLfdNr," +
				"ted.MassnahmeQuelle as MassnahmeQuelleNr," +
				"ted.MassnahmeJahr as MassnahmeJahr",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2850)]
		public string Massnahmenummer =>
			MassnahmeQuelleNr.HasValue && MassnahmeQuelleNr != 1 ?
			$"{MassnahmeAANr}/{MassnahmeLfdNr}/{MassnahmeQuelleNr}/{MassnahmeJahr}" :
			$"{MassnahmeAANr}/{MassnahmeLfdNr}/{MassnahmeJahr}";

		/// <summary>
		/// Helper filled from the aliased column of Massnahmenummer's SQLField; nullable because
		/// the left join yields null when the registration has no EMAW row.
		/// </summary>
		public int? MassnahmeAANr { get; set; }
		public int? MassnahmeLfdNr { get; set; }
		/// <summary>
		/// A value of 1 here suppresses the third segment of Massnahmenummer; null suppresses it as
		/// well.
		/// </summary>
		public int? MassnahmeQuelleNr { get; set; }
		public int? MassnahmeJahr { get; set; }

		/// <summary>
		/// Uses the same EMAW join as every column in this group, with the "TV" entry listed ahead
		/// of the join text that reads tv.ID; only the selected field differs, so the join text
		/// must stay identical to the others.
		/// </summary>
		[CustomData(
			Name = "Kundennr",
			UseStichtag = true,
			Titel = "BA-Kdnr.",
			Kategorie = "EMAW",
			SQLField = "ted.KundendatenKundennummer",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2860)]
		public string KundeNr { get; set; }

		/// <summary>
		/// Read as text straight from ted; null when the registration has no EMAW row.
		/// </summary>
		[CustomData(
			Name = "Maßnahme Vergabenummer",
			UseStichtag = true,
			Titel = "Vergabe-Nr.",
			Kategorie = "EMAW",
			SQLField = "ted.MassnahmeVergabeNr",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2870)]
		public string MassnahmeVergabeNr { get; set; }

		/// <summary>
		/// Nullable int, since the left join returns null for registrations without EMAW data.
		/// </summary>
		[CustomData(
			Name = "Maßnahme Losnummer",
			UseStichtag = true,
			Titel = "Los-Nr.",
			Kategorie = "EMAW",
			SQLField = "ted.MassnahmeLosNr",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2880)]
		public int? MassnahmeLosNr { get; set; }

		/// <summary>
		/// Separate field from MassnahmeLosNr; the two are not combined anywhere here.
		/// </summary>
		[CustomData(
			Name = "Maßnahme laufende Losnummer",
			UseStichtag = true,
			Titel = "lfd. Los-Nr.",
			Kategorie = "EMAW",
			SQLField = "ted.MassnahmeLosLfdNr",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2890)]
		public int? MassnahmeLosLfdNr { get; set; }

		[CustomData(
			Name = "Maßnahmebezeichnung",
			UseStichtag = true,
			Titel = "Maßnahme",
			Kategorie = "EMAW",
			SQLField = "ted.MassnahmeBezeichnung",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2900)]
		public string MassnahmeBezeichnung { get; set; }

		/// <summary>
		/// The CoSach columns are Guid? for the same left-join reason; each reads a distinct ted
		/// field for measure, carrier and customer.
		/// </summary>
		[CustomData(
			Name = "Maßnahme CoSach-ID",
			UseStichtag = true,
			Titel = "Maßnahme CoSachID",
			Kategorie = "EMAW",
			SQLField = "ted.MassnahmeCoSachID",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2910)]
		public Guid? MassnahmeCoSachID { get; set; }

		[CustomData(
			Name = "Träger CoSach-ID",
			UseStichtag = true,
			Titel = "Träger CoSachID",
			Kategorie = "EMAW",
			SQLField = "ted.TraegerCoSachID",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2920)]
		public Guid? TraegerCoSachID { get; set; }

		/// <summary>
		/// Last EMAW column by sort order; from here on the columns set no UseStichtag and no "TV"
		/// entry and join through ps instead.
		/// </summary>
		[CustomData(
			Name = "Kunde CoSach-ID",
			UseStichtag = true,
			Titel = "Kunde CoSachID",
			Kategorie = "EMAW",
			SQLField = "ted.KundendatenCoSachID",
			JOIN = new string[] {
				"TV",
				"LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID "
			},
			SortOrder = 2930)]
		public Guid? KundendatenCoSachID { get; set; }


		/// <summary>
		/// Picks SchuldatenBase rows that are not marked deleted and flagged current, and ties them
		/// to participant ps only through the three detail tables, which share their ID with the
		/// base row; a row qualifies if any one of them links it to ps. Every school column repeats
		/// this text verbatim to define alias sdb, so an edit here has to be copied into all of
		/// them.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule / Berufsschule",
			Kategorie = "Schule und Beruf",
			SQLField = "sdb.Bezeichnung",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) "
			},
			SortOrder = 2940)]
		public string Schule { get; set; }

		/// <summary>
		/// Second join level reaches the institute as a company row via sdb.InstitutID, skipping
		/// deleted companies. The same asi.Anzeigename is also selected under the alias
		/// SchuleInstitut by SchuleKlasse, where it serves as the last fallback.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Anzeigename Institut",
			Kategorie = "Schule und Beruf",
			SQLField = "asi.Anzeigename",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 "

			},
			SortOrder = 2950)]
		public string SchuleInstitut { get; set; }
		/// <summary>
		/// Same two joins as the display-name column; only the selected company name field differs.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Name 1",
			Kategorie = "Schule und Beruf",
			SQLField = "asi.FirmennameName1",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 "

			},
			SortOrder = 2960)]
		public string SchuleInstitut1 { get; set; }
		/// <summary>
		/// Second name line of the same institute row; null when there is no current school record
		/// or institute.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Name 2",
			Kategorie = "Schule und Beruf",
			SQLField = "asi.FirmennameName2",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 "

			},
			SortOrder = 2970)]
		public string SchuleInstitut2 { get; set; }

		/// <summary>
		/// Street and house number are selected under the names of the two plain properties below
		/// and joined with one space, then trimmed. A street without number gives "street " which
		/// Trim reduces to the street; with both null the text is a single space and the result is
		/// an empty string rather than null.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Straße mit Haus-Nr.",
			Kategorie = "Schule und Beruf",
			Combine = new string[] { "SchuleInstitutStrasseOH", "SchuleInstitutHausnummer" },
			SQLField = "aia.AnschriftStrasse as SchuleInstitutStrasseOH," +
			"aia.AnschriftHausNr as SchuleInstitutHausnummer",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ",
				"LEFT OUTER JOIN (SELECT aiaf.FirmaID,aia.* FROM QBASE.FirmenAdressen as aiaf " +
				"JOIN QBASE.AdressenBase as aia ON aia.ID = aiaf.ID WHERE aia.TechDatenGeloescht = 0 AND aia.IstHauptanschrift = 1) as aia ON aia.FirmaID = asi.ID "

			},
			SortOrder = 2980)]
		public string SchuleInstitutStrasse => $"{SchuleInstitutStrasseOH} {SchuleInstitutHausnummer}".Trim();

		/// <summary>
		/// Third join level: the subquery keeps only non-deleted addresses flagged as main address,
		/// linked to companies through FirmenAdressen, and joins on FirmaID. An institute without
		/// such an address leaves this and the other address columns null.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Straße ohne Haus-Nr.",
			SQLField = "aia.AnschriftStrasse",
			Kategorie = "Schule und Beruf",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ",
				"LEFT OUTER JOIN (SELECT aiaf.FirmaID,aia.* FROM QBASE.FirmenAdressen as aiaf " +
				"JOIN QBASE.AdressenBase as aia ON aia.ID = aiaf.ID WHERE aia.TechDatenGeloescht = 0 AND aia.IstHauptanschrift = 1) as aia ON aia.FirmaID = asi.ID "
			},
			SortOrder = 2990)]
		public string SchuleInstitutStrasseOH { get; set; }
		/// <summary>
		/// Also serves as helper for SchuleInstitutStrasse, whose SQLField selects the same field
		/// under this property's name.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Hausnummer",
			SQLField = "aia.AnschriftHausNr",
			Kategorie = "Schule und Beruf",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ",
				"LEFT OUTER JOIN (SELECT aiaf.FirmaID,aia.* FROM QBASE.FirmenAdressen as aiaf " +
				"JOIN QBASE.AdressenBase as aia ON aia.ID = aiaf.ID WHERE aia.TechDatenGeloescht = 0 AND aia.IstHauptanschrift = 1) as aia ON aia.FirmaID = asi.ID "
			},
			SortOrder = 3000)]
		public string SchuleInstitutHausnummer { get; set; }
		/// <summary>
		/// Delivery addition from the same main-address row; it is not part of the combined street
		/// column.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Zustellzusatz",
			SQLField = "aia.AnschriftZustellzusatz",
			Kategorie = "Schule und Beruf",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ",
				"LEFT OUTER JOIN (SELECT aiaf.FirmaID,aia.* FROM QBASE.FirmenAdressen as aiaf " +
				"JOIN QBASE.AdressenBase as aia ON aia.ID = aiaf.ID WHERE aia.TechDatenGeloescht = 0 AND aia.IstHauptanschrift = 1) as aia ON aia.FirmaID = asi.ID "
			},
			SortOrder = 3010)]
		public string SchuleInstitutZZ { get; set; }
		/// <summary>
		/// Postal code is kept as a string, so leading zeros in the stored value are not lost by
		/// the property type.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule PLZ",
			SQLField = "aia.AnschriftPlz",
			Kategorie = "Schule und Beruf",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ",
				"LEFT OUTER JOIN (SELECT aiaf.FirmaID,aia.* FROM QBASE.FirmenAdressen as aiaf " +
				"JOIN QBASE.AdressenBase as aia ON aia.ID = aiaf.ID WHERE aia.TechDatenGeloescht = 0 AND aia.IstHauptanschrift = 1) as aia ON aia.FirmaID = asi.ID "
			},
			SortOrder = 3020)]
		public string SchuleInstitutPLZ { get; set; }
		/// <summary>
		/// Town of the institute's main address, null whenever any of the three joins finds
		/// nothing.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Ort",
			SQLField = "aia.AnschriftOrt",
			Kategorie = "Schule und Beruf",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ",
				"LEFT OUTER JOIN (SELECT aiaf.FirmaID,aia.* FROM QBASE.FirmenAdressen as aiaf " +
				"JOIN QBASE.AdressenBase as aia ON aia.ID = aiaf.ID WHERE aia.TechDatenGeloescht = 0 AND aia.IstHauptanschrift = 1) as aia ON aia.FirmaID = asi.ID "
			},
			SortOrder = 3030)]
		public string SchuleInstitutOrt { get; set; }

		/// <summary>
		/// Picks the first usable value: the class from the general-school table, then the academic
		/// degree, then the institute display name. Null, empty and whitespace-only values are
		/// skipped, so a class of "  " with degree "B.A." yields "B.A.". The last fallback is
		/// returned unchecked and can be null. The alias SchuleInstitut fills the existing
		/// SchuleInstitut property.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Klasse",
			Kategorie = "Schule und Beruf",
			Combine = new string[] { "Klasse", "SchuleInstitut", "SchuleAkadGrad" },
			SQLField = "als.Klasse as Klasse, " +
                       "asi.Anzeigename as SchuleInstitut," +
                       "aak.AbschlussAkadGrad as SchuleAkadGrad",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as als ON als.ID = sdb.ID ",
				"LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenAkademisch as aak ON aak.ID = sdb.ID "
			},
			SortOrder = 3040)]
		public string SchuleKlasse => !string.IsNullOrWhiteSpace(Klasse) ? Klasse : (!string.IsNullOrWhiteSpace(SchuleAkadGrad) ? SchuleAkadGrad : SchuleInstitut);

		/// <summary>
		/// Helper for SchuleKlasse, filled from als.Klasse; null unless the current record is a
		/// general-school one.
		/// </summary>
		public string Klasse { get; set; }
		/// <summary>
		/// Helper for SchuleKlasse, filled from aak.AbschlussAkadGrad.
		/// </summary>
		public string SchuleAkadGrad { get; set; }

		/// <summary>
		/// Joins both detail tables directly by the base row ID. The getter prefers the
		/// general-school value and falls back to the vocational one when the former is null, empty
		/// or whitespace; that fallback is returned as is, so the result can be null.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Abschlussklasse",
			Kategorie = "Schule und Beruf",
			Combine = new string[] { "AbschlussKlasseAllgemein", "AbschlussKlasseBeruflich" },
			SQLField = "als.Abschlussklasse as AbschlussKlasseAllgemein," +
			"brs.Abschlussklasse as AbschlussKlasseBeruflich",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as als ON als.ID = sdb.ID ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as brs ON brs.ID = sdb.ID "
			},
			SortOrder = 3050)]
		public string SchuleAbschlussKlasse => !string.IsNullOrWhiteSpace(AbschlussKlasseAllgemein) ? AbschlussKlasseAllgemein : AbschlussKlasseBeruflich;

		/// <summary>
		/// Helpers named after the aliases in SchuleAbschlussKlasse's SQLField, one per detail
		/// table.
		/// </summary>
		public string AbschlussKlasseAllgemein { get; set; }
		public string AbschlussKlasseBeruflich { get; set; }


		/// <summary>
		/// Resolves the name of the leaving certificate through sdb.SchulabschlussID, ignoring
		/// deleted certificate entries.
		/// </summary>
		[CustomData(
	Name = "Akt. Schule Abschluss",
	Kategorie = "Schule und Beruf",
	SQLField = "asas.Bezeichnung",
	JOIN = new string[] {
		"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
		"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
		"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
		"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
		"LEFT OUTER JOIN [QBASE].Schulabschluesse as asas on asas.ID = sdb.SchulabschlussID AND asas.TechDatenGeloescht=0 "
	},
	SortOrder = 3060)]
		public string SchuleAbschluss { get; set; }

		/// <summary>
		/// The format string applies the short date pattern of the current culture when the value
		/// is shown; a null date gives no text.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Abschlussdatum",
			Kategorie = "Schule und Beruf",
			SQLField = "sdb.Abschlussdatum",
			StringFormat = "{0:d}",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) "
			},
			SortOrder = 3070)]
		public DateTime? SchuleAbschlussDatum { get; set; }
		/// <summary>
		/// Same fallback rule as the final-class column: the general-school teacher first, the
		/// vocational one when the former is blank.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Klassenlehrer",
			Kategorie = "Schule und Beruf",
			Combine = new string[] { "LehrerAllgemein", "LehrerBeruflich" },
			SQLField = "als.Lehrer as LehrerAllgemein," +
			"brs.Lehrer as LehrerBeruflich",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as als ON als.ID = sdb.ID ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as brs ON brs.ID = sdb.ID "
			},
			SortOrder = 3080)]
		public string Lehrer => !string.IsNullOrWhiteSpace(LehrerAllgemein) ? LehrerAllgemein : LehrerBeruflich;
		/// <summary>
		/// Helpers filled from the LehrerAllgemein and LehrerBeruflich aliases.
		/// </summary>
		public string LehrerAllgemein { get; set; }
		public string LehrerBeruflich { get; set; }

		/// <summary>
		/// Three-step fallback across the detail tables: general group, then vocational group, then
		/// the academic course of study. With a blank general group, a vocational group "B2" and a
		/// course "Informatik" the result is "B2". Only the first two are tested for whitespace.
		/// </summary>
		[CustomData(
			Name = "Akt. Schule Unterrichtsgruppe",
			Kategorie = "Schule und Beruf",
			Combine = new string[] { "GruppeAllgemein", "GruppeBeruflich", "StudiengangAkademisch" },
			SQLField = "als.Gruppe as GruppeAllgemein," +
			"brs.Gruppe as GruppeBeruflich," +
			"aak.Studiengang as StudiengangAkademisch",
			JOIN = new string[] {
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON sdb.TechDatenGeloescht = 0 AND sdb.IstAktuell = 1 " +
				"AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) " +
				"OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as als ON als.ID = sdb.ID ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as brs ON brs.ID = sdb.ID ",
				"LEFT OUTER JOIN ZALLELIO.SchuldatenAkademisch as aak ON aak.ID = sdb.ID "
			},
			SortOrder = 3090)]
		public string Gruppe => !string.IsNullOrWhiteSpace(GruppeAllgemein) ? GruppeAllgemein :
			(!string.IsNullOrWhiteSpace(GruppeBeruflich) ? GruppeBeruflich : StudiengangAkademisch);
		/// <summary>
		/// Helpers for Gruppe; each is null when the current record belongs to a different detail
		/// table.
		/// </summary>
		public string GruppeAllgemein { get; set; }
		public string GruppeBeruflich { get; set; }
		public string StudiengangAkademisch { get; set; }
	}
}
