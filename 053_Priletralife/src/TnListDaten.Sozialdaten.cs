/*
 * Declares report columns for participant lists: each property carries a CustomData attribute
 * whose SQLField is a column expression and whose JOIN entries are SQL fragments joined onto the
 * person alias ps. Every JOIN list whose fragments use the alias tv also begins with the entry
 * "TV". The columns read purpose-account bank details, flags and dates from TeilnehmerInfos,
 * PersonenInfos and Schuldaten, profile data, and the end-of-measure and later development
 * results. Where a value is translated, the SQL aliases raw columns onto plain settable properties
 * named in Combine, and a get-only property derives display text from them. Several result columns
 * prefer the latest development row valid on @Stichtag and fall back to the base result when none
 * exists.
 */
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Infrastructure.Extensions;
using System.Linq;
using System;

namespace Priletra.life
{
    /// <summary>
    /// 
    /// Dieser Datenbehälter wird zusätzlich mit Werten von statischen Teilnehmerdaten befüllt
    /// 
    /// </summary>
    public partial class TnListDaten : ITnListDaten, IDisposable
	{
		#region BankVerbindung

		/// <summary>
		/// ANWENDUNGSFALL
		///  Ortsbezeichnung einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: Bezeichnung", Titel = "Kontobezeichnung", ToolTip = "Kontoname für das Zweckkonto", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.Bezeichnung", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto und 3 (= 8) für alle Kosten
																																																																			 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2160)]
		public string AKontoBezeichnung { get; set; }

		/// <summary>
		/// ANWENDUNGSFALL
		///  Kontoführendes Institut einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: Institut", Titel = "Institut", ToolTip = "Kontoführendes Institut des Zweckkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.Institut", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto
																																																																			 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2170)]
		public string AKontoInstitut { get; set; }

		/// <summary>
		/// ANWENDUNGSFALL
		///  Kontoinhaber einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: Inhaber", Titel = "Inhaber", ToolTip = "Inhaber des Zweckkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.Kontoinhaber", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto
																																																																			 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2180)]
		public string AKontoInhaber { get; set; }

		/// <summary>
		/// ANWENDUNGSFALL
		///  Kontonummer einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: Kontonummer", Titel = "Kontonummer", ToolTip = "Kontonummer des Zweckkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.Kontonummer", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto
																																																																			 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2190)]
		public string AKontoKontonr { get; set; }

		/// <summary>
		/// ANWENDUNGSFALL
		///  Bankleitzahl einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: Bankleitzahl", Titel = "Bankleitzahl", ToolTip = "Nationale Bankleitzahl des Zweckkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.Bankleitzahl", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto
																																																																		 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2200)]
		public string AKontoBlz { get; set; }

		/// <summary>
		/// ANWENDUNGSFALL
		///  IBAN einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: IBAN", Titel = "IBAN", ToolTip = "Internationale Kontonummer des Zweckkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.IBAN", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" //Das Bit 0 (= 1) für das Zweckkonto
																																																																		   + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2210)]
		public string AKontoIBAN { get; set; }

		/// <summary>
		/// Derived from AKontoIBAN, which Combine loads from the abv row, so it stays null when no
		/// account row matched. The OUTER APPLY picks one account per person: rows with bit 1 or bit 8
		/// set in NutzungsartID, highest NutzungsartID first (9 before 8 before 1), then the newest ID.
		/// </summary>
		[CustomData(Name = "Zweckkonto: IBAN (formatiert)", Titel = "IBAN", ToolTip = "Internationale, formatierte Kontonummer des Zweckkontos", Kategorie = "Stammdaten - Bankverbindungen", Combine = new[] {
			"AKontoIBAN" }, SQLField = "abv.IBAN as AKontoIBAN", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" //Das Bit 0 (= 1) für das Zweckkonto
																																																																		   + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2220)]
		public string AKontoIBAN4 => AKontoIBAN?.ToFormattedIBAN();

		/// <summary>
		/// ANWENDUNGSFALL
		///  BIC einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: BIC", Titel = "BIC", ToolTip = "Internationale Bankleizahl des Zweckkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.SWIFT", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto
																																																																		 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2230)]
		public string AKontoBIC { get; set; }

		/// <summary>
		/// ANWENDUNGSFALL
		///  SEPA-Mandat einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: SEPA-Mandat", Titel = "SEPA", ToolTip = "SEPA-Lastschriftmandat für das Zweckkonto liegt vor", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.KontoSepaLastschriftmandat", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto
																																																																		 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2240)]
		public bool? AKontoSEPAMandat { get; set; }

		/// <summary>
		/// ANWENDUNGSFALL
		///  SEPA-Mandat Datum einer Bankverbindung aus dem Zweckkonto wird benötigt
		/// </summary>
		[CustomData(Name = "Zweckkonto: Datum SEPA-Mandat", Titel = "Datum", ToolTip = "Tag der Ausstellung des SEPA-Lastschriftmandats für das Zweckkonto", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "abv.KontoSepaLastschriftmandatDatum", JOIN = new[] {
			"OUTER APPLY (SELECT TOP(1) * " + "FROM QCASH.Bankverbindungen as bank " + "WHERE bank.PersonID = ps.ID " + "AND bank.TechdatenGeloescht = 0 " + "AND bank.NutzungsartID & 9 > 0" // Das Bit 0 (= 1) für das Zweckkonto
																																																																		 + "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv " }, SortOrder = 2250)]
		public DateTime? AKontoSEPADatum { get; set; }

		#endregion

		/// <summary>
		/// Read from TeilnehmerInfos through the alias tni, which the JOIN fragment defines on
		/// tni.TeilnehmerID = ps.ID. Because it is a LEFT OUTER JOIN, a person without an info row
		/// still appears, and this flag is null rather than false. The bool? type keeps "not
		/// recorded" apart from "no".
		/// </summary>
		[CustomData(Name = "Migrationshintergrund (MFall)", Titel = "MFall", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.Migrationshintergrund", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2260)]
		public bool? Migrationhg { get; set; }

		/// <summary>
		/// Uses the same tni join text as the other TeilnehmerInfos flags. SQLField depends on the
		/// alias tni, so renaming the alias in one fragment also means changing the field
		/// expression next to it.
		/// </summary>
		[CustomData(Name = "Aussiedler", Titel = "Aussiedler", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.Aussiedler", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2270)]
		public bool? Aussiedler { get; set; }

		/// <summary>
		/// Another tni flag. It is null when the participant has no TeilnehmerInfos row or the
		/// column itself is empty.
		/// </summary>
		[CustomData(Name = "Spätaussiedler", Titel = "Spätaussiedler", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.Spätaussiedler", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2280)]
		public bool? Spätaussiedler { get; set; }

		/// <summary>
		/// Flag from tni.UnbegleiteterFlüchtling. It follows the same null rule as the other
		/// TeilnehmerInfos flags: null when there is no info row, otherwise the stored bit.
		/// </summary>
		[CustomData(Name = "Unbegleiteter, minderjähriger Flüchtling (UMF)", Titel = "UMF", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.UnbegleiteterFlüchtling", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2290)]
		public bool? UnbegleiteterFlüchtling { get; set; }

		/// <summary>
		/// Rehabilitation flag from TeilnehmerInfos. The join keys on TeilnehmerID rather than
		/// PersonID, unlike the PersonenInfos columns further down.
		/// </summary>
		[CustomData(Name = "Reha-Fall (RFall)", Titel = "RFall", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.RehaFall", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2300)]
		public bool? RehaFall { get; set; }

		/// <summary>
		/// Flag for the household community, read from tni.Bedarfsgemeinschaft. It is null when no
		/// TeilnehmerInfos row exists for ps.ID.
		/// </summary>
		[CustomData(Name = "Bedarfsgemeinschaft (BG)", Titel = "BG", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.Bedarfsgemeinschaft", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2310)]
		public bool? Bedarfsgemeinschaft { get; set; }

		/// <summary>
		/// Flag only. The matching end date comes separately from ALGIbis in the next property, so
		/// the two can disagree, for example a set date while this flag is false.
		/// </summary>
		[CustomData(Name = "ALG I", Titel = "ALGI", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.ALGI", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2320)]
		public bool? ALGI { get; set; }

		/// <summary>
		/// Date column from tni.ALGIbis, kept as DateTime? so that a missing info row or an empty
		/// date maps to null instead of DateTime.MinValue.
		/// </summary>
		[CustomData(Name = "ALG I Bis", Titel = "ALGI Bis", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.ALGIbis", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2330)]
		public DateTime? ALGIBis { get; set; }

		/// <summary>
		/// Flag from tni.ALGII. It is independent of ALGI, and the code does nothing to stop both
		/// being true.
		/// </summary>
		[CustomData(Name = "ALG II", Titel = "ALGII", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.ALGII", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2340)]
		public bool? ALGII { get; set; }

		/// <summary>
		/// Flag from tni.Sozialhilfe. It is null when the participant has no TeilnehmerInfos row.
		/// </summary>
		[CustomData(Name = "Sozialhilfe", Titel = "Sozialhilfe", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.Sozialhilfe", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2350)]
		public bool? Sozialhilfe { get; set; }

		/// <summary>
		/// Last TeilnehmerInfos flag in this group. It uses the same LEFT OUTER JOIN on
		/// tni.TeilnehmerID = ps.ID as the flags above.
		/// </summary>
		[CustomData(Name = "Härtefall", Titel = "Härtefall", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.Härtefall", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2360)]
		public bool? Härtefall { get; set; }

		/// <summary>
		/// 
		/// Religionszugehörigkeit
		/// 
		/// </summary>
		[CustomData(SQLField = "psi.Konfession", Kategorie = "Stammdaten - Weitere Infos", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 2370)]
		public string Konfession { get; set; }

		/// <summary>
		/// Although it sits between PersonenInfos columns, this value comes from TeilnehmerInfos
		/// (tni), not from psi. Moving it to psi would need a different join fragment.
		/// </summary>
		[CustomData(Name = "Eltern getrennt lebend (EG)", Titel = "EG", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.ElternGetrennt", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " }, SortOrder = 2380)]
		public bool? ElternGetrennt { get; set; }

		/// <summary>
		/// 
		/// Familienstand: Einfach, Verheiratet, Getrennt, Geschieden, Verwitwet, Eingetragener Lebenspartner
		/// 
		/// </summary>
		[CustomData(SQLField = "psi.Familienstand", Kategorie = "Stammdaten - Weitere Infos", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 2390)]
		public string Familienstand { get; set; }

		/// <summary>
		/// Taken from psi.AnzahlKinder as int?. Null means the person has no PersonenInfos row or
		/// the count is empty, while 0 is a recorded count of none.
		/// </summary>
		[CustomData(Name = "Anzahl Kinder", Titel = "Kinder", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.AnzahlKinder", JOIN = new[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 2400)]
		public int? AnzahlKinder { get; set; }

		/// <summary>
		/// Read from psi.KinderBetreuung. It is joined on psi.PersonID = ps.ID like the other
		/// PersonenInfos columns, so the SQLField must keep the alias psi.
		/// </summary>
		[CustomData(Name = "Kinderbetreuung (KB)", Titel = "KB", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KinderBetreuung", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 2410)]
		public bool? Kinderbetreuung { get; set; }

		/// <summary>
		/// The condition sd.TechdatenGeloescht = 0 is in the ON clause rather than a WHERE. As a
		/// result, a participant whose school data is deleted or missing still returns a row, with
		/// null here.
		/// </summary>
		[CustomData(Name = "Deutsch als Fremdsprache (DaFs)", Titel = "DaFs", Kategorie = "Schule und Beruf", SQLField = "sd.DeutschFremdsprache", JOIN = new[] {
			"LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " }, SortOrder = 2420)]
		public bool? DeutschFremdsprache { get; set; }

		/// <summary>
		/// 
		/// Die Muttersprache des Kunden
		/// 
		/// </summary>
		[CustomData(SQLField = "sd.Muttersprache", Kategorie = "Schule und Beruf", JOIN = new[] {
			"LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 " }, SortOrder = 2430)]
		public string Muttersprache { get; set; }

		/// <summary>
		/// Kfz aus Weitere Infos (PersonenInfos.Kfzvorhanden)
		/// </summary>
		[CustomData(Name = "Kfz vorhanden", Titel = "Kfz", ToolTip = "Kfz vorhanden Information aus den Weiteren Informationen", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.Kfzvorhanden", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 2440)]
		public bool? Kfz { get; set; }

		/// <summary>
		/// Kfz aus Teilnehmerprofil
		/// </summary>
		[CustomData(Name = "Kfz vorhanden", UseStichtag = true, Titel = "Kfz", ToolTip = "Kfz vorhanden Information aus dem Teilnehmerprofil", Kategorie = "Teilnehmerprofil", SQLField = "tpr.Fahrzeug", JOIN = new[] {
			"TV", "LEFT OUTER JOIN EMAW.Teilnehmerprofil as tpr ON tpr.TeilnahmeverlaufID = tv.ID AND tpr.TechDatenGeloescht = 0 " }, SortOrder = 2450)]
		public bool? Kfz2 { get; set; }

		/// <summary>
		/// Führerscheinklasse aus Teilnehmerprofil
		/// </summary>
		[CustomData(Name = "Führerschein", UseStichtag = true, Titel = "FS", Kategorie = "Teilnehmerprofil", SQLField = "tpr.Fuehrerschein", JOIN = new[] {
			"TV", "LEFT OUTER JOIN EMAW.Teilnehmerprofil as tpr ON tpr.TeilnahmeverlaufID = tv.ID AND tpr.TechDatenGeloescht = 0 " }, SortOrder = 2460)]
		public bool? FSchein { get; set; }

		/// <summary>
		/// Shoe size is kept as free text (string) from PersonenInfos. Unlike most columns here, it
		/// sets Name but no Titel or ToolTip.
		/// </summary>
		[CustomData(Name = "Schuhgröße", SQLField = "psi.Schuhgröße", Kategorie = "Stammdaten - Weitere Infos", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 2470)]
		public string Schuhg { get; set; }

		/// <summary>
		/// Clothing size, also a string from psi. It uses the same PersonenInfos join text as the
		/// other psi columns.
		/// </summary>
		[CustomData(Name = "Konfektionsgröße", SQLField = "psi.Konfektionsgröße", Kategorie = "Stammdaten - Weitere Infos", JOIN = new[] {
			"LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 2480)]
		public string Konfektionsg { get; set; }

		/// <summary>
		/// Zusätzliches Merkmal. Zeigt an, ob das Ziel der Maßnahme erreicht wurde.
		/// </summary>
		[CustomData(Name = "Massnahmeziel erreicht", UseStichtag = false, Titel = "Ziel Erreicht", SQLField = "me.MassnahmzielErreicht", Kategorie = "Maßnahme- und Vermittlungsergebnis", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL " }, SortOrder = 2490)]
		public bool? MassnahmzielErreicht { get; set; }

		/// <summary>
		/// Builds the text in SQL. When the reason type is marked open (IstUnbestimmt = 1), its
		/// label is followed by the free text. For example, label "Sonstiges" and text "Umzug" give
		/// "Sonstiges: Umzug"; otherwise only the label. The me join takes just the result row with
		/// TeilnahmeverlaufAbschnittID IS NULL, which is the result for the whole course, and
		/// UseStichtag is false.
		/// </summary>
		[CustomData(SQLField = "CASE WHEN mbg.IstUnbestimmt = 1" + " THEN mbg.Bezeichnung + ': ' + me.BeendigungsgrundText" + " ELSE mbg.Bezeichnung" + " END", UseStichtag = false, Kategorie = "Maßnahme- und Vermittlungsergebnis", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"LEFT OUTER JOIN EMAW.Beendigungsgruende as mbg ON mbg.ID = me.BeendigungsgrundID " }, SortOrder = 2500)]
		public string Beendigungsgrund { get; set; }

		[CustomData(SQLField = "CASE WHEN mvg.IstUnbestimmt = 1 AND we.ID IS NULL" + " THEN mvg.Bezeichnung + ': ' + me.VerbleibsgrundText" + " WHEN mvg.IstUnbestimmt = 1" + " THEN mvg.Bezeichnung + ': ' + we.VerbleibsgrundText" + " ELSE mvg.Bezeichnung" + " END", UseStichtag = true, Kategorie = "Maßnahme- und Vermittlungsergebnis", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we ",
			"LEFT OUTER JOIN EMAW.Verbleibsgruende as mvg ON mvg.ID = CASE WHEN we.ID IS NULL THEN me.VerbleibsgrundID ELSE we.VerbleibsgrundID END " }, SortOrder = 2510)]
		public string Verbleibsgrund { get; set; }

		/// <summary>
		/// The SQLField returns two columns aliased VermittlungInt and AuftragsTypKürzel, which
		/// match the names listed in Combine and the settable properties below. The displayed value
		/// is computed in code from them. The placement type comes from we when a development row
		/// exists, otherwise from me. The order joins drop deleted or archived orders, which leaves
		/// AuftragsTypKürzel null.
		/// </summary>
		[CustomData(Name = "Vermittlung", UseStichtag = true, Kategorie = "Maßnahme- und Vermittlungsergebnis", Combine = new[] {
			"VermittlungInt",
			"AuftragsTypKürzel" }, SQLField = "CASE WHEN we.ID IS NULL" + " THEN me.Vermittlungsart" + " ELSE we.Vermittlungsart" + " END as VermittlungInt" + ", aut.Kuerzel as AuftragsTypKürzel", JOIN = new[] { "TV",
			"LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
			"LEFT OUTER JOIN QBASE.AuftraegeTypen as aut ON auf.TypID = aut.ID ",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2520)]
		public string Vermittlung {
			// Turns the stored integer into a label. It first looks for an order-type-specific
			// label on the enum member, then falls back to the general Display2 label. A null
			// VermittlungInt yields null without touching the enum.
			get {
				// Ziele/Kompetenzen-Führung für Auftragstyp und bestimmte Vermittlungsart des Teilnehmers auslesen
				if (VermittlungInt != null) {
					// Maps the order type short code loaded from aut.Kuerzel to the order type
					// that the DisplayAuftragstypAttribute entries are compared against.
					var AuType = Priletra.life.Ziele.ZieleKompetenzenPage.GetAuftragTyp(AuftragsTypKürzel);
					// The int is cast to Vermittlungsarten, and every DisplayAuftragstypAttribute
					// on that member is searched for the current order type. SingleOrDefault
					// returns null on no match but throws if two attributes on the same member
					// name the same order type.
					var x = EnumHelper.GetAttributes<DisplayAuftragstypAttribute>((Vermittlungsarten)VermittlungInt)
						.SingleOrDefault(x => x.Auftragstyp == AuType);
					// A match means this order type has its own wording for the placement type,
					// and that wording replaces the general label.
					if (x != null)
						// Evtl. Ziele/Kompetenzen-Beschriftung zum Auftrag gefunden
						return x.Name;
					// Es gibt keine definierten Ziele/Kompetenzen-Führungen. Normale Beschriftung auslesen
					return EnumHelper.GetAttribute<Display2Attribute>((Vermittlungsarten)VermittlungInt.Value).Name;
				}
				// This is reached only when VermittlungInt is null, that is, when neither the
				// development row nor the base result holds a placement type.
				return null;
			}
		}

		/// <summary>
		/// Raw placement type filled through the alias VermittlungInt in the Vermittlung SQLField.
		/// The Vermittlung getter reads it, so it must be loaded before that getter is called.
		/// </summary>
		public int? VermittlungInt { get; set; }
		/// <summary>
		/// Short code of the order type, filled from aut.Kuerzel. Both Vermittlung and
		/// PostVermittlungsstatus alias a column onto this name and list it in Combine, so the two
		/// share the one value.
		/// </summary>
		public string AuftragsTypKürzel { get; set; }

		[CustomData(Name = "Entwicklung gültig ab", UseStichtag = true, Titel = "Gültig ab", Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "CASE WHEN we.ID IS NULL" + " THEN NULL" + " ELSE we.GültigAb" + " END", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we " }, StringFormat = "{0:d}", SortOrder = 2530)]
		public DateTime? GültigAb { get; set; }

		/// <summary>
		/// Raw status of the latest development row, set through the alias
		/// PostVermittlungsstatusInt. It stays null when no we row exists, which makes
		/// PostVermittlungsstatus null too.
		/// </summary>
		public int? PostVermittlungsstatusInt { get; set; }

		/// <summary>
		/// Returns the raw status and the order type code as aliased columns, with the same order
		/// and development joins as Vermittlung. The CASE yields NULL instead of a base-result
		/// value, because only development rows carry this status.
		/// </summary>
		[CustomData(Name = "Entwicklung Status", UseStichtag = true, Titel = "Status", Kategorie = "Maßnahme- und Vermittlungsergebnis", Combine = new[] {
			"PostVermittlungsstatusInt",
			"AuftragsTypKürzel" }, SQLField = "CASE WHEN we.ID IS NULL" + " THEN NULL" + " ELSE we.PostVermittlungsstatus" + " END as PostVermittlungsstatusInt" + ", aut.Kuerzel as AuftragsTypKürzel", JOIN = new[] { "TV",
			"LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
			"LEFT OUTER JOIN QBASE.AuftraegeTypen as aut ON auf.TypID = aut.ID ",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2540)]
		public string PostVermittlungsstatus {
			// Follows the same two-step lookup as Vermittlung, but on the PostVermittlungsstatus
			// enum. It tries an order-type-specific label first, then the general Display2 label,
			// and returns null for a missing status.
			get {
				// Ziele/Kompetenzen-Führung für Auftragstyp und bestimmten Status des Teilnehmers auslesen
				if (PostVermittlungsstatusInt != null) {
					// Resolves the order type from the shared AuftragsTypKürzel. A participant
					// whose order was filtered out by the deleted or archived conditions passes a
					// null code here.
					var AuType = Priletra.life.Ziele.ZieleKompetenzenPage.GetAuftragTyp(AuftragsTypKürzel);
					// The enum is written with its full namespace because the property is also
					// named PostVermittlungsstatus, and inside this class the short name would
					// refer to the property. SingleOrDefault throws if two attributes name the
					// same order type.
					var x = EnumHelper.GetAttributes<DisplayAuftragstypAttribute>((Raldero.Types.Enums.PostVermittlungsstatus)PostVermittlungsstatusInt)
						.SingleOrDefault(x => x.Auftragstyp == AuType);
					// A match supplies the wording defined for this order type and takes
					// precedence over the general label.
					if (x != null)
						// Evtl. Ziele/Kompetenzen-Beschriftung zum Auftrag gefunden
						return x.Name;
					// Es gibt keine definierten Ziele/Kompetenzen-Führungen. Normale Beschriftung auslesen
					return EnumHelper.GetAttribute<Display2Attribute>((Raldero.Types.Enums.PostVermittlungsstatus)PostVermittlungsstatusInt.Value).Name;
				}
				// Reached only when PostVermittlungsstatusInt is null, that is, when no
				// development row was valid on @Stichtag or that row had no status.
				return null;
			}
		}

		/// <summary>
		/// The remark comes only from the development row. With no we row the CASE yields NULL, and
		/// there is no fallback to the base result.
		/// </summary>
		[CustomData(Name = "Entwicklung weitere Angaben", UseStichtag = true, Titel = "Weitere Angaben", Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "CASE WHEN we.ID IS NULL" + " THEN NULL" + " ELSE we.PostVermittlungBemerkung" + " END", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2550)]
		public string PostVermittlungBemerkung { get; set; }

		/// <summary>
		/// Prefers the activity from the latest valid development row and falls back to
		/// me.Taetigkeit when none exists. With no result rows at all, both sources are null.
		/// </summary>
		[CustomData(Name = "Vermittlung Tätigkeit", UseStichtag = true, Titel = "Tätigkeit", Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "CASE WHEN we.ID IS NULL" + " THEN me.Taetigkeit" + " ELSE we.Taetigkeit" + " END", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2560)]
		public string VermittlungTaetigkeit { get; set; }

		/// <summary>
		/// Stored as int?. ColumnValueType names the VermittlungArbeitszeitform enum so the column
		/// can be read as that enum. The value comes from we when a development row exists,
		/// otherwise from me.
		/// </summary>
		[CustomData(Name = "Vermittlung Arbeitszeitform", UseStichtag = true, Titel = "Arbeitszeitform", Kategorie = "Maßnahme- und Vermittlungsergebnis", ColumnValueType = typeof(Raldero.Enums.VermittlungArbeitszeitform), SQLField = "CASE WHEN we.ID IS NULL" + " THEN me.VermittlungArbeitszeitform" + " ELSE we.VermittlungArbeitszeitform" + " END", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2561)]
		public int? VermittlungArbeitszeitform { get; set; }

		[CustomData(Name = "Vermittlung Begründung", UseStichtag = true, Titel = "Begründung", Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "CASE WHEN we.ID IS NULL" + " THEN me.VermittlungBegruendung" + " ELSE we.VermittlungBegruendung" + " END", JOIN = new[] { "TV",
			"LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ",
			"OUTER APPLY (SELECT TOP(1) * " + "FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe " + "WHERE mwe.TechDatenGeloescht = 0" + " AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID" + " AND mwe.GültigAb <= @Stichtag" + " ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2570)]
		public string VermittlungBegruendung { get; set; }
	}
}
