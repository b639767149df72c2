/*
 * Supplies the school and vocational-training columns of a participant list row, each declared as
 * a property whose CustomData attribute holds a display name, the category "Schule und Beruf", the
 * select text and the join fragments that fetch it relative to a participant alias ps taken from
 * the surrounding query. The school columns all read a single record lsd chosen by one OUTER
 * APPLY, plus that record's general, vocational and academic detail rows. The training columns
 * read the participant's current training row bab, its company abe and that company's main address
 * aba. Where one column draws on several selected aliases, plain auto-properties named like those
 * aliases hold the parts and a computed getter merges them.
 */
using System;

using Raldero.Types;

namespace Priletra.life;

public partial class TnListDaten : ITnListDaten, IDisposable
{
	/// <summary>
	/// Returns LastKlasse unless it is null or whitespace, then LastAkadGrad under the same test,
	/// and otherwise LastSchuleInstitut as it stands, so the result can still be null or blank.
	/// Example: LastKlasse " " and LastAkadGrad "Master" give "Master"; both blank give the
	/// institute name from lsi, the undeleted FirmenBase row behind lsd.InstitutID. Every value is
	/// null when the OUTER APPLY finds no record, because OUTER APPLY keeps the participant row and
	/// fills lsd with nulls.
	/// </summary>
	[CustomData(Name = "Letzte Schule Klasse", Kategorie = "Schule und Beruf", Combine = new[]{ "LastKlasse", "LastSchuleInstitut", "LastAkadGrad" }, SQLField = "las.Klasse as LastKlasse,lsi.Anzeigename as LastSchuleInstitut,lak.AbschlussAkadGrad as LastAkadGrad"
		, JOIN = new[] { "OUTER APPLY (SELECT TOP(1) base.* FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase WHERE base.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) AND base.[Status] IN (2,3,5,6,7) AND abase.IstAktuell = 1 AND abase.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) AND CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END < CASE WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis ELSE '31.12.9999' END AND CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 WHEN NOT base.Abschlussdatum IS NULL THEN 0 WHEN NOT base.ZeitraumBis IS NULL THEN 0 ELSE base.ID END < abase.ID ORDER BY base.Abschlussdatum DESC, base.ZeitraumVon DESC, base.ZeitraumBis DESC, base.ID DESC) as lsd ", "LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as las ON las.ID = lsd.ID ", "LEFT OUTER JOIN QBASE.FirmenBase as lsi ON lsi.ID = lsd.InstitutID AND lsi.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN ZALLELIO.SchuldatenAkademisch as lak ON lak.ID = lsd.ID " }, SortOrder = 3200)]
	public string LastSchuleKlasse
		=> !string.IsNullOrWhiteSpace(LastKlasse) ? LastKlasse : !string.IsNullOrWhiteSpace(LastAkadGrad) ? LastAkadGrad : LastSchuleInstitut;

	/// <summary>
	/// Its name matches the las.Klasse alias above; with no general-school row for the chosen
	/// record the left join leaves it null, and LastSchuleKlasse moves on to LastAkadGrad.
	/// </summary>
	public string LastKlasse
	{
		get;
		set;
	}

	/// <summary>
	/// Matches the lak.AbschlussAkadGrad alias, so it is filled only when the chosen record has an
	/// academic detail row, and LastSchuleKlasse consults it only after LastKlasse proves blank.
	/// </summary>
	public string LastAkadGrad
	{
		get;
		set;
	}

	/// <summary>
	/// The record choice pairs every candidate base with every current record abase of ps. A
	/// candidate passes when its end date (Abschlussdatum first, then ZeitraumVon, then
	/// ZeitraumBis) lies before the current record's start date (ZeitraumVon first, then
	/// Abschlussdatum, then ZeitraumBis); a missing date falls back to the earliest literal for
	/// base and the latest for abase. Example: with a current record starting on day 100, a
	/// candidate closed on day 90 passes and one closed on day 120 fails. The getter prefers the
	/// general class and tests only that one for whitespace.
	/// </summary>
	[CustomData(Name = "Letzte Schule Abschlussklasse", Kategorie = "Schule und Beruf", Combine = new[]{ "LastAbschlussKlasseAllgemein", "LastAbschlussKlasseBeruflich" }, SQLField = "las.Abschlussklasse as LastAbschlussKlasseAllgemein,lbs.Abschlussklasse as LastAbschlussKlasseBeruflich"
		, JOIN = new[] { "OUTER APPLY (SELECT TOP(1) base.* FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase WHERE base.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) AND base.[Status] IN (2,3,5,6,7) AND abase.IstAktuell = 1 AND abase.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) AND CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END < CASE WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis ELSE '31.12.9999' END AND CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 WHEN NOT base.Abschlussdatum IS NULL THEN 0 WHEN NOT base.ZeitraumBis IS NULL THEN 0 ELSE base.ID END < abase.ID ORDER BY base.Abschlussdatum DESC, base.ZeitraumVon DESC, base.ZeitraumBis DESC, base.ID DESC) as lsd ", "LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as las ON las.ID = lsd.ID ", "LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as lbs ON lbs.ID = lsd.ID " }, SortOrder = 3210)]
	public string LastAbschlussKlasse
		=> !string.IsNullOrWhiteSpace(LastAbschlussKlasseAllgemein) ? LastAbschlussKlasseAllgemein : LastAbschlussKlasseBeruflich;

	/// <summary>
	/// Matches las.Abschlussklasse; first choice of LastAbschlussKlasse and null when the chosen
	/// record has no general-school row.
	/// </summary>
	public string LastAbschlussKlasseAllgemein
	{
		get;
		set;
	}

	/// <summary>
	/// Matches lbs.Abschlussklasse; returned by LastAbschlussKlasse unchanged, even when blank,
	/// once the general value is blank.
	/// </summary>
	public string LastAbschlussKlasseBeruflich
	{
		get;
		set;
	}

	/// <summary>
	/// ORDER BY sorts Abschlussdatum, ZeitraumVon, ZeitraumBis and ID descending, and SQL Server
	/// places NULLs last in descending order, so any candidate with an Abschlussdatum outranks one
	/// without, and among those the latest closing wins. TOP(1) keeps one row even when several
	/// current records make the same candidate appear more than once. This column follows only
	/// lsd.SchulabschlussID to the undeleted Schulabschluesse row and reads its Bezeichnung; a
	/// deleted or absent row yields null.
	/// </summary>
	[CustomData(Name = "Letzte Schule Abschluss", Kategorie = "Schule und Beruf", SQLField = "lsas.Bezeichnung"
		, JOIN = new[] { "OUTER APPLY (SELECT TOP(1) base.* FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase WHERE base.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) AND base.[Status] IN (2,3,5,6,7) AND abase.IstAktuell = 1 AND abase.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) AND CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END < CASE WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis ELSE '31.12.9999' END AND CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 WHEN NOT base.Abschlussdatum IS NULL THEN 0 WHEN NOT base.ZeitraumBis IS NULL THEN 0 ELSE base.ID END < abase.ID ORDER BY base.Abschlussdatum DESC, base.ZeitraumVon DESC, base.ZeitraumBis DESC, base.ID DESC) as lsd ", "LEFT OUTER JOIN [QBASE].Schulabschluesse as lsas on lsas.ID = lsd.SchulabschlussID AND lsas.TechDatenGeloescht=0 " }, SortOrder = 3220)]
	public string LastSchuleAbschluss
	{
		get;
		set;
	}

	/// <summary>
	/// A candidate with no date at all compares as earliest against latest, so the second CASE
	/// decides: it yields base.ID, and the candidate passes only when that ID is below the current
	/// record's ID, which also keeps a dateless current record from choosing itself. A dated
	/// candidate yields 0 there, which passes against any positive current ID. This column reads
	/// lsd.Abschlussdatum directly and is null when the record has none; StringFormat "{0:d}" is
	/// the .NET short date pattern.
	/// </summary>
	[CustomData(Name = "Letzte Schule Abschlussdatum", Kategorie = "Schule und Beruf", SQLField = "lsd.Abschlussdatum"
		, JOIN = new[] { "OUTER APPLY (SELECT TOP(1) base.* FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase WHERE base.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) AND base.[Status] IN (2,3,5,6,7) AND abase.IstAktuell = 1 AND abase.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) AND CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END < CASE WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis ELSE '31.12.9999' END AND CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 WHEN NOT base.Abschlussdatum IS NULL THEN 0 WHEN NOT base.ZeitraumBis IS NULL THEN 0 ELSE base.ID END < abase.ID ORDER BY base.Abschlussdatum DESC, base.ZeitraumVon DESC, base.ZeitraumBis DESC, base.ID DESC) as lsd " }, StringFormat = "{0:d}", SortOrder = 3230)]
	public DateTime? LastAbschluss
	{
		get;
		set;
	}

	/// <summary>
	/// This OUTER APPLY text and the las, lbs and lak joins recur verbatim in every school
	/// attribute under the same aliases; keep all copies identical so the school columns keep
	/// describing one record. LastLehrer returns LastLehrerAllgemein unless it is null or
	/// whitespace, otherwise LastLehrerBeruflich unchanged.
	/// </summary>
	[CustomData(Name = "Letzte Schule Klassenlehrer", Kategorie = "Schule und Beruf", Combine = new[]{ "LastLehrerAllgemein", "LastLehrerBeruflich" }, SQLField = "las.Lehrer as LastLehrerAllgemein,lbs.Lehrer as LastLehrerBeruflich"
		, JOIN = new[] { "OUTER APPLY (SELECT TOP(1) base.* FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase WHERE base.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) AND base.[Status] IN (2,3,5,6,7) AND abase.IstAktuell = 1 AND abase.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) AND CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END < CASE WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis ELSE '31.12.9999' END AND CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 WHEN NOT base.Abschlussdatum IS NULL THEN 0 WHEN NOT base.ZeitraumBis IS NULL THEN 0 ELSE base.ID END < abase.ID ORDER BY base.Abschlussdatum DESC, base.ZeitraumVon DESC, base.ZeitraumBis DESC, base.ID DESC) as lsd ", "LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as las ON las.ID = lsd.ID ", "LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as lbs ON lbs.ID = lsd.ID " }, SortOrder = 3240)]
	public string LastLehrer
		=> !string.IsNullOrWhiteSpace(LastLehrerAllgemein) ? LastLehrerAllgemein : LastLehrerBeruflich;

	/// <summary>
	/// Matches las.Lehrer; null whenever the chosen record lacks a general-school row.
	/// </summary>
	public string LastLehrerAllgemein
	{
		get;
		set;
	}

	/// <summary>
	/// Matches lbs.Lehrer; the fallback of LastLehrer, returned without a blank test.
	/// </summary>
	public string LastLehrerBeruflich
	{
		get;
		set;
	}

	/// <summary>
	/// LastGruppe tries LastGruppeAllgemein, then LastGruppeBeruflich, skipping each when null or
	/// whitespace, and falls back to LastStudiengangAkademisch without a test. Example: a record
	/// with only an academic detail row leaves both group values null, so the study course from lak
	/// is returned.
	/// </summary>
	[CustomData(Name = "Letzte Schule Unterrichtsgruppe", Kategorie = "Schule und Beruf", Combine = new[]{ "LastGruppeAllgemein", "LastGruppeBeruflich", "LastStudiengangAkademisch" }, SQLField = "las.Gruppe as LastGruppeAllgemein,lbs.Gruppe as LastGruppeBeruflich,lak.Studiengang as LastStudiengangAkademisch"
		, JOIN = new[] { "OUTER APPLY (SELECT TOP(1) base.* FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase WHERE base.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) AND base.[Status] IN (2,3,5,6,7) AND abase.IstAktuell = 1 AND abase.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) AND CASE WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis ELSE '1.1.1753' END < CASE WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis ELSE '31.12.9999' END AND CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 WHEN NOT base.Abschlussdatum IS NULL THEN 0 WHEN NOT base.ZeitraumBis IS NULL THEN 0 ELSE base.ID END < abase.ID ORDER BY base.Abschlussdatum DESC, base.ZeitraumVon DESC, base.ZeitraumBis DESC, base.ID DESC) as lsd ", "LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as las ON las.ID = lsd.ID ", "LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as lbs ON lbs.ID = lsd.ID ", "LEFT OUTER JOIN ZALLELIO.SchuldatenAkademisch as lak ON lak.ID = lsd.ID " }, SortOrder = 3250)]
	public string LastGruppe
		=> !string.IsNullOrWhiteSpace(LastGruppeAllgemein) ? LastGruppeAllgemein : !string.IsNullOrWhiteSpace(LastGruppeBeruflich) ? LastGruppeBeruflich : LastStudiengangAkademisch;

	/// <summary>
	/// Matches las.Gruppe; first choice of LastGruppe.
	/// </summary>
	public string LastGruppeAllgemein
	{
		get;
		set;
	}

	/// <summary>
	/// Matches lbs.Gruppe; second choice of LastGruppe, used only when the general group is blank.
	/// </summary>
	public string LastGruppeBeruflich
	{
		get;
		set;
	}

	/// <summary>
	/// Matches lak.Studiengang; last resort of LastGruppe, returned even when blank.
	/// </summary>
	public string LastStudiengangAkademisch
	{
		get;
		set;
	}

	/// <summary>
	/// Joins the training row of ps that is undeleted and flagged IstAktuell; without such a row
	/// the value is null. The same bab join text under the same alias recurs in every training
	/// attribute below, so keep the copies identical.
	/// </summary>
	[CustomData(Name = "Akt. Berufsausbildung", Kategorie = "Schule und Beruf", SQLField = "bab.Ausbildungsberuf"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 " }, SortOrder = 3260)]
	public string Berufsausbildung
	{
		get;
		set;
	}

	/// <summary>
	/// DKZ column of the same bab row that Berufsausbildung reads.
	/// </summary>
	[CustomData(Name = "Akt. Berufsausbildung DKZ", Kategorie = "Schule und Beruf", SQLField = "bab.DKZ"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 " }, SortOrder = 3270)]
	public string BerufsausbildungDKZ
	{
		get;
		set;
	}

	/// <summary>
	/// Adds the undeleted FirmenBase row named by bab.AusbildungsbetriebID; a missing training row
	/// or a deleted company both yield null here.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb", Kategorie = "Schule und Beruf", SQLField = "abe.Anzeigename"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 " }, SortOrder = 3280)]
	public string BerufsausbildungBetrieb
	{
		get;
		set;
	}

	/// <summary>
	/// First name line of the same abe company row.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Name 1", Kategorie = "Schule und Beruf", SQLField = "abe.FirmennameName1"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 " }, SortOrder = 3290)]
	public string BerufsausbildungBetrieb1
	{
		get;
		set;
	}

	/// <summary>
	/// Second name line of the same abe company row; null under the same conditions as the first.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Name 2", Kategorie = "Schule und Beruf", SQLField = "abe.FirmennameName2"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 " }, SortOrder = 3300)]
	public string BerufsausbildungBetrieb2
	{
		get;
		set;
	}

	/// <summary>
	/// The address join selects FirmenAdressen rows joined to undeleted AdressenBase rows flagged
	/// IstHauptanschrift and matches them on FirmaID to abe. The getter joins street and house
	/// number with one space and trims: "Am Markt" and "5" give "Am Markt 5", a null number gives
	/// "Am Markt", and both null give an empty string rather than null, because C# concatenation
	/// treats null as empty.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Straße mit Haus-Nr.", Kategorie = "Schule und Beruf", Combine = new[]{ "BerufsausbildungBetriebStrasseOH", "BerufsausbildungBetriebHausnummer" }, SQLField = "aba.AnschriftStrasse as BerufsausbildungBetriebStrasseOH,aba.AnschriftHausNr as BerufsausbildungBetriebHausnummer"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3310)]
	public string BerufsausbildungBetriebStrasse => (BerufsausbildungBetriebStrasseOH + " " + BerufsausbildungBetriebHausnummer).Trim();

	/// <summary>
	/// Street alone; the same column the combined street attribute selects under the alias
	/// BerufsausbildungBetriebStrasseOH, which is this property's name, so the combined getter
	/// reads it.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Straße ohne Haus-Nr.", SQLField = "aba.AnschriftStrasse", Kategorie = "Schule und Beruf"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3320)]
	public string BerufsausbildungBetriebStrasseOH
	{
		get;
		set;
	}

	/// <summary>
	/// House number alone; also the second part that BerufsausbildungBetriebStrasse appends after
	/// the space.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Hausnummer", SQLField = "aba.AnschriftHausNr", Kategorie = "Schule und Beruf"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3330)]
	public string BerufsausbildungBetriebHausnummer
	{
		get;
		set;
	}

	/// <summary>
	/// Delivery addition of the same main address; it is not part of the combined street value.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Zustellzusatz", Kategorie = "Schule und Beruf", SQLField = "aba.AnschriftZustellzusatz"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3340)]
	public string BerufsausbildungBetriebZZ
	{
		get;
		set;
	}

	/// <summary>
	/// Postcode of the company's main address, null when any link in the bab, abe, aba chain is
	/// missing.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb PLZ", Kategorie = "Schule und Beruf", SQLField = "aba.AnschriftPlz"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3350)]
	public string BerufsausbildungBetriebPLZ
	{
		get;
		set;
	}

	/// <summary>
	/// Town of the same main address; shares the aba join text with the other address columns.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Ort", Kategorie = "Schule und Beruf", SQLField = "aba.AnschriftOrt"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3360)]
	public string BerufsausbildungBetriebOrt
	{
		get;
		set;
	}

	/// <summary>
	/// First phone number stored on the company's main address row, not on the company row itself.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Telefon 1", Kategorie = "Schule und Beruf", SQLField = "aba.KommunikationTelefon1"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3370)]
	public string BerufsausbildungBetriebTelefon1
	{
		get;
		set;
	}

	/// <summary>
	/// Second phone number of the same address row; SortOrder values in this file rise by 10 from
	/// 3200 to 3380, and this one ends the range.
	/// </summary>
	[CustomData(Name = "Ausbildungsbetrieb Telefon 2", Kategorie = "Schule und Beruf", SQLField = "aba.KommunikationTelefon2"
		, JOIN = new[] { "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ", "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID " }, SortOrder = 3380)]
	public string BerufsausbildungBetriebTelefon2
	{
		get;
		set;
	}

}
