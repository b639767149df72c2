/*
 * Defines report columns for leave balances and for the address of the contact in
 * tv.BetreuungKontaktID, each through a CustomData attribute that holds a T-SQL expression, its
 * joins and display settings. Plain properties take one SQL value each. RestUrlaubZR, RestUrlaub
 * and MBStrasse have no setter: their SQLField returns several aliased columns, named again in
 * Combine, and the getter builds the result from the sibling properties of those names. Every
 * leave expression is tied to tv and to @Stichtag or @StichtagNext. Urlaub rows with Richtung = 0
 * count as entitlement and rows with Richtung = 1 as leave booked as a period.
 */
using System;

namespace Priletra.life
{
   public partial class TnListDaten : Raldero.Types.ITnListDaten, IDisposable
   {
      [Raldero.Types.CustomData(Name = "Resturlaub", Titel = "Resturlaub", Width = 50, StringFormat = "F1", UseStichtag = true
      , ToolTip = "Der bis zum Stichtag im aktuellen Anspruchszeitraum noch nicht genommene Urlaub"
      , Combine = new string[] { "UrlaubGenommenZR", "UrlaubGenemigtZR" }
      , SQLField = "ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END) FROM (SELECT awt.TeilnahmeverlaufID,SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub FROM (SELECT awt.Datum,MAX(awt.LetzteAenderung) as LetzteAenderung FROM ZALLELIO.AnwesenheitTn as awt WHERE awt.TeilnahmeverlaufID = tv.ID AND awt.Datum >= uzr.ZeitraumVon AND awt.Datum < @StichtagNext GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z JOIN ZALLELIO.AnwesenheitTn as awt ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid) JOIN (SELECT TOP(1) tv.ID,Auftraege.MandantenID AS MandantID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID UNION ALL SELECT TOP(1) tv.ID,MandantenMitarbeiter.MandantenId as MandantID FROM QBASE.MandantenMitarbeiter WHERE MandantenMitarbeiter.ID = ps.ID) as mid ON tv.ID = mid.ID LEFT OUTER JOIN QBASE.Feiertage as ft ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1 WHERE ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND NOT EXISTS (SELECT 1 FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (FirmaID IS NULL OR EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage WHERE ArbeitszeitID = Arbeitszeiten.ID AND ArbeitszeitenTage.TechDatenGeloescht = 0)) AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)))) OR (EXISTS (SELECT 1 FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR (IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT 1 FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT ID FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum) GROUP BY awt.TeilnahmeverlaufID) as u FULL OUTER JOIN (SELECT PersonID,SUM(Urlaub) as Urlaub FROM (SELECT PersonID,(CASE WHEN (Tage2 IS NULL) THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @StichtagNext) > DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) ELSE DATEDIFF(day, ZeitraumVon, @StichtagNext) END) ELSE (CASE WHEN (Tage+0.0) > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) ELSE (Tage+0.0) END) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @StichtagNext) > DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) ELSE DATEDIFF(day, ZeitraumVon, @StichtagNext) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) ELSE Tage2 END) END) END) as Urlaub FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0  AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumBis >= uzr.ZeitraumVon AND ZeitraumVon < @StichtagNext) as x GROUP BY PersonID) as u2 ON u.TeilnahmeverlaufID = u2.PersonID WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0) as UrlaubGenommenZR, uzr.Tage as UrlaubGenemigtZR"
      , Kategorie = "Arbeitszeiten/Urlaub"
      , JOIN = new string[] { "TV"
         , "OUTER APPLY (SELECT TOP(1) ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMassnahmen as asm WHERE asm.AuftragID = tv.AuftragID AND asm.IstUrlaubSchlüssel = 1 UNION ALL SELECT TOP(1) asm.ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMandanten as asm JOIN QBASE.MandantenMitarbeiter as mmi ON mmi.MandantenId = asm.MandantID WHERE mmi.ID = tv.TeilnehmerID AND asm.IstUrlaubSchlüssel = 1) as awk "
         , "LEFT OUTER JOIN (SELECT Teilnahmeverlauf.ID" +
         ", MIN(ISNULL(Urlaub.ZeitraumVon, DATEFROMPARTS(YEAR(@Stichtag), 1, 1))) as ZeitraumVon" +
         ", MAX(ISNULL(Urlaub.ZeitraumBis, DATEFROMPARTS(YEAR(@Stichtag), 12, 31))) as ZeitraumBis" +
         ", SUM(CASE WHEN Urlaub.ID IS NULL THEN 0.0 WHEN Tage2 IS NULL THEN Tage + 0.0 ELSE Tage2 END) as Tage" +
         " FROM QBASE.Teilnahmeverlauf LEFT OUTER JOIN QBASE.Urlaub ON Urlaub.PersonID = Teilnahmeverlauf.ID AND Urlaub.TechDatenGeloescht = 0 AND Richtung = 0 AND Urlaub.ZeitraumVon < @StichtagNext AND Urlaub.ZeitraumBis >= @Stichtag WHERE Teilnahmeverlauf.TechDatenGeloescht = 0" +
         " GROUP BY Teilnahmeverlauf.ID) as uzr ON uzr.ID = tv.ID "
      }
      , SortOrder = 4830)]
      public double? RestUrlaubZR
      {
         // UrlaubGenemigtZR and UrlaubGenommenZR are the aliases that SQLField produces and
         // Combine lists.
         get
         {
            // No entitlement gives null rather than a negative balance, and missing taken leave
            // counts as 0. Example: 25.0 granted and 7.5 taken gives 17.5, and 25.0 with taken
            // null gives 25.0.
            return (this.UrlaubGenemigtZR != null) ? (this.UrlaubGenemigtZR - (this.UrlaubGenommenZR == null ? 0.0 : this.UrlaubGenommenZR)) : (double?)null;
         }
      }

      [Raldero.Types.CustomData(Name = "Urlaubsanspruch (gesamt)", Titel = "Anspruch", Width = 50, StringFormat = "F1", UseStichtag = true
      , ToolTip = "Der bis zum Stichtag erhaltene Urlaubsanspruch"
      , SQLField = "ISNULL((SELECT SUM(CASE WHEN (Tage2 IS NULL) THEN (Tage+0.0) ELSE Tage2 END) as Tage FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 and Richtung = 0 AND PersonID = tv.ID AND ZeitraumVon < @StichtagNext GROUP BY PersonID), 0)"
      , Kategorie = "Arbeitszeiten/Urlaub"
      , JOIN = new string[] { "TV" }
      , SortOrder = 4840)]
      public double? UrlaubGenemigt { get; set; }

      [Raldero.Types.CustomData(Name = "Urlaubstage (gesamt)", Titel = "Urlaub", Width = 50, StringFormat = "F1", UseStichtag = true
      , ToolTip = "Der bis zum Stichtag genommene Urlaub"
      , SQLField = "ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END) FROM (SELECT awt.TeilnahmeverlaufID,SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub FROM (SELECT awt.Datum,MAX(awt.LetzteAenderung) as LetzteAenderung FROM ZALLELIO.AnwesenheitTn as awt WHERE awt.TeilnahmeverlaufID = tv.ID AND awt.Datum < @StichtagNext GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z JOIN ZALLELIO.AnwesenheitTn as awt ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid)JOIN (SELECT TOP(1) tv.ID,Auftraege.MandantenID AS MandantID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID UNION ALL SELECT TOP(1) tv.ID,MandantenMitarbeiter.MandantenId as MandantID FROM QBASE.MandantenMitarbeiter WHERE MandantenMitarbeiter.ID = ps.ID) as mid ON tv.ID = mid.ID LEFT OUTER JOIN QBASE.Feiertage as ft ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1 WHERE ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND NOT EXISTS (SELECT ID FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (FirmaID IS NULL OR EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage WHERE ArbeitszeitID = Arbeitszeiten.ID AND ArbeitszeitenTage.TechDatenGeloescht = 0)) AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)))) OR (EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR (IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT ID FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum) GROUP BY awt.TeilnahmeverlaufID) as u FULL OUTER JOIN (SELECT PersonID,SUM(CASE WHEN (Tage2 IS NULL) THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, ZeitraumVon, @StichtagNext) ELSE (Tage+0.0) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, ZeitraumVon, @StichtagNext) ELSE Tage2 END) END) as Urlaub FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0  AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumVon < @StichtagNext GROUP BY PersonID) as u2 ON u.TeilnahmeverlaufID = u2.PersonID WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0)",
      Kategorie = "Arbeitszeiten/Urlaub",
      JOIN = new string[] { "TV"
         , "OUTER APPLY (SELECT TOP(1) ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMassnahmen as asm WHERE asm.AuftragID = tv.AuftragID AND asm.IstUrlaubSchlüssel = 1 UNION ALL SELECT TOP(1) asm.ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMandanten as asm JOIN QBASE.MandantenMitarbeiter as mmi ON mmi.MandantenId = asm.MandantID WHERE mmi.ID = tv.TeilnehmerID AND asm.IstUrlaubSchlüssel = 1) as awk "
      }
      , SortOrder = 4850)]
      public double? UrlaubGenommen { get; set; }

      /// <summary>
      /// SQLField returns two columns. UrlaubGenommen repeats the whole-history expression of the
      /// taken-leave column, and UrlaubGenemigt repeats the entitlement expression, so the getter
      /// can work out the balance from a single query. The uzr join is declared here as well,
      /// although neither of these aliases reads it.
      /// </summary>
      [Raldero.Types.CustomData(Name = "Resturlaub (gesamt)", Titel = "Resturlaub", Width = 50, StringFormat = "F1", UseStichtag = true
      , ToolTip = "Der bis zum Stichtag noch nicht genommene Urlaub"
      , Combine = new string[] { "UrlaubGenommen", "UrlaubGenemigt" }
      , SQLField = "ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END) FROM (SELECT awt.TeilnahmeverlaufID,SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub FROM (SELECT awt.Datum,MAX(awt.LetzteAenderung) as LetzteAenderung FROM ZALLELIO.AnwesenheitTn as awt WHERE awt.TeilnahmeverlaufID = tv.ID AND awt.Datum < @StichtagNext GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z JOIN ZALLELIO.AnwesenheitTn as awt ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid)JOIN (SELECT TOP(1) tv.ID,Auftraege.MandantenID AS MandantID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID UNION ALL SELECT TOP(1) tv.ID,MandantenMitarbeiter.MandantenId as MandantID FROM QBASE.MandantenMitarbeiter WHERE MandantenMitarbeiter.ID = ps.ID) as mid ON tv.ID = mid.ID LEFT OUTER JOIN QBASE.Feiertage as ft ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1 WHERE ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND NOT EXISTS (SELECT ID FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (FirmaID IS NULL OR EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage WHERE ArbeitszeitID = Arbeitszeiten.ID AND ArbeitszeitenTage.TechDatenGeloescht = 0)) AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)))) OR (EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR (IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis))) AND NOT EXISTS (SELECT ID FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum) GROUP BY awt.TeilnahmeverlaufID) as u FULL OUTER JOIN (SELECT PersonID,SUM(CASE WHEN (Tage2 IS NULL) THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, ZeitraumVon, @StichtagNext) ELSE (Tage+0.0) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, ZeitraumVon, @StichtagNext) ELSE Tage2 END) END) as Urlaub FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0  AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumVon < @StichtagNext GROUP BY PersonID) as u2 ON u.TeilnahmeverlaufID = u2.PersonID WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0) as UrlaubGenommen, ISNULL((SELECT SUM(CASE WHEN (Tage2 IS NULL) THEN (Tage+0.0) ELSE Tage2 END) as Tage FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 and Richtung = 0 AND PersonID = tv.ID AND ZeitraumVon < @StichtagNext GROUP BY PersonID), 0) as UrlaubGenemigt"
      , Kategorie = "Arbeitszeiten/Urlaub"
      , JOIN = new string[] { "TV"
         , "OUTER APPLY (SELECT TOP(1) ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMassnahmen as asm WHERE asm.AuftragID = tv.AuftragID AND asm.IstUrlaubSchlüssel = 1 UNION ALL SELECT TOP(1) asm.ID as keyid FROM ZALLELIO.AnwesenheitsschluesselMandanten as asm JOIN QBASE.MandantenMitarbeiter as mmi ON mmi.MandantenId = asm.MandantID WHERE mmi.ID = tv.TeilnehmerID AND asm.IstUrlaubSchlüssel = 1) as awk "
         , "LEFT OUTER JOIN (SELECT Teilnahmeverlauf.ID" +
         ", MIN(ISNULL(Urlaub.ZeitraumVon, DATEFROMPARTS(YEAR(@Stichtag), 1, 1))) as ZeitraumVon" +
         ", MAX(ISNULL(Urlaub.ZeitraumBis, DATEFROMPARTS(YEAR(@Stichtag), 12, 31))) as ZeitraumBis" +
         ", SUM(CASE WHEN Urlaub.ID IS NULL THEN 0.0 WHEN Tage2 IS NULL THEN Tage + 0.0 ELSE Tage2 END) as Tage" +
         " FROM QBASE.Teilnahmeverlauf LEFT OUTER JOIN QBASE.Urlaub ON Urlaub.PersonID = Teilnahmeverlauf.ID AND Urlaub.TechDatenGeloescht = 0 AND Richtung = 0 AND " +
         "Urlaub.ZeitraumVon < @StichtagNext AND Urlaub.ZeitraumBis >= @Stichtag WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 GROUP BY Teilnahmeverlauf.ID) as uzr ON uzr.ID = tv.ID "
      }
      , SortOrder = 4860)]
      public double? RestUrlaub
      {
         // Reads the two sibling properties that carry the Combine aliases.
         get
         {
            // Works like RestUrlaubZR, but over the whole history up to the Stichtag. Example:
            // 60.0 granted and 52.5 taken gives 7.5. If UrlaubGenemigt is null the result is null
            // even when leave has been taken.
            return (this.UrlaubGenemigt != null) ? (this.UrlaubGenemigt - (this.UrlaubGenommen == null ? 0.0 : this.UrlaubGenommen)) : (double?)null;
         }
      }

      /// <summary>
      /// Shows the Anzeigename of the FirmenBase row that tv.BetreuungKontaktID points to. Because
      /// the join is an outer join, the value is null when no contact is set.
      /// </summary>
      [Raldero.Types.CustomData(Name = "Maßnahmebetreuung", UseStichtag = true
          , SQLField = "mbf.Anzeigename", Kategorie = "Maßnahmebetreuung", JOIN = new string[] { "TV", "LEFT OUTER JOIN QBASE.FirmenBase as mbf ON mbf.ID = tv.BetreuungKontaktID " }
          , SortOrder = 4870)]
      public string MBName { get; set; }

      /// <summary>
      /// Yields street and house number as separate aliases, so the getter can join them. The
      /// address join keeps only undeleted correspondence addresses. If a company has more than
      /// one, the row for tv is repeated once per address.
      /// </summary>
      [Raldero.Types.CustomData(Name = "Straße mit Haus-Nr.", UseStichtag = true, Titel = "Straße mit Haus-Nr. (Maßnahmebetreuung)"
          , Kategorie = "Maßnahmebetreuung", Combine = new string[] { "MBStrasseOH", "MBHausnummer" }
          , SQLField = "mba.AnschriftStrasse as MBStrasseOH,mba.AnschriftHausNr as MBHausnummer", JOIN = new string[] { "TV"
            , "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID " }
          , SortOrder = 4880)]
      public string MBStrasse
      {
         // The getter builds its value from MBStrasseOH and MBHausnummer instead of storing a
         // value.
         get
         {
            // In C#, concatenating null gives an empty string, and Trim removes the separating
            // space when one part is missing. A street with no number gives just the street, and
            // both null gives "".
            return (this.MBStrasseOH + " " + this.MBHausnummer).Trim();
         }
      }

      /// <summary>
      /// Uses the same correspondence-address join as MBStrasse, with the same alias mba, so the
      /// two columns match when they are shown together.
      /// </summary>
      [Raldero.Types.CustomData(Name = "Straße ohne Haus-Nr.", UseStichtag = true
        , Titel = "Straße ohne Haus-Nr. (Maßnahmebetreuung)", SQLField = "mba.AnschriftStrasse", Kategorie = "Maßnahmebetreuung", JOIN = new string[] { "TV"
            , "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID " }
        , SortOrder = 4890)]
      public string MBStrasseOH { get; set; }

      /// <summary>
      /// Shows only the house number from the correspondence address. Because of the outer join, it
      /// is null when the contact has no such address.
      /// </summary>
      [Raldero.Types.CustomData(Name = "Hausnummer", UseStichtag = true
        , Titel = "Hausnummer (Maßnahmebetreuung)", SQLField = "mba.AnschriftHausNr", Kategorie = "Maßnahmebetreuung", JOIN = new string[] { "TV"
            , "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID " }
        , SortOrder = 4900)]
      public string MBHausnummer { get; set; }

      /// <summary>
      /// Shows the delivery addition (Zustellzusatz) from the same correspondence address. Because
      /// of the outer join, it is null when there is no contact or no matching address.
      /// </summary>
      [Raldero.Types.CustomData(Name = "Zustellzusatz", UseStichtag = true
        , Titel = "Zustellzusatz (Maßnahmebetreuung)", SQLField = "mba.AnschriftZustellzusatz", Kategorie = "Maßnahmebetreuung", JOIN = new string[] { "TV"
            , "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID " }
        , SortOrder = 4910)]
      public string MBZustellzusatz { get; set; }
   }
}
