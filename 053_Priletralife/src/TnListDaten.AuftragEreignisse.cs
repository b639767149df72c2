/*
 * Adds columns to the participant list as properties of the partial TnListDaten. Each CustomData
 * attribute gives display texts, a sort position, a category, the SQL expression read for the
 * column and the join texts it needs. Every join starts from the tv alias and is a left outer
 * join, so a missing related row gives null instead of dropping the participant. There are three
 * groups of columns. The first holds the contact data of the order's execution site, chosen by the
 * key date. The second holds the EMAW report flags and their dates from TeilnehmerEmawDaten. The
 * third holds the planning values from Massnahmeziele. Each property's type follows the value its
 * SQL expression returns.
 */
using System;
using Raldero.Types;

namespace Priletra.life
{
    public partial class TnListDaten : ITnListDaten, IDisposable
    {
    	[CustomData(SortOrder = 510,Name = "DFS: Mobiltelefon 1",ToolTip = "Durchführungsstandort Mobiltelefon 1",Titel = "DFS Mobiltelefon 1",UseStichtag = true, SQLField = "dfs.KommunikationMobil1", Kategorie = "Stammdaten Auftrag", JOIN = new[] { "TV" , "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ", "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 " })]
    	public string AuftragMobiltelefon1 { get; set; }
    
    	/// <summary>
    	/// Same site resolution and join text as the first mobile number column, reading
    	/// KommunikationMobil2.
    	/// </summary>
    	[CustomData(SortOrder = 520,Name = "DFS: Mobiltelefon 2",ToolTip = "Durchführungsstandort Mobiltelefon 2",Titel = "DFS Mobiltelefon 2",UseStichtag = true, SQLField = "dfs.KommunikationMobil2", Kategorie = "Stammdaten Auftrag", JOIN = new[] { "TV" , "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ", "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 " })]
    	public string AuftragMobiltelefon2 { get; set; }
    
    	/// <summary>
    	/// Same site resolution and join text as the first mobile number column, reading
    	/// KommunikationTelefax.
    	/// </summary>
    	[CustomData(SortOrder = 530,Name = "DFS: Fax",ToolTip = "Durchführungsstandort Fax",Titel = "DFS Fax",UseStichtag = true, SQLField = "dfs.KommunikationTelefax", Kategorie = "Stammdaten Auftrag", JOIN = new[] { "TV" , "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ", "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 " })]
    	public string AuftragFax { get; set; }
    
    	/// <summary>
    	/// Same site resolution and join text as the first mobile number column, reading
    	/// KommunikationEMail1.
    	/// </summary>
    	[CustomData(SortOrder = 540,Name = "DFS: E-Mail 1",ToolTip = "Durchführungsstandort E-Mail 1",Titel = "DFS E-Mail 1",UseStichtag = true, SQLField = "dfs.KommunikationEMail1", Kategorie = "Stammdaten Auftrag", JOIN = new[] { "TV" , "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ", "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 " })]
    	public string AuftragEMail1 { get; set; }
    
    	/// <summary>
    	/// Same site resolution and join text as the first mobile number column, reading
    	/// KommunikationEMail2.
    	/// </summary>
    	[CustomData(SortOrder = 550,Name = "DFS: E-Mail 2",ToolTip = "Durchführungsstandort E-Mail 2",Titel = "DFS E-Mail 2",UseStichtag = true, SQLField = "dfs.KommunikationEMail2", Kategorie = "Stammdaten Auftrag", JOIN = new[] { "TV" , "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ", "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 " })]
    	public string AuftragEMail2 { get; set; }
    
    	/// <summary>
    	/// The profile join is filtered on TechDatenGeloescht, so a participant whose profile is
    	/// deleted shows an empty entry date. The "{0:d}" format shows the date only, without the
    	/// time part.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 560,Name = "Eintritt ab",UseStichtag = true,SQLField = "tpr.Eintrittstermin", Kategorie = "Teilnehmerprofil", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.Teilnehmerprofil as tpr ON tpr.TeilnahmeverlaufID = tv.ID AND tpr.TechDatenGeloescht = 0 " })]
    	public DateTime? AuftragEintritt { get; set; }
    
    	/// <summary>
    	/// All EMAW columns share this exact ted join. TeilnehmerEmawDaten is matched by
    	/// RegistrierungID against tv.ID and has no deletion filter in this join. Participants
    	/// without an EMAW record get null in these bool? columns rather than false.
    	/// </summary>
    	[CustomData(SortOrder = 570,Name = "Eintrittsmeldung gesendet",Titel = "Eintr.",UseStichtag = true,SQLField = "ted.EintrittErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? EintrittErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of EintrittErledigt, read through the same ted join; it is null both when
    	/// no EMAW row exists and when the row holds no date.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 580,Name = "Datum der Eintrittsmeldung",Titel = "Eintr. Datum",UseStichtag = true,SQLField = "ted.EintrittDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? EintrittDatum { get; set; }
    
    	/// <summary>
    	/// Because both joins are outer joins, this CASE always yields a bit, never null. A
    	/// participant with no EMAW record, or with no entry event, shows false here, unlike the
    	/// nullable flags around it. The literal 'Nichtantritt' has to match the stored EreignisArt
    	/// value exactly.
    	/// </summary>
    	[CustomData(SortOrder = 590,Name = "Eintrittsmeldung war Nichtantritt",Titel = "Nichtantritt",UseStichtag = true,SQLField = "CASE WHEN eei.EreignisArt = 'Nichtantritt' THEN cast(1 as bit) ELSE cast(0 as bit) END", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID ", "LEFT OUTER JOIN EMAW.Ereignisse as eei ON EreignisID = ted.EintrittID " })]
    	public bool? EintrittNichtantritt { get; set; }
    
    	/// <summary>
    	/// The flag and date columns come in pairs, with the date sitting in the slot directly
    	/// after its flag in SortOrder steps of 10. New columns should keep this pairing so related
    	/// fields stay adjacent in the chooser.
    	/// </summary>
    	[CustomData(SortOrder = 600,Name = "Maßnahmeanmeldung erhalten",Titel = "Anmel.",UseStichtag = true,SQLField = "ted.AnmeldungErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? AnmeldungErledigt { get; set; }
    
    	/// <summary>
    	/// Date of the Maßnahmeanmeldung, paired with the flag at SortOrder 600. Like every ted
    	/// column, a missing TeilnehmerEmawDaten row gives null rather than a default date.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 610,Name = "Datum Maßnahmeanmeldung",Titel = "Anmel. Datum",UseStichtag = true,SQLField = "ted.AnmeldungDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? AnmeldungDatum { get; set; }
    
    	/// <summary>
    	/// This contact registration flag is read from its own column, apart from the
    	/// Maßnahmeanmeldung at SortOrder 600. The K. in Titel keeps the two short headers apart in
    	/// a grid.
    	/// </summary>
    	[CustomData(SortOrder = 620,Name = "Kontaktanmeldung erhalten",Titel = "Anmel.K.",UseStichtag = true,SQLField = "ted.AnmeldungKontaktErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? AnmeldungKontaktErledigt { get; set; }
    
    	/// <summary>
    	/// Date of the contact registration, paired with SortOrder 620; the join text is the same,
    	/// character for character, as in every other EMAW column.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 630,Name = "Datum der Kontaktanmeldung",Titel = "Anmel.K. Datum",UseStichtag = true,SQLField = "ted.AnmeldungKontaktDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? AnmeldungKontaktDatum { get; set; }
    
    	/// <summary>
    	/// This reply answers the contact registration at SortOrder 620, not the Maßnahmeanmeldung.
    	/// SQLField names it RueckmeldungKontakt, while the Titel only says Rückm.
    	/// </summary>
    	[CustomData(SortOrder = 640,Name = "Rückmeldung zur Kontaktanmeldung gesendet",Titel = "Rückm.",UseStichtag = true,SQLField = "ted.RueckmeldungKontaktErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? RueckmeldungKontaktErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of RueckmeldungKontaktErledigt. The SQL name is spelled with ue here, while
    	/// the Träger columns further down use umlauts; each must match the database name as it is.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 650,Name = "Datum der Rückmeldung",Titel = "Rückm. Datum",UseStichtag = true,SQLField = "ted.RueckmeldungKontaktDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? RueckmeldungKontaktDatum { get; set; }
    
    	/// <summary>
    	/// The Massnahmeziele join has no ordering or TOP. If a participant history has more than
    	/// one non-deleted goal row, the participant appears once per row. All four Maßnahmeplanung
    	/// columns share this join text.
    	/// </summary>
    	[CustomData(SortOrder = 660,Name = "Qualifizierungsziel",UseStichtag = true,SQLField = "mz.Ziel", Kategorie = "Maßnahmeplanung", JOIN = new[] { "TV" , "LEFT OUTER JOIN ZALLELIO.Massnahmeziele as mz ON mz.TeilnahmeverlaufID = tv.ID AND mz.TechdatenGeloescht = 0 " })]
    	public string Massnahmeziel { get; set; }
    
    	/// <summary>
    	/// Read from the same mz goal row as Massnahmeziel; HSA is null when the history has no
    	/// non-deleted goal row, because the join is a left outer join.
    	/// </summary>
    	[CustomData(SortOrder = 670,Name = "HSA vorgesehen",Titel = "HSA",UseStichtag = true,SQLField = "mz.HSAvorgesehen", Kategorie = "Maßnahmeplanung", JOIN = new[] { "TV" , "LEFT OUTER JOIN ZALLELIO.Massnahmeziele as mz ON mz.TeilnahmeverlaufID = tv.ID AND mz.TechdatenGeloescht = 0 " })]
    	public bool? HSA { get; set; }
    
    	/// <summary>
    	/// This column is typed string although the neighbouring flags are bool?, so it maps
    	/// whatever mz.Foerderbedarf holds without conversion.
    	/// </summary>
    	[CustomData(SortOrder = 680,Name = "Förderbedarf vorhanden",Titel = "Förderbedarf",UseStichtag = true,SQLField = "mz.Foerderbedarf", Kategorie = "Maßnahmeplanung", JOIN = new[] { "TV" , "LEFT OUTER JOIN ZALLELIO.Massnahmeziele as mz ON mz.TeilnahmeverlaufID = tv.ID AND mz.TechdatenGeloescht = 0 " })]
    	public string FB { get; set; }
    
    	/// <summary>
    	/// Read from the same goal row as FB, but from the separate column KomplexerFoerderbedarf;
    	/// it is null when there is no goal row.
    	/// </summary>
    	[CustomData(SortOrder = 690,Name = "komplexer Förderbedarf vorhanden",Titel = "kompl. Förderbedarf",UseStichtag = true,SQLField = "mz.KomplexerFoerderbedarf", Kategorie = "Maßnahmeplanung", JOIN = new[] { "TV" , "LEFT OUTER JOIN ZALLELIO.Massnahmeziele as mz ON mz.TeilnahmeverlaufID = tv.ID AND mz.TechdatenGeloescht = 0 " })]
    	public bool? FBkomplex { get; set; }
    
    	/// <summary>
    	/// SortOrder 660 to 690 belong to Maßnahmeplanung and the EMAW columns resume here at 700,
    	/// so an order by SortOrder alone puts the planning columns between the entry and exit
    	/// reports.
    	/// </summary>
    	[CustomData(SortOrder = 700,Name = "Austrittsmeldung gesendet",Titel = "Austr.",UseStichtag = true,SQLField = "ted.AustrittErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? AustrittErledigt { get; set; }
    
    	/// <summary>
    	/// Date of the exit report, paired with the flag at SortOrder 700; it is null when there is
    	/// no EMAW row or no date is stored.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 710,Name = "Datum der Austrittsmeldung",Titel = "Austr. Datum",UseStichtag = true,SQLField = "ted.AustrittDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? AustrittDatum { get; set; }
    
    	/// <summary>
    	/// The SQL field names contain umlauts, such as Träger, and must match the database column
    	/// names exactly. The property names use the ASCII abbreviation Tr.
    	/// </summary>
    	[CustomData(SortOrder = 720,Name = "Zusage zum Eintritt (AGH-Träger)",Titel = "Zus. Tr.",UseStichtag = true,SQLField = "ted.ZusageTrägerErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? ZusageTrErledigt { get; set; }
    
    	/// <summary>
    	/// Date of the acceptance by the AGH-Träger, read from ZusageTrägerDatum; with the flag at
    	/// SortOrder 720 it follows the Träger-to-Tr naming of this block.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 730,Name = "Datum der Zusage zum Eintritt (AGH-Träger)",Titel = "Zus. Tr. Datum",UseStichtag = true,SQLField = "ted.ZusageTrägerDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? ZusageTrDatum { get; set; }
    
    	/// <summary>
    	/// The rejection by the AGH-Träger is read from its own column, independent of the
    	/// acceptance flag at SortOrder 720, so the grid shows each report as it is stored.
    	/// </summary>
    	[CustomData(SortOrder = 740,Name = "Absage zum Eintritt (AGH-Träger)",Titel = "Abs. Tr.",UseStichtag = true,SQLField = "ted.AbsageTrägerErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? AbsageTrErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of AbsageTrErledigt, read from AbsageTrägerDatum with the same short date
    	/// format.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 750,Name = "Datum der Absage zum Eintritt (AGH-Träger)",Titel = "Abs. Tr. Datum",UseStichtag = true,SQLField = "ted.AbsageTrägerDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? AbsageTrDatum { get; set; }
    
    	/// <summary>
    	/// In the SQL fields the gE columns map to ...AA... names, while the properties use Ge, or
    	/// Aa for the early exit pair. Keep that mapping when adding new columns.
    	/// </summary>
    	[CustomData(SortOrder = 760,Name = "Zusage zum Eintritt (AGH-gE)",Titel = "Zus. gE.",UseStichtag = true,SQLField = "ted.ZusageAAErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? ZusageGeErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of ZusageGeErledigt; in SQL the column is ZusageAADatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 770,Name = "Datum der Zusage zum Eintritt (AGH-gE)",Titel = "Zus. gE. Datum",UseStichtag = true,SQLField = "ted.ZusageAADatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? ZusageGeDatum { get; set; }
    
    	/// <summary>
    	/// Rejection on the gE side, read from AbsageAAErledigt; it mirrors the Träger rejection at
    	/// SortOrder 740.
    	/// </summary>
    	[CustomData(SortOrder = 780,Name = "Absage zum Eintritt (AGH-gE)",Titel = "Abs. gE.",UseStichtag = true,SQLField = "ted.AbsageAAErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? AbsageGeErledigt { get; set; }
    
    	/// <summary>
    	/// Date of the gE rejection, read from AbsageAADatum and shown without the time part.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 790,Name = "Datum der Absage zum Eintritt (AGH-gE)",Titel = "Abs. gE. Datum",UseStichtag = true,SQLField = "ted.AbsageAADatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? AbsageGeDatum { get; set; }
    
    	/// <summary>
    	/// Early exit requested on the Träger side. SQL reads AustrittVorzeitigTrägerErledigt,
    	/// whose umlaut must match the database column, while the property shortens it to
    	/// VorAustrittTr.
    	/// </summary>
    	[CustomData(SortOrder = 800,Name = "vorzeitiger Austrittsmeldung beantragt (AGH-Träger)",Titel = "vor. Austr. Tr.",UseStichtag = true,SQLField = "ted.AustrittVorzeitigTrägerErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? VorAustrittTrErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of VorAustrittTrErledigt, read from AustrittVorzeitigTrägerDatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 810,Name = "Datum der Meldung zum vorzeitigen Austritt (AGH-Träger)",Titel = "vor. Austr. Tr. Datum",UseStichtag = true,SQLField = "ted.AustrittVorzeitigTrägerDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? VorAustrittTrDatum { get; set; }
    
    	/// <summary>
    	/// Early exit requested on the gE side, the counterpart of the Träger request at SortOrder
    	/// 800; SQL reads AustrittVorzeitigAAErledigt.
    	/// </summary>
    	[CustomData(SortOrder = 820,Name = "vorzeitiger Austrittsmeldung beantragt (AGH-gE)",Titel = "vor. Austr. gE",UseStichtag = true,SQLField = "ted.AustrittVorzeitigAAErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? VorAustrittAaErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of VorAustrittAaErledigt, read from AustrittVorzeitigAADatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 830,Name = "Datum der Meldung zum vorzeitigen Austritt (AGH-gE)",Titel = "vor. Austr. gE Datum",UseStichtag = true,SQLField = "ted.AustrittVorzeitigAADatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? VorAustrittAaDatum { get; set; }
    
    	/// <summary>
    	/// The confirmation has no Träger or gE split and is read from AustrittBestätigungErledigt,
    	/// whose umlaut has to match the database name.
    	/// </summary>
    	[CustomData(SortOrder = 840,Name = "vorzeitiger Austritt bestätigt (AGH)",Titel = "vor. Austr. best.",UseStichtag = true,SQLField = "ted.AustrittBestätigungErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? VorAustrittOkErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of the confirmation flag at SortOrder 840, read from
    	/// AustrittBestätigungDatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 850,Name = "Datum der Bestätigung zum vorzeitigen Austritt (AGH)",Titel = "vor. Austr. best. Datum",UseStichtag = true,SQLField = "ted.AustrittBestätigungDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? VorAustrittOkDatum { get; set; }
    
    	/// <summary>
    	/// Titel here marks the rejection and differs from the confirmation column at 840, so the
    	/// two columns can be told apart in a grid.
    	/// </summary>
    	[CustomData(SortOrder = 860,Name = "vorzeitiger Austritt abgelehnt (AGH)",Titel = "vor. Austr. abgl.",UseStichtag = true,SQLField = "ted.AustrittAblehnungErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? VorAustrittNOkErledigt { get; set; }
    
    	/// <summary>
    	/// Titel here marks the rejection date and differs from the confirmation date column at 850.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 870,Name = "Datum der Ablehnung zum vorzeitigen Austritt (AGH)",Titel = "vor. Austr. abgl. Datum",UseStichtag = true,SQLField = "ted.AustrittAblehnungDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? VorAustrittNOkDatum { get; set; }
    
    	/// <summary>
    	/// SQL reads LöschungAusEmawErledigt, with an umlaut, while the property uses the English
    	/// DeleteEmawErledigt; the two names must be kept apart when searching.
    	/// </summary>
    	[CustomData(SortOrder = 880,Name = "Teilnehmer aus EMAW entfernt (AGH)",Titel = "Tn entf.",UseStichtag = true,SQLField = "ted.LöschungAusEmawErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? DeleteEmawErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of DeleteEmawErledigt, read from LöschungAusEmawDatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 890,Name = "Datum der Entfernung des Teilnehmers aus EMAW (AGH)",Titel = "Tn entf. Datum",UseStichtag = true,SQLField = "ted.LöschungAusEmawDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? DeleteEmawDatum { get; set; }
    
    	/// <summary>
    	/// ESF questionnaire flag; like every ted flag it is bool? and null when the participant
    	/// has no EMAW row.
    	/// </summary>
    	[CustomData(SortOrder = 900,Name = "Fragebogen ESF gesendet",Titel = "Fb. ESF",UseStichtag = true,SQLField = "ted.FragebogenEsfErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? FragebogenEsfErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of FragebogenEsfErledigt, shown in the short date format.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 910,Name = "Datum des Fragebogen ESF",Titel = "Fb. ESF Datum",UseStichtag = true,SQLField = "ted.FragebogenEsfDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? FragebogenEsfDatum { get; set; }
    
    	/// <summary>
    	/// This Träger non-start report is a stored flag of its own. It differs from the
    	/// Nichtantritt column at SortOrder 590, which is worked out from the event kind of the
    	/// entry event.
    	/// </summary>
    	[CustomData(SortOrder = 920,Name = "Nichtantrittsmeldung gesendet (AGH-Träger)",Titel = "N.An. Tr.",UseStichtag = true,SQLField = "ted.NichtantrittTrägerErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? NichtantrittTrErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of NichtantrittTrErledigt, read from NichtantrittTrägerDatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 930,Name = "Datum der Nichtantrittsmeldung (AGH-Träger)",Titel = "N.An. Tr. Datum",UseStichtag = true,SQLField = "ted.NichtantrittTrägerDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? NichtantrittTrDatum { get; set; }
    
    	/// <summary>
    	/// Confirmation of the non-start report on the gE side. The property shortens Nichtantritt
    	/// to Na and Bestätigung to Best, while SQL keeps the full umlaut name.
    	/// </summary>
    	[CustomData(SortOrder = 940,Name = "Nichtantrittsmeldung bestätigt (AGH-gE)",Titel = "N.An. best. gE.",UseStichtag = true,SQLField = "ted.NichtantrittBestätigungErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? NaBestGeErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of NaBestGeErledigt, read from NichtantrittBestätigungDatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 950,Name = "Datum der Bestätigung der Nichtantrittsmeldung (AGH-gE)",Titel = "N.An. best. gE. Datum",UseStichtag = true,SQLField = "ted.NichtantrittBestätigungDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? NaBestGeDatum { get; set; }
    
    	/// <summary>
    	/// Rejection of the non-start report on the gE side, read from its own column, independent
    	/// of the confirmation at SortOrder 940.
    	/// </summary>
    	[CustomData(SortOrder = 960,Name = "Nichtantrittsmeldung abgelehnt (AGH-gE)",Titel = "N.An. abgl. gE.",UseStichtag = true,SQLField = "ted.NichtantrittAblehnungErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? NaAbglGeErledigt { get; set; }
    
    	/// <summary>
    	/// Date partner of NaAbglGeErledigt, read from NichtantrittAblehnungDatum.
    	/// </summary>
    	[CustomData(StringFormat = "{0:d}",SortOrder = 970,Name = "Datum der Ablehnung der Nichtantrittsmeldung (AGH-gE)",Titel = "N.An. abgl. gE. Datum",UseStichtag = true,SQLField = "ted.NichtantrittAblehnungDatum", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public DateTime? NaAbglGeDatum { get; set; }
    
    	/// <summary>
    	/// At 980 this is the highest SortOrder in this part of the class. Later columns need
    	/// values above it to sort after it.
    	/// </summary>
    	[CustomData(SortOrder = 980,Name = "Ende Phase I gesendet (AsA)",Titel = "P.1 Ende",UseStichtag = true,SQLField = "ted.AsaPhase1EndeErledigt", Kategorie = "EMAW", JOIN = new[] { "TV" , "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID " })]
    	public bool? AsaPhase1EndeErledigt { get; set; }

    
    }
}
