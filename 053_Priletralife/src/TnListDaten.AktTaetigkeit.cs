/*
 * Defines one part of the partial class TnListDaten: a set of typed list columns, each an
 * auto-property tagged with a CustomData attribute. The attribute holds the display metadata
 * (name, category, sort order, optional title, tooltip, format and alignment), an SQL expression
 * in SQLField, and the JOIN fragments that bring that expression's table aliases into scope.
 * Several groups of columns share the same fragment text. The fragments read the practical
 * activity current at a reference window and its contact person, extra participant information,
 * the per-course data row, and the linked order. The fragments expect the aliases tv and ps to be
 * in scope already.
 */
namespace Priletra.life;

using System;

using Microsoft.EntityFrameworkCore;

using Components;

using Raldero.Types;
using Raldero.Types.Enums;


public partial class TnListDaten : ITnListDaten, IDisposable
{
    #region Tn-Maßnahme
    #region Praktische Tätigkeiten
    [CustomData(SortOrder = 3960, Name = "AP Anrede", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Anrede", ToolTip = "Anrede des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameAnrede",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 " })]
    public string AktTätigkeitAPAnrede { get; set; }

    /// <summary>
    /// When several activities qualify, TOP(1) follows the ORDER BY. The lowest Status wins first.
    /// Within one Status, the latest ZeitraumVon wins, then the earliest ZeitraumBis. For example,
    /// a Status 1 row beats a Status 2 row even if the Status 2 row starts later. In SQL Server
    /// NULL sorts lowest, so under DESC an activity with no start date ranks after dated ones with
    /// the same Status.
    /// </summary>
    [CustomData(SortOrder = 3970, Name = "AP Titel", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Titel", ToolTip = "Titel des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameTitel",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 " })]
    public string AktTätigkeitAPTitel { get; set; }

    /// <summary>
    /// The contact is joined with the deleted filter inside the ON clause rather than in a WHERE. A
    /// deleted contact, or a NULL BetriebAnsprechpartnerID, therefore gives NULL name fields while
    /// the participant row stays in the list.
    /// </summary>
    [CustomData(SortOrder = 3980, Name = "AP Name", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Name", ToolTip = "Nachname des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameNachname",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 " })]
    public string AktTätigkeitAPNachname { get; set; }

    /// <summary>
    /// Every name column in this group declares the aliases prt and pap with this same text. Any
    /// edit to a fragment has to be repeated in each copy so that all definitions of an alias stay
    /// the same.
    /// </summary>
    [CustomData(SortOrder = 3990, Name = "AP Vorname", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Vorname", ToolTip = "Vorname des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameVorname",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 " })]
    public string AktTätigkeitAPVorname { get; set; }

    /// <summary>
    /// Contact details come from a third fragment, alias papa. It joins PersonenAdressen to
    /// AdressenBase and keeps only undeleted addresses flagged IstHauptanschrift = 1, then matches
    /// them to the contact by PersonID. A contact without such an address yields NULL here. The
    /// join is only as good as pap: when pap is NULL, papa.PersonID = NULL never matches.
    /// </summary>
    [CustomData(SortOrder = 4000, Name = "AP Telefon 1", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Ansprechpartner Telefon1", SQLField = "papa.KommunikationTelefon1",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ",
                  "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID " })]
    public string AktTätigkeitAPTelefon1 { get; set; }

    /// <summary>
    /// If a contact has more than one undeleted row flagged as main address, this LEFT JOIN yields
    /// one result row per match for the same tv row. It does not pick one.
    /// </summary>
    [CustomData(SortOrder = 4010, Name = "AP Telefon 2", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Ansprechpartner Telefon2", SQLField = "papa.KommunikationTelefon2",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ",
                  "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID " })]
    public string AktTätigkeitAPTelefon2 { get; set; }

    /// <summary>
    /// Uses the same prt, pap and papa chain as the other contact columns and differs only in the
    /// selected address column.
    /// </summary>
    [CustomData(SortOrder = 4020, Name = "AP Mobil 1", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Ansprechpartner Mobil1", SQLField = "papa.KommunikationMobil1",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ",
                  "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID " })]
    public string AktTätigkeitAPMobiltelefon1 { get; set; }

    [CustomData(SortOrder = 4030, Name = "AP Mobil 2", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Ansprechpartner Mobil2", SQLField = "papa.KommunikationMobil2",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ",
                  "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID " })]
    public string AktTätigkeitAPMobiltelefon2 { get; set; }

    /// <summary>
    /// Like the other communication columns here, this one sets no ToolTip, unlike the four name
    /// columns above.
    /// </summary>
    [CustomData(SortOrder = 4040, Name = "AP Telefax", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Ansprechpartner Telefax", SQLField = "papa.KommunikationTelefax",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ",
                  "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID " })]
    public string AktTätigkeitAPFax { get; set; }

    [CustomData(SortOrder = 4050, Name = "AP E-Mail 1", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Ansprechpartner E-Mail1", SQLField = "papa.KommunikationEMail1",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ",
                  "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID " })]
    public string AktTätigkeitAPEMail1 { get; set; }

    /// <summary>
    /// SortOrder values in this group rise in steps of 10 from 3960 to 4060. The next block
    /// continues at 4070.
    /// </summary>
    [CustomData(SortOrder = 4060, Name = "AP E-Mail 2", Kategorie = "Praktische Tätigkeiten", UseStichtag = true, Titel = "Ansprechpartner E-Mail2", SQLField = "papa.KommunikationEMail2",
        JOIN = new string[] { "TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ",
                  "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ",
                  "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID " })]
    public string AktTätigkeitAPEMail2 { get; set; }
    #endregion

    #region Stammdaten - Weitere Infos
    /// <summary>
    /// Unlike the activity columns, this one does not set UseStichtag and has no "TV" entry. It is
    /// tied to the participant (ps.ID) instead of a course record. The nullable bool is NULL when
    /// no TeilnehmerInfos row exists. More than one row for the same TeilnehmerID would produce
    /// repeated result rows.
    /// </summary>
    [CustomData(SortOrder = 4070, Name = "Arbeitserlaubnis", Titel = "AE", Kategorie = "Stammdaten - Weitere Infos", SQLField = "tni.Arbeitserlaubnis",
        JOIN = new string[] { "LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " })]
    public bool? Arbeitserlaubnis { get; set; }

    /// <summary>
    /// Joins PersonenInfos by PersonID without any deleted-flag condition. Its SortOrder of 4310 is
    /// numerically after the Maßnahmedaten block's 4300, even though it is declared before that
    /// block.
    /// </summary>
    [CustomData(SortOrder = 4310, Name = "Fahrerlaubnisklasse(n)", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.Fuehrerscheinklassen",
        JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " })]
    public string FScheinklasse { get; set; }
    #endregion

    #region Übersicht Tn
    /// <summary>
    /// Reads ps.ID directly, so it needs no JOIN entry. It is a non-nullable int, unlike most
    /// columns here, and sets ALIGNMENT = 2.
    /// </summary>
    [CustomData(SortOrder = 4320, Name = "Tn-ID (intern)", ALIGNMENT = 2, Titel = "TnID", Kategorie = "Stammdaten", SQLField = "ps.ID")]
    public int TnID { get; set; }
    #endregion

    #region Maßnahmedaten
    /// <summary>
    /// All Maßnahmedaten columns share this LEFT JOIN of TeilnehmerMaßnahmedaten on
    /// TeilnahmeverlaufID. No deleted flag is tested, so every linked row joins. Without a matching
    /// row the nullable property stays NULL. More than one row per course record would repeat the
    /// tv row.
    /// </summary>
    [CustomData(SortOrder = 4080, Name = "BvB absolviert", UseStichtag = true, Titel = "BvB", Kategorie = "Maßnahmedaten", SQLField = "tnm.BvB",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public bool? BvB { get; set; }

    /// <summary>
    /// Stored as a nullable int. The unit is not shown here.
    /// </summary>
    [CustomData(SortOrder = 4090, Name = "BvB-Dauer", UseStichtag = true, Kategorie = "Maßnahmedaten", SQLField = "tnm.BvBDauer",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public int? BvBDauer { get; set; }

    /// <summary>
    /// The hours are kept as a string, while the target hours two columns below are a nullable
    /// double, so the two cannot be compared without conversion.
    /// </summary>
    [CustomData(SortOrder = 4100, Name = "abH-Stunden gesamt", UseStichtag = true, Titel = "Gesamtstunden", Kategorie = "Maßnahmedaten", SQLField = "tnm.AbhStundenGesamt",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AbhStunden { get; set; }

    [CustomData(SortOrder = 4110, Name = "abH-Förderbereich", UseStichtag = true, Titel = "Förderbereich", Kategorie = "Maßnahmedaten", SQLField = "tnm.AbhStundenFörderbereich",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AbhStundenFörderbereich { get; set; }

    [CustomData(SortOrder = 4120, Name = "abH-Sollstunden", UseStichtag = true, Titel = "Sollstunden", Kategorie = "Maßnahmedaten", SQLField = "tnm.AbhSollstunden",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public double? AbhSollstunden { get; set; }

    /// <summary>
    /// "C2" is the standard .NET currency format with two decimals. It pairs with decimal? so money
    /// values are not held as floating point.
    /// </summary>
    [CustomData(SortOrder = 4130, Name = "Agh-MAE", StringFormat = "C2", UseStichtag = true, Titel = "MAE", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghBetragMAE",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public decimal? AghBetragMAE { get; set; }

    /// <summary>
    /// Uses the same currency format and nullable decimal as the column above.
    /// </summary>
    [CustomData(SortOrder = 4140, Name = "Agh-Fahrkosten", StringFormat = "C2", UseStichtag = true, Titel = "Fahrkosten", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghFahrkosten",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public decimal? AghFahrkosten { get; set; }

    [CustomData(SortOrder = 4150, Name = "Agh-Berufsbezeichnung", UseStichtag = true, Titel = "Berufsbezeichnung", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghBerufsbezeichnung",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghBerufsbezeichnung { get; set; }

    [CustomData(SortOrder = 4160, Name = "Agh-DKZ", UseStichtag = true, Titel = "DKZ", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghDkz",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghDkz { get; set; }

    /// <summary>
    /// This column and the next one give the start and end of the period for AghDkz. Each comes
    /// back as a nullable DateTime, so either end can be missing on its own.
    /// </summary>
    [CustomData(SortOrder = 4170, Name = "Agh-DKZ Von", UseStichtag = true, Titel = "DKZ Von", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghDkzZeitraumVon",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public DateTime? AghDkzVon { get; set; }

    [CustomData(SortOrder = 4180, Name = "Agh-DKZ Bis", UseStichtag = true, Titel = "DKZ Bis", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghDkzZeitraumBis",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public DateTime? AghDkzBis { get; set; }

    /// <summary>
    /// The CASE maps the stored value to text: NULL gives an empty string, 1 gives 'Einsatzstelle',
    /// and any other value, such as 0, gives 'Träger'. The NULL test has to come first. NULL = 1 is
    /// not true in SQL, so without that branch a missing value would fall into ELSE and show
    /// 'Träger'.
    /// </summary>
    [CustomData(SortOrder = 4190, Name = "Agh-Durchführung", UseStichtag = true, Titel = "AGH-Durchführung", Kategorie = "Maßnahmedaten", SQLField =
        "CASE WHEN tnm.AghEinsatzstelle is NULL THEN '' WHEN tnm.AghEinsatzstelle = 1 THEN 'Einsatzstelle' ELSE 'Träger' END",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghDurchführung { get; set; }

    /// <summary>
    /// This column and the ones after it up to SortOrder 4250 read the Einsatzstelle name and
    /// address parts straight from tnm. They do not use a separate address table.
    /// </summary>
    [CustomData(SortOrder = 4200, Name = "Agh-Einsatzstelle", UseStichtag = true, Titel = "AGH-Einsatzstelle", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghEsBezeichnung",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghEinsatzstelle { get; set; }

    [CustomData(SortOrder = 4210, Name = "Agh-Einsatzstelle Ort", UseStichtag = true, Titel = "AGH-ES Ort", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghEsAdresseOrt",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghEsAdresseOrt { get; set; }

    [CustomData(SortOrder = 4220, Name = "Agh-Einsatzstelle PLZ", UseStichtag = true, Titel = "AGH-ES PLZ", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghEsAdressePlz",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghEsAdressePlz { get; set; }

    [CustomData(SortOrder = 4230, Name = "Agh-Einsatzstelle Postfach", UseStichtag = true, Titel = "AGH-ES Postfach", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghEsAdressePostfach",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghEsAdressePostfach { get; set; }

    [CustomData(SortOrder = 4240, Name = "Agh-Einsatzstelle Straße", UseStichtag = true, Titel = "AGH-ES Straße", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghEsAdresseStrasse",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghEsAdresseStrasse { get; set; }

    [CustomData(SortOrder = 4250, Name = "Agh-Einsatzstelle Zusatz", UseStichtag = true, Titel = "AGH-ES Zusatz", Kategorie = "Maßnahmedaten", SQLField = "tnm.AghEsAdresseZustellzusatz",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string AghEsAdresseZustellzusatz { get; set; }

    [CustomData(SortOrder = 4260, Name = "Dtz-Bogennummer", UseStichtag = true, Titel = "Bogennummer", Kategorie = "Maßnahmedaten", SQLField = "tnm.DtzBogennummer",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public string DtzBogennummer { get; set; }

    /// <summary>
    /// Nullable DateTime from tnm, NULL when no course data row exists.
    /// </summary>
    [CustomData(SortOrder = 4270, Name = "Dtz-Testdatum", UseStichtag = true, Titel = "Testdatum", Kategorie = "Maßnahmedaten", SQLField = "tnm.DtzTestdatum",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public DateTime? DtzTestdatum { get; set; }

    /// <summary>
    /// The database value stays a nullable int. ColumnValueType links it to the
    /// BamfDtzAnmeldungStatus enum in the attribute, and the property itself holds only the raw
    /// number.
    /// </summary>
    [CustomData(SortOrder = 4280, Name = "Dtz-Status", UseStichtag = true, Titel = "Status", ColumnValueType = typeof(BamfDtzAnmeldungStatus), Kategorie = "Maßnahmedaten", SQLField = "tnm.DtzStatus",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public int? DtzStatus { get; set; }

    /// <summary>
    /// This column and the next are nullable bools, so a missing tnm row gives NULL rather than
    /// false.
    /// </summary>
    [CustomData(SortOrder = 4290, Name = "abH-Sozialpädagogische Betreuung", UseStichtag = true, Titel = "SozPäd", Kategorie = "Maßnahmedaten", SQLField = "tnm.AbhSozPädBetreuung",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public bool? AbhSozBet { get; set; }

    [CustomData(SortOrder = 4300, Name = "abH-Berufspraktische Inhalte", UseStichtag = true, Kategorie = "Maßnahmedaten", SQLField = "tnm.AbhBerufspraktischeInhalte",
        JOIN = new string[] { "TV", "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID " })]
    public bool? AbhBePInh { get; set; }

    /// <summary>
    /// Needs only the "TV" entry because tv.ID comes from tv itself. Like TnID it is a non-nullable
    /// int with ALIGNMENT = 2.
    /// </summary>
    [CustomData(SortOrder = 4330, Name = "TnMaßnahme-ID (intern)", UseStichtag = true, Titel = "TvID", Kategorie = "Stammdaten", SQLField = "tv.ID", JOIN = new string[] { "TV" }, ALIGNMENT = 2)]
    public int TvID { get; set; }

    /// <summary>
    /// The order is joined with both the deleted and the archived flag inside the ON clause. A
    /// deleted or archived order, or a NULL AuftragID, leaves the order columns NULL but keeps the
    /// row. The three columns below repeat this fragment word for word.
    /// </summary>
    [CustomData(SortOrder = 4340, Name = "Auftragsnummer (intern)", UseStichtag = true, Titel = "Auftragsnummer", Kategorie = "Stammdaten Auftrag", SQLField = "auf.AuftragsNrIntern", JOIN = new string[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " })]
    public string AuftragsNrIntern { get; set; }

    /// <summary>
    /// "{0:d}" is a .NET composite format for the short date pattern, unlike the bare "C2" style
    /// used above.
    /// </summary>
    [CustomData(SortOrder = 4350, Name = "Auftragsbeginn", UseStichtag = true, Kategorie = "Stammdaten Auftrag", SQLField = "auf.ZeitraumVon", JOIN = new string[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " }, StringFormat = "{0:d}")]
    public DateTime? AuftragsZeitVon { get; set; }

    [CustomData(SortOrder = 4360, Name = "Auftragsende", UseStichtag = true, Kategorie = "Stammdaten Auftrag", SQLField = "auf.ZeitraumBis", JOIN = new string[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " }, StringFormat = "{0:d}")]
    public DateTime? AuftragsZeitBis { get; set; }

    /// <summary>
    /// Nullable bool taken from the same filtered order join, so it is NULL whenever that join
    /// finds no order.
    /// </summary>
    [CustomData(SortOrder = 4370, Name = "verwendet Stufen", UseStichtag = true, Titel = "Stufen", Kategorie = "Stammdaten Auftrag", SQLField = "auf.VerwendetStufen", JOIN = new string[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " })]
    public bool? AuftragStufen { get; set; }
    #endregion

    #endregion
}
