/*
 * Declares report columns for a participant list against a key date, @Stichtag. Each property
 * carries a CustomData attribute with a label, a category, SQL join fragments and a select
 * expression, and the auto-property receives the selected value. The first group reads phone, fax,
 * e-mail and site data of the cost bearer's contact person through a chain of LEFT OUTER JOINs
 * starting at alias tv. The second group derives the holiday entitlement period, the entitlement
 * and the days taken from a shared subquery uzr, and reads working-time details from a shared
 * OUTER APPLY abz that picks one regulation per row. The same join text is repeated verbatim
 * across properties, so a change to a shared subquery must be copied into every property that uses
 * it.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

using Raldero.Enums;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life {
	public partial class TnListDaten : ITnListDaten, IDisposable {
		
		#region Debitoransprechpartner
		/// <summary>
		/// The fragments after the leading "TV" entry all refer to alias tv. deb is the debtor of
		/// the participation. dap keeps only a non-deleted contact person whose KontakteId is that
		/// debtor's DebitorID, so a contact belonging to another debtor yields NULL. dpa keeps only
		/// the person's non-deleted main address (IstHauptanschrift = 1). Because every step is a
		/// LEFT OUTER JOIN, a missing debtor, contact or main address gives NULL here instead of
		/// dropping the row.
		/// </summary>
		[CustomData( Name="AP Mobil 1", UseStichtag = true, Kategorie="Kostenträger der Maßnahme", JOIN=new string[] { "TV","LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ","LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID " }, SQLField = "dpa.KommunikationMobil1", SortOrder = 4690)]
		public string DAPMobiltelefon1 {
			get; set;
		}
		/// <summary>
		/// Uses the same join chain as DAPMobiltelefon1 and differs only in the selected address
		/// column, so the join strings must stay identical to that property's.
		/// </summary>
		[CustomData( Name="AP Mobil 2", UseStichtag = true, Kategorie="Kostenträger der Maßnahme", JOIN=new string[] { "TV","LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ","LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID " }, SQLField = "dpa.KommunikationMobil2", SortOrder = 4700)]
		public string DAPMobiltelefon2 {
			get; set;
		}
		/// <summary>
		/// Fax number of the contact's main address, read through the same deb, dap and dpa chain.
		/// </summary>
		[CustomData( Name="AP Telefax", UseStichtag = true, Kategorie="Kostenträger der Maßnahme", JOIN=new string[] { "TV","LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ","LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID " }, SQLField = "dpa.KommunikationTelefax", SortOrder = 4710)]
		public string DAPFax {
			get; set;
		}
		/// <summary>
		/// First e-mail of the contact's main address. A contact without a main address gives NULL.
		/// </summary>
		[CustomData( Name="AP E-Mail 1", UseStichtag = true, Kategorie="Kostenträger der Maßnahme", JOIN=new string[] { "TV","LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ","LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID " }, SQLField = "dpa.KommunikationEMail1", SortOrder = 4720)]
		public string DAPEMail1 {
			get; set;
		}
		/// <summary>
		/// Second e-mail, using the same chain as the other contact columns.
		/// </summary>
		[CustomData( Name="AP E-Mail 2", UseStichtag = true, Kategorie="Kostenträger der Maßnahme", JOIN=new string[] { "TV","LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ","LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID " }, SQLField = "dpa.KommunikationEMail2", SortOrder = 4730)]
		public string DAPEMail2 {
			get; set;
		}
		/// <summary>
		/// Needs only deb and dap, not dpa, because the sites come from PersonenFirmenadressenReg
		/// keyed by dap.ID. FOR XML PATH('') concatenates ", Name" for each non-deleted linked
		/// address, and STUFF(...,1,2,'') removes the leading ", ". Two sites A and B give "A, B".
		/// With no sites the subquery returns NULL and STUFF keeps it NULL.
		/// </summary>
		[CustomData( Name="AP Standorte", UseStichtag = true, ToolTip = "Standorte des Ansprechpartners beim Kostenträger", Kategorie="Kostenträger der Maßnahme", JOIN=new string[] { "TV","LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ","LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID " }, SQLField = "STUFF((SELECT ', '+Anzeigename FROM [QBASE].[PersonenFirmenadressenReg] JOIN [QBASE].AdressenBase ON AdressenBase.ID = [PersonenFirmenadressenReg].FirmenadresseID WHERE AdressenBase.TechDatenGeloescht = 0 AND [PersonenFirmenadressenReg].TechDatenGeloescht = 0 AND [PersonenFirmenadressenReg].[PersonID] = dap.ID FOR XML PATH ('')),1,2,'')", SortOrder = 4740)]
		public string DAPStandorte {
			get; set;
		}
		#endregion

		#region Arbeitszeiten/Urlaub
		[CustomData( Name="Urlaub Anspruchszeitraum", Titel="Anspruchszeitraum", UseStichtag = true, Kategorie="Arbeitszeiten/Urlaub", ToolTip="Der bis zum Stichtag aktuelle Urlaubsanspruchszeitraum", Combine=new string[] { "GenemigungsZRVon", "GenemigungsZRBis" }, JOIN=new string[] { "TV", "LEFT OUTER JOIN (SELECT Teilnahmeverlauf.ID, MIN(ISNULL(Urlaub.ZeitraumVon, DATEFROMPARTS(YEAR(@Stichtag), 1, 1))) as ZeitraumVon, MAX(ISNULL(Urlaub.ZeitraumBis, DATEFROMPARTS(YEAR(@Stichtag), 12, 31))) as ZeitraumBis, SUM(CASE WHEN Urlaub.ID IS NULL THEN 0.0 WHEN Tage2 IS NULL THEN Tage + 0.0 ELSE Tage2 END) as Tage FROM QBASE.Teilnahmeverlauf LEFT OUTER JOIN QBASE.Urlaub ON Urlaub.PersonID = Teilnahmeverlauf.ID AND Urlaub.TechDatenGeloescht = 0 AND Richtung = 0 AND Urlaub.ZeitraumVon < @StichtagNext AND Urlaub.ZeitraumBis >= @Stichtag WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 GROUP BY Teilnahmeverlauf.ID) as uzr ON uzr.ID = tv.ID " }, SQLField = "uzr.ZeitraumVon as GenemigungsZRVon,uzr.ZeitraumBis as GenemigungsZRBis", SortOrder = 4800)]
		public string GenemigungsZR {
			// Builds the period text from the two dates filled by the aliased SQL columns. No
			// setter exists because the value is derived on every read.
			get { return new ZeitraumType( GenemigungsZRVon, GenemigungsZRBis ).ToString(); }
		}
		/// <summary>
		/// Receives uzr.ZeitraumVon through the alias GenemigungsZRVon. It is also the lower bound
		/// used by UrlaubGenommenZR's counting.
		/// </summary>
		public System.DateTime? GenemigungsZRVon {
			get; set;
		}
		public System.DateTime? GenemigungsZRBis {
			get; set;
		}
		/// <summary>
		/// Sums days over the same uzr rows. Tage2 is used when present, otherwise Tage + 0.0,
		/// which turns an integer Tage into a decimal, and 0.0 when there was no Urlaub row. For
		/// example, rows with Tage 25 and Tage2 NULL plus Tage2 2.5 give 27.5, which F1 shows as
		/// "27.5".
		/// </summary>
		[CustomData( Name="Urlaubsanspruch", Titel="Anspruch", Width=50d, UseStichtag = true, Kategorie="Arbeitszeiten/Urlaub", ToolTip="Der bis zum Stichtag im aktuellen Anspruchszeitraum erhaltene Urlaubsanspruch", StringFormat="F1", JOIN=new string[] { "TV", "LEFT OUTER JOIN (SELECT Teilnahmeverlauf.ID, MIN(ISNULL(Urlaub.ZeitraumVon, DATEFROMPARTS(YEAR(@Stichtag), 1, 1))) as ZeitraumVon, MAX(ISNULL(Urlaub.ZeitraumBis, DATEFROMPARTS(YEAR(@Stichtag), 12, 31))) as ZeitraumBis, SUM(CASE WHEN Urlaub.ID IS NULL THEN 0.0 WHEN Tage2 IS NULL THEN Tage + 0.0 ELSE Tage2 END) as Tage FROM QBASE.Teilnahmeverlauf LEFT OUTER JOIN QBASE.Urlaub ON Urlaub.PersonID = Teilnahmeverlauf.ID AND Urlaub.TechDatenGeloescht = 0 AND Richtung = 0 AND Urlaub.ZeitraumVon < @StichtagNext AND Urlaub.ZeitraumBis >= @Stichtag WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 GROUP BY Teilnahmeverlauf.ID) as uzr ON uzr.ID = tv.ID " }, SQLField = "uzr.Tage", SortOrder = 4810)]
		public double? UrlaubGenemigtZR {
			get; set;
		}
		[CustomData( Name="Urlaubstage", Titel="Urlaub", Width=50d, UseStichtag = true, Kategorie="Arbeitszeiten/Urlaub", ToolTip="Der bis zum Stichtag im aktuellen Anspruchszeitraum genommene Urlaub", StringFormat="F1", JOIN=new string[] { "TV", "OUTER APPLY (SELECT TOP(1) ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMassnahmen as asm WHERE asm.AuftragID = tv.AuftragID AND asm.IstUrlaubSchlüssel = 1 UNION ALL SELECT TOP(1) asm.ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMandanten as asm JOIN QBASE.MandantenMitarbeiter as mmi ON mmi.MandantenId = asm.MandantID WHERE mmi.ID = tv.TeilnehmerID AND asm.IstUrlaubSchlüssel = 1) as awk ", "LEFT OUTER JOIN (SELECT Teilnahmeverlauf.ID, MIN(ISNULL(Urlaub.ZeitraumVon, DATEFROMPARTS(YEAR(@Stichtag), 1, 1))) as ZeitraumVon, MAX(ISNULL(Urlaub.ZeitraumBis, DATEFROMPARTS(YEAR(@Stichtag), 12, 31))) as ZeitraumBis, SUM(CASE WHEN Urlaub.ID IS NULL THEN 0.0 WHEN Tage2 IS NULL THEN Tage + 0.0 ELSE Tage2 END) as Tage FROM QBASE.Teilnahmeverlauf LEFT OUTER JOIN QBASE.Urlaub ON Urlaub.PersonID = Teilnahmeverlauf.ID AND Urlaub.TechDatenGeloescht = 0 AND Richtung = 0 AND Urlaub.ZeitraumVon < @StichtagNext AND Urlaub.ZeitraumBis >= @Stichtag WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 GROUP BY Teilnahmeverlauf.ID) as uzr ON uzr.ID = tv.ID " }, SQLField = "ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END) FROM (SELECT awt.TeilnahmeverlaufID,SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub FROM (SELECT awt.Datum,MAX(awt.LetzteAenderung) as LetzteAenderung FROM ZALLELIO.AnwesenheitTn as awt WHERE awt.TeilnahmeverlaufID = tv.ID AND awt.Datum >= uzr.ZeitraumVon AND awt.Datum < @StichtagNext GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z JOIN ZALLELIO.AnwesenheitTn as awt ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid) JOIN (SELECT TOP(1) tv.ID,Auftraege.MandantenID AS MandantID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID UNION ALL SELECT TOP(1) tv.ID,MandantenMitarbeiter.MandantenId as MandantID FROM QBASE.MandantenMitarbeiter WHERE MandantenMitarbeiter.ID = ps.ID) as mid ON tv.ID = mid.ID LEFT OUTER JOIN QBASE.Feiertage as ft ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1 WHERE ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND NOT EXISTS (SELECT 1 FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (FirmaID IS NULL OR EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage WHERE ArbeitszeitID = Arbeitszeiten.ID AND ArbeitszeitenTage.TechDatenGeloescht = 0)) AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)))) OR (EXISTS (SELECT 1 FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR (IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT 1 FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT ID FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum) GROUP BY awt.TeilnahmeverlaufID) as u FULL OUTER JOIN (SELECT PersonID,SUM(Urlaub) as Urlaub FROM (SELECT PersonID,(CASE WHEN (Tage2 IS NULL) THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @StichtagNext) > DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) ELSE DATEDIFF(day, ZeitraumVon, @StichtagNext) END) ELSE (CASE WHEN (Tage+0.0) > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) ELSE (Tage+0.0) END) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @StichtagNext) > DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) ELSE DATEDIFF(day, ZeitraumVon, @StichtagNext) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) ELSE Tage2 END) END) END) as Urlaub FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0  AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumBis >= uzr.ZeitraumVon AND ZeitraumVon < @StichtagNext) as x GROUP BY PersonID) as u2 ON u.TeilnahmeverlaufID = u2.PersonID WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0)", SortOrder = 4820)]
		public double? UrlaubGenommenZR {
			get; set;
		}
		/// <summary>
		/// abz picks one regulation (HatRegelarbeitszeit = 0, not deleted) that matches the
		/// participation, its order, or a mandant of the order or participant, and whose validity
		/// overlaps the key date, with NULL bounds meaning open-ended. SQL Server sorts NULL first,
		/// so ordering by FirmaID then AuftragID prefers a participation-level row, then an
		/// order-level row, then a firm-level row. Within a level, dated rows come before undated
		/// ones, and the earliest GültigkeitszeitraumVon wins. When nothing matches, OUTER APPLY
		/// leaves every abz column NULL. ColumnValueType names the enum for the stored integer.
		/// </summary>
		[CustomData( Name="Arbeitszeitform", UseStichtag = true, ToolTip="Arbeitszeitform der gültigen Arbeitszeitregelung", ColumnValueType = typeof(Raldero.Enums.ArbeitszeitForm), Kategorie="Arbeitszeiten/Urlaub", JOIN=new string[] { "TV", "OUTER APPLY (SELECT TOP(1) taz.* FROM QBASE.Arbeitszeiten as taz WHERE (taz.TeilnahmeverlaufID = tv.ID OR taz.AuftragID = tv.AuftragID OR taz.FirmaID IN (SELECT MandantenID FROM QBASE.Auftraege WHERE ID = tv.AuftragID UNION ALL SELECT MandantenId FROM QBASE.MandantenMitarbeiter WHERE ID = tv.TeilnehmerID)) AND (taz.GültigkeitszeitraumVon IS NULL OR taz.GültigkeitszeitraumVon < @StichtagNext) AND (taz.GültigkeitszeitraumBis IS NULL OR taz.GültigkeitszeitraumBis >= @Stichtag) AND taz.TechDatenGeloescht = 0 AND taz.HatRegelarbeitszeit = 0 ORDER BY taz.FirmaID, taz.AuftragID, CASE WHEN taz.GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, taz.GültigkeitszeitraumVon) as abz " }, SQLField = "abz.ArbeitszeitForm", SortOrder = 4750)]
		public int? ArbeitszeitForm {
			get; set;
		}
		/// <summary>
		/// Same abz selection as ArbeitszeitForm. The integer is typed for display by the
		/// ArbeitszeitVerteilung enum.
		/// </summary>
		[CustomData( Name="Zeitverteilung", UseStichtag = true, ToolTip="Zeitverteilung der gültigen Arbeitszeitregelung", ColumnValueType = typeof(Raldero.Types.Enums.ArbeitszeitVerteilung), Kategorie="Arbeitszeiten/Urlaub", JOIN=new string[] { "TV", "OUTER APPLY (SELECT TOP(1) taz.* FROM QBASE.Arbeitszeiten as taz WHERE (taz.TeilnahmeverlaufID = tv.ID OR taz.AuftragID = tv.AuftragID OR taz.FirmaID IN (SELECT MandantenID FROM QBASE.Auftraege WHERE ID = tv.AuftragID UNION ALL SELECT MandantenId FROM QBASE.MandantenMitarbeiter WHERE ID = tv.TeilnehmerID)) AND (taz.GültigkeitszeitraumVon IS NULL OR taz.GültigkeitszeitraumVon < @StichtagNext) AND (taz.GültigkeitszeitraumBis IS NULL OR taz.GültigkeitszeitraumBis >= @Stichtag) AND taz.TechDatenGeloescht = 0 AND taz.HatRegelarbeitszeit = 0 ORDER BY taz.FirmaID, taz.AuftragID, CASE WHEN taz.GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, taz.GültigkeitszeitraumVon) as abz " }, SQLField = "abz.Zeitverteilung", SortOrder = 4760)]
		public int? Zeitverteilung {
			get; set;
		}
		/// <summary>
		/// Weekly hours of the regulation chosen by abz, NULL when no regulation applies on the key
		/// date.
		/// </summary>
		[CustomData( Name="Wochenstunden", UseStichtag = true, ToolTip="Wochenstunden der gültigen Arbeitszeitregelung", Kategorie="Arbeitszeiten/Urlaub", JOIN=new string[] { "TV", "OUTER APPLY (SELECT TOP(1) taz.* FROM QBASE.Arbeitszeiten as taz WHERE (taz.TeilnahmeverlaufID = tv.ID OR taz.AuftragID = tv.AuftragID OR taz.FirmaID IN (SELECT MandantenID FROM QBASE.Auftraege WHERE ID = tv.AuftragID UNION ALL SELECT MandantenId FROM QBASE.MandantenMitarbeiter WHERE ID = tv.TeilnehmerID)) AND (taz.GültigkeitszeitraumVon IS NULL OR taz.GültigkeitszeitraumVon < @StichtagNext) AND (taz.GültigkeitszeitraumBis IS NULL OR taz.GültigkeitszeitraumBis >= @Stichtag) AND taz.TechDatenGeloescht = 0 AND taz.HatRegelarbeitszeit = 0 ORDER BY taz.FirmaID, taz.AuftragID, CASE WHEN taz.GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, taz.GültigkeitszeitraumVon) as abz " }, SQLField = "abz.Wochenstunden", SortOrder = 4770)]
		public double? Wochenstunden {
			get; set;
		}
		/// <summary>
		/// Lists the non-exception day rows of the abz regulation. Each row becomes ";MO 08:00 -
		/// 16:00", and a Wochentag outside 0 to 6 gets no day prefix. Converting with style 108
		/// gives hh:mm:ss, and char(5) cuts that to hh:mm. When IstRegelmäßigeArbeitszeit is 1, the
		/// regulation's uniform times replace each day's own times. REPLACE turns every ";" into CR
		/// LF, and STUFF(...,1,2,'') drops the leading CR LF, so each day ends up on its own line.
		/// </summary>
		[CustomData( Name="Arbeitszeiten", UseStichtag = true, Width=105d, ALIGNMENT=2, ToolTip="Arbeitszeiten der gültigen Arbeitszeitregelung", Kategorie="Arbeitszeiten/Urlaub", JOIN=new string[] { "TV", "OUTER APPLY (SELECT TOP(1) taz.* FROM QBASE.Arbeitszeiten as taz WHERE (taz.TeilnahmeverlaufID = tv.ID OR taz.AuftragID = tv.AuftragID OR taz.FirmaID IN (SELECT MandantenID FROM QBASE.Auftraege WHERE ID = tv.AuftragID UNION ALL SELECT MandantenId FROM QBASE.MandantenMitarbeiter WHERE ID = tv.TeilnehmerID)) AND (taz.GültigkeitszeitraumVon IS NULL OR taz.GültigkeitszeitraumVon < @StichtagNext) AND (taz.GültigkeitszeitraumBis IS NULL OR taz.GültigkeitszeitraumBis >= @Stichtag) AND taz.TechDatenGeloescht = 0 AND taz.HatRegelarbeitszeit = 0 ORDER BY taz.FirmaID, taz.AuftragID, CASE WHEN taz.GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, taz.GültigkeitszeitraumVon) as abz " }, SQLField = "STUFF(REPLACE((SELECT (CASE WHEN azt.Wochentag = 0 THEN ';MO ' WHEN azt.Wochentag = 1 THEN ';DI ' WHEN azt.Wochentag = 2 THEN ';MI ' WHEN azt.Wochentag = 3 THEN ';DO ' WHEN azt.Wochentag = 4 THEN ';FR ' WHEN azt.Wochentag = 5 THEN ';SA ' WHEN azt.Wochentag = 6 THEN ';SO ' ELSE '' END)+convert(char(5), CASE WHEN abz.IstRegelmäßigeArbeitszeit = 1 THEN abz.RegelmäßigeArbeitszeitVon ELSE azt.ZeitVon END,108)+' - '+convert(char(5), CASE WHEN abz.IstRegelmäßigeArbeitszeit = 1 THEN abz.RegelmäßigeArbeitszeitBis ELSE azt.ZeitBis END,108) FROM [QBASE].[ArbeitszeitenTage] as azt WHERE azt.IstAusnahme = 0 AND azt.TechDatenGeloescht = 0 AND azt.ArbeitszeitID = abz.ID FOR XML PATH ('')),';',CHAR(13)+CHAR(10)),1,2,'')", SortOrder = 4780)]
		public string Arbeitszeiten {
			get; set;
		}
		/// <summary>
		/// Lists the exception rows (IstAusnahme = 1) of the abz regulation as "dd.mm.yyyy: hh:mm -
		/// hh:mm" per line. Style 104 gives the dotted date in char(10), and style 108 is cut to
		/// hh:mm by char(5). A zero-length exception, where Von equals Bis, shows as the same time
		/// twice. The ';' to CR LF and STUFF handling matches Arbeitszeiten.
		/// </summary>
		[CustomData( Name="Ausnahmen", UseStichtag = true, ToolTip="Ausnahmen in der gültigen Arbeitszeitregelung", Kategorie="Arbeitszeiten/Urlaub", JOIN=new string[] { "TV", "OUTER APPLY (SELECT TOP(1) taz.* FROM QBASE.Arbeitszeiten as taz WHERE (taz.TeilnahmeverlaufID = tv.ID OR taz.AuftragID = tv.AuftragID OR taz.FirmaID IN (SELECT MandantenID FROM QBASE.Auftraege WHERE ID = tv.AuftragID UNION ALL SELECT MandantenId FROM QBASE.MandantenMitarbeiter WHERE ID = tv.TeilnehmerID)) AND (taz.GültigkeitszeitraumVon IS NULL OR taz.GültigkeitszeitraumVon < @StichtagNext) AND (taz.GültigkeitszeitraumBis IS NULL OR taz.GültigkeitszeitraumBis >= @Stichtag) AND taz.TechDatenGeloescht = 0 AND taz.HatRegelarbeitszeit = 0 ORDER BY taz.FirmaID, taz.AuftragID, CASE WHEN taz.GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, taz.GültigkeitszeitraumVon) as abz " }, SQLField = "STUFF(REPLACE((SELECT ';'+convert(char(10),azt.Ausnahmedatum,104)+': '+convert(char(5),azt.AusnahmeZeitVon,108)+' - '+convert(char(5),azt.AusnahmeZeitBis,108) FROM [QBASE].[ArbeitszeitenTage] as azt WHERE azt.IstAusnahme = 1 AND azt.TechDatenGeloescht = 0 AND azt.ArbeitszeitID = abz.ID FOR XML PATH ('')),';',CHAR(13)+CHAR(10)),1,2,'')", SortOrder = 4790)]
		public string Ausnahmen {
			get; set;
		}
		#endregion
	}
}
