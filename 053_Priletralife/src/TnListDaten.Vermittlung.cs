/*
 * Defines report columns for participant list rows. Each property carries a CustomData attribute
 * that gives a display name, a category, a sort position, the SQL expression to select and the
 * join clauses that expression needs, with @Stichtag as the cut-off date. The placement columns
 * take their values from the participation's result row (alias me), unless a further-development
 * record valid at the Stichtag exists (alias we); in that case the record's values are used
 * instead. The placed company's master data (vmb) and main address (vba) are then joined through
 * the company ID this choice yields. The EMAW columns read tv.EmawAktiv or one outer-joined row of
 * EMAW.TeilnehmerEmawDaten. Two properties have no setter and compute their text from companion
 * properties whose names match column aliases in SQLField and the Combine list.
 */
using System;
using Raldero.Types;

namespace Priletra.life;

public partial class TnListDaten : ITnListDaten, IDisposable
{
	[CustomData(Name = "Vermittlungsdatum", UseStichtag = true, Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "CASE WHEN we.ID IS NULL THEN me.VermittlungDatum" +
		" ELSE we.VermittlungDatum END", StringFormat = "{0:d}", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID " +
		"IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe WHERE mwe." +
		"TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mwe.GültigAb <= @Stichtag" +
		" ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2580)]
        public DateTime? VermittlungDatum { get; set; }

	/// <summary>
	/// The CASE picks its branch only by whether a we row exists, not by whether that row's value
	/// is filled. So a we row with a null VermittlungWirksamAb yields null even when me holds a
	/// date.
	/// </summary>
	[CustomData(Name = "Vermittlung wirksam ab", Titel = "wirksam ab", UseStichtag = true, Kategorie = "Maßnahme- und" +
		" Vermittlungsergebnis", SQLField = "CASE WHEN we.ID IS NULL THEN me.VermittlungWirksamAb ELSE we.Verm" +
		"ittlungWirksamAb END", StringFormat = "{0:d}", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID" +
		" = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahmeergebnisse" +
		"WeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufI" +
		"D = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we " }, SortOrder = 2590)]
        public DateTime? VermittlungWirksamAb { get; set; }

		/// <summary>
		/// Adds a fourth join to QBASE.FirmenBase (vmb) on the company ID chosen by CASE:
		/// me.VermittlungBetriebID when no we row exists, otherwise we.KontaktID. Only rows with
		/// TechdatenGeloescht 0 match. Because the join is outer, a deleted or missing company
		/// leaves Anzeigename null instead of dropping the participant row.
		/// </summary>
		[CustomData(Name = "Vermittlung Betrieb/Träger", UseStichtag = true, Kategorie = "Maßnahme- und Vermittlungs" +
		"ergebnis", SQLField = "vmb.Anzeigename", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID =" +
		" tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahme" +
		"ergebnisseWeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnah" +
		"meverlaufID = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN QBASE.FirmenBase as vmb ON vmb.ID = CASE WHEN we.ID " +
		"IS NULL THEN me.VermittlungBetriebID ELSE we.KontaktID END AND vmb.TechdatenGeloescht = 0 " }, SortOrder = 2600)]
        public string? VermittlungBetrieb { get; set; }

        /// <summary>
        /// The four join strings repeat VermittlungBetrieb's text word for word, with the same
        /// aliases me, we and vmb. A change to the chain must be made in every property carrying
        /// it, or two different definitions of one alias result.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger Firmname", UseStichtag = true, Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "vmb.FirmennameName1", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID " +
		"AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklu" +
		"ng as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mw" +
		"e.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN QBASE.FirmenBase as vmb ON vmb.ID = CASE WHEN we.ID IS NULL THEN me.VermittlungBe" +
		"triebID ELSE we.KontaktID END AND vmb.TechdatenGeloescht = 0 " }, SortOrder = 2610)]
        public string? VermittlungFName1 { get; set; }

        /// <summary>
        /// Uses the same vmb join as the two properties before it; only the selected column
        /// differs.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger Firmenname-Zusatz", UseStichtag = true, Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "vmb.FirmennameName2", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID " +
		"AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklu" +
		"ng as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mw" +
		"e.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN QBASE.FirmenBase as vmb ON vmb.ID = CASE WHEN we.ID IS NULL THEN me.VermittlungBe" +
		"triebID ELSE we.KontaktID END AND vmb.TechdatenGeloescht = 0 " }, SortOrder = 2620)]
        public string? VermittlungFName2 { get; set; }

        /// <summary>
        /// The vba join takes address rows from QBASE.FirmenAdressen joined to QBASE.AdressenBase.
        /// It keeps only rows that are not deleted and are flagged IstHauptanschrift, and matches
        /// them on FirmaID against the same CASE company ID used for vmb. SQLField returns two
        /// aliased columns instead of one, and Combine names them. The aliases equal the names of
        /// the properties VBStrasseOH and VBHausnummer, which the getter below reads.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Straße mit Haus-Nr.", UseStichtag = true, Kategorie = "Maßn" +
		"ahme- und Vermittlungsergebnis", Combine = new string[] { "VBStrasseOH", "VBHausnummer" }, SQLField = "vba.AnschriftStrasse as VBStrasseOH,vba.AnschriftHausNr as VBHausnummer", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID =" +
		" tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdressen" +
		" as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.IstH" +
		"auptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we" +
		".KontaktID END " }, SortOrder = 2630)]
        public string? VBAdresseAnschrift
        {
	        // There is no setter, so this value exists only as a combination of the two stored
	        // parts.
	        get
	        {
	        	// Concatenation with + turns a null part into an empty string, and Trim drops the
	        	// leftover space. For example, "Hauptstraße" and "5" give "Hauptstraße 5", a null
	        	// street with "5" gives "5", and both parts null give "" rather than null.
	        	return (VBStrasseOH + " " + VBHausnummer).Trim();
	        }
        }

        /// <summary>
        /// Street without house number as a column of its own, taken unaliased from
        /// vba.AnschriftStrasse. Its name is also the alias and Combine entry in
        /// VBAdresseAnschrift, so a rename must change those two places as well.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Straße ohne Haus-Nr.", UseStichtag = true, SQLField = "vba.AnschriftStrasse", Kategorie = "Maßnahme- und Vermittlungsergebnis", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND " +
		"TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung" +
		" as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mwe." +
		"GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdressen as vba JOIN QBASE.Ad" +
		"ressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.IstHauptanschrift = 1) a" +
		"s vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we.KontaktID END " }, SortOrder = 2640)]
	public string? VBStrasseOH { get; set; }

		/// <summary>
		/// Same pattern as VBStrasseOH. The name VBHausnummer is also the second alias and Combine
		/// entry that VBAdresseAnschrift depends on.
		/// </summary>
		[CustomData(Name = "Vermittlung Betrieb/Träger: Hausnummer", UseStichtag = true, SQLField = "vba.AnschriftHausNr", Kategorie = "Maßnahme- und Vermittlungsergebnis", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv" +
		".ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklu" +
		"ng as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mw" +
		"e.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdressen as vba JOIN QBASE.Ad" +
		"ressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.IstHauptanschrift = 1) a" +
		"s vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we.KontaktID END " }, SortOrder = 2650)]
        public string? VBHausnummer { get; set; }

	/// <summary>
	/// Like every vba column, this is null when the company has no undeleted main-address row, or
	/// when the CASE yields no company ID.
	/// </summary>
	[CustomData(Name = "Vermittlung Betrieb/Träger: Plz", UseStichtag = true, Kategorie = "Maßnahme- und Vermittlungsergebnis", SQLField = "vba.AnschriftPlz", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND T" +
		"eilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe" +
		" WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mwe.GültigA" +
		"b <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdressen as vba JOIN QBASE.AdressenBa" +
		"se as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.IstHauptanschrift = 1) as vba ON" +
		" vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we.KontaktID END " }, SortOrder = 2660)]
        public string? VBAdressePlz { get; set; }

	/// <summary>
	/// The subquery uses the alias vba inside its parentheses for FirmenAdressen, and again outside
	/// for the whole derived table. The inner alias is visible only within the subquery, so the two
	/// uses do not clash.
	/// </summary>
	[CustomData(Name = "Vermittlung Betrieb/Träger: Ort", UseStichtag = true, Kategorie = "Maßnahme- und" +
		" Vermittlungsergebnis", SQLField = "vba.AnschriftOrt", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.Teilnahmev" +
		"erlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseW" +
		"eitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID" +
		" = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdressen" +
		" as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.IstHaupta" +
		"nschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we.Kont" +
		"aktID END " }, SortOrder = 2670)]
        public string? VBAdresseOrt { get; set; }

	/// <summary>
	/// Postfach comes from the same main-address row as street and Plz. A company whose main
	/// address has only a PO box shows this column filled while street and house number stay null.
	/// </summary>
	[CustomData(Name = "Vermittlung Betrieb/Träger: Postfach", UseStichtag = true, Kategorie = "Maßn" +
		"ahme- und Vermittlungsergebnis", SQLField = "vba.AnschriftPostfach", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID =" +
		" tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahmeergebnisse" +
		"WeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufI" +
		"D = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM Q" +
		"BASE.FirmenAdressen as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloesc" +
		"ht = 0 AND vbb.IstHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.Vermittl" +
		"ungBetriebID ELSE we.KontaktID END " }, SortOrder = 2680)]
        public string? VBPostfachAnschrift { get; set; }

        /// <summary>
        /// The phone, mobile, e-mail, fax and homepage columns each read one Kommunikation field of
        /// the same joined main-address row. On any result row they therefore describe one and the
        /// same address record.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Telefon 1", UseStichtag = true, Kategorie = "Maßnahme" +
		"- und Vermittlungsergebnis", SQLField = "vba.KommunikationTelefon1", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID" +
		" = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahmeergebnisse" +
		"WeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufI" +
		"D = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAd" +
		"ressen as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vb" +
		"b.IstHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID " +
		"ELSE we.KontaktID END " }, SortOrder = 2690)]
        public string? VBTel1 { get; set; }

        /// <summary>
        /// Second phone field of the same vba row. SortOrder follows in steps of 10, so a column
        /// inserted between two neighbours needs a value in between, such as 2695.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Telefon 2", UseStichtag = true, Kategorie = "Maßnahme" +
		"- und Vermittlungsergebnis", SQLField = "vba.KommunikationTelefon2", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID" +
		" = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahmeergebnisse" +
		"WeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufI" +
		"D = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAd" +
		"ressen as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vb" +
		"b.IstHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID " +
		"ELSE we.KontaktID END " }, SortOrder = 2700)]
        public string? VBTel2 { get; set; }

        /// <summary>
        /// First mobile number from the vba row; null under the same conditions as the other vba
        /// columns.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Mobil 1", UseStichtag = true, Kategorie = "Maßnahme" +
		"- und Vermittlungsergebnis", SQLField = "vba.KommunikationMobil1", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID" +
		" = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahmeergebnisse" +
		"WeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufI" +
		"D = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAd" +
		"ressen as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vb" +
		"b.IstHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID " +
		"ELSE we.KontaktID END " }, SortOrder = 2710)]
        public string? VBMobil1 { get; set; }

        /// <summary>
        /// Second mobile number; the join strings match the other vba properties word for word.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Mobil 2", UseStichtag = true, Kategorie = "Maßnahme" +
		"- und Vermittlungsergebnis", SQLField = "vba.KommunikationMobil2", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID" +
		" = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahmeergebnisse" +
		"WeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufI" +
		"D = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAd" +
		"ressen as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vb" +
		"b.IstHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID " +
		"ELSE we.KontaktID END " }, SortOrder = 2720)]
        public string? VBMobil2 { get; set; }

        /// <summary>
        /// First e-mail field of the main-address row, read as stored without any check.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: EMail 1", UseStichtag = true, Kategorie = "Maßnahme- und" +
		" Vermittlungsergebnis", SQLField = "vba.KommunikationEMail1", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.Teilnahmev" +
		"erlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseW" +
		"eitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID" +
		" = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdress" +
		"en as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.Is" +
		"tHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE" +
		" we.KontaktID END " }, SortOrder = 2730)]
        public string? VBEMail1 { get; set; }

        /// <summary>
        /// Second e-mail field, from the same row as VBEMail1.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: EMail 2", UseStichtag = true, Kategorie = "Maßnahme- und" +
		" Vermittlungsergebnis", SQLField = "vba.KommunikationEMail2", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.Teilnahmev" +
		"erlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseW" +
		"eitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID" +
		" = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdress" +
		"en as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.Is" +
		"tHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE" +
		" we.KontaktID END " }, SortOrder = 2740)]
        public string? VBEMail2 { get; set; }

        /// <summary>
        /// The fax number comes from the column KommunikationTelefax.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Fax", UseStichtag = true, Kategorie = "Maßnahme- und Ver" +
		"mittlungsergebnis", SQLField = "vba.KommunikationTelefax", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.Teilnahmeverl" +
		"aufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeiter" +
		"eEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv" +
		".ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdressen as" +
		" vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.IstHaup" +
		"tanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we.Ko" +
		"ntaktID END " }, SortOrder = 2750)]
        public string? VBFax { get; set; }

        /// <summary>
        /// The homepage column closes the placement block at SortOrder 2760; the EMAW block
        /// continues at 2770.
        /// </summary>
        [CustomData(Name = "Vermittlung Betrieb/Träger: Homepage", UseStichtag = true, Kategorie = "Maßnahme-" +
		" und Vermittlungsergebnis", SQLField = "vba.KommunikationHomepage", JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID" +
		" = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ", "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.Maßnahmeergebnisse" +
		"WeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufI" +
		"D = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ", "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.Firme" +
		"nAdressen as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND" +
		" vbb.IstHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetrieb" +
		"ID ELSE we.KontaktID END " }, SortOrder = 2760)]
        public string? VBPage { get; set; }

        /// <summary>
        /// Reads tv.EmawAktiv directly, so "TV" is its only join entry. The nullable bool stays
        /// null when the column is null.
        /// </summary>
        [CustomData(Name = "EMAW aktiv", Titel = "EMAW", UseStichtag = true, Kategorie = "EMAW", SQLField = "tv.EmawAktiv", JOIN = new string[] { "TV" }, SortOrder = 2770)]
        public bool? Emaw { get; set; }

        /// <summary>
        /// The ted join matches EMAW.TeilnehmerEmawDaten on RegistrierungID equal to tv.ID. Because
        /// the join is outer, a participation without an EMAW row still appears, with every ted
        /// column null.
        /// </summary>
        [CustomData(Name = "Ansprechpartner BA Anrede", UseStichtag = true, Kategorie = "EMAW", SQLField = "ted.ApAnrede", JOIN = new string[] { "TV", "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " }, SortOrder = 2780)]
        public string? ApAnrede { get; set; }

        /// <summary>
        /// Uses the same ted join string as ApAnrede; the text must stay identical in each EMAW
        /// property that declares ted.
        /// </summary>
        [CustomData(Name = "Ansprechpartner BA Name", UseStichtag = true, Kategorie = "EMAW", SQLField = "ted.ApName", JOIN = new string[] { "TV", "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " }, SortOrder = 2790)]
        public string? ApName { get; set; }

        /// <summary>
        /// Phone number of the contact, from the same ted row as the other Ap columns.
        /// </summary>
        [CustomData(Name = "Ansprechpartner BA Telefon", UseStichtag = true, Kategorie = "EMAW", SQLField = "ted.ApTelefon", JOIN = new string[] { "TV", "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " }, SortOrder = 2800)]
        public string? ApTelefon { get; set; }

        /// <summary>
        /// E-mail of the contact, read as stored from ted.ApEMail.
        /// </summary>
        [CustomData(Name = "Ansprechpartner BA E-Mail", UseStichtag = true, Kategorie = "EMAW", SQLField = "ted.ApEMail", JOIN = new string[] { "TV", "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " }, SortOrder = 2810)]
        public string? ApEMail { get; set; }

        /// <summary>
        /// Single remark field from ted, distinct from the remark history in EmawBemerkungen.
        /// </summary>
        [CustomData(Name = "Bemerkung CoSach", UseStichtag = true, Kategorie = "EMAW", SQLField = "ted.BemerkungCoSach", JOIN = new string[] { "TV", "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " }, SortOrder = 2820)]
        public string? BemerkungCoSach { get; set; }

        /// <summary>
        /// The whole ted.Bemerkungen text comes back as one string; this property does not split it
        /// into entries.
        /// </summary>
        [CustomData(Name = "Bemerkungsverlauf", UseStichtag = true, Kategorie = "EMAW", SQLField = "ted.Bemerkungen", JOIN = new string[] { "TV", "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " }, SortOrder = 2830)]
        public string? EmawBemerkungen { get; set; }

        /// <summary>
        /// Selects four ted columns, aliased with the names of the properties declared below and
        /// listed in Combine. The getter joins its parts with slashes. Interpolation renders a null
        /// part as an empty slot, so the text is never null; with every part null it is "///".
        /// </summary>
        [CustomData(Name = "Trägerreferenznummer (Trf)", UseStichtag = true, Kategorie = "EMAW", Titel = "Trf", Combine = new string[] { "TraegerTraegernummerAANr", "TraegerTraegernummerLfdNr", "TraegerTraegernummerQuelle", "V" +
		"erfahrenszweigNummer" }, SQLField = "ted.TraegerTraegernummerAANr as TraegerTraegernummerAANr,ted.TraegerTraegern" +
		"ummerLfdNr as TraegerTraegernummerLfdNr,ted.TraegerTraegernummerQuelle as TraegerTraegern" +
		"ummerQuelle,ted.VerfahrenszweigNummer as VerfahrenszweigNummer", JOIN = new string[] { "TV", "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " }, SortOrder = 2840)]
        public string? Traegernummer => $"{TraegerTraegernummerAANr}/{MassnahmeLfdNr}/{TraegerTraegernummerQuelle}/{VerfahrenszweigNummer}";

        /// <summary>
        /// Name matches the alias TraegerTraegernummerAANr in Traegernummer's SQLField and its
        /// first Combine entry. It carries no CustomData attribute of its own, unlike the columns
        /// above, and supplies the first slash-separated part.
        /// </summary>
        public int? TraegerTraegernummerAANr { get; set; }

        /// <summary>
        /// Name matches the TraegerTraegernummerQuelle alias and Combine entry; it supplies the
        /// third part of Traegernummer.
        /// </summary>
        public int? TraegerTraegernummerQuelle { get; set; }

        /// <summary>
        /// Name matches the TraegerTraegernummerLfdNr alias in Traegernummer's SQLField and its
        /// second Combine entry.
        /// </summary>
        public int? TraegerTraegernummerLfdNr { get; set; }

        /// <summary>
        /// A string, unlike the three integer parts, so its text appears in the fourth slot as
        /// stored, without number formatting.
        /// </summary>
        public string? VerfahrenszweigNummer { get; set; }
}
