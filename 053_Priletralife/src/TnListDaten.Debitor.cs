/*
 * Declares the customer-side (Kostenträger) and order (Auftrag) columns of this partial class,
 * each as a property tagged with CustomData that holds its display name, category, SQL select
 * expression and the chain of LEFT OUTER JOINs needed to reach it. Plain properties receive one
 * value each. Computed properties build display strings from sibling properties whose SQLField
 * aliases match their names, and their Combine lists name those siblings. Joins reach the debtor
 * firm through QCASH.AuftraegeDebitoren. From there they reach its correspondence address, the
 * contact person linked to that firm, and that person's main address. SortOrder rises by 10 per
 * property, from 4380 to 4680, in declaration order.
 */
using System;
using Raldero.Types;

namespace Priletra.life;

public partial class TnListDaten : ITnListDaten, IDisposable
{
/// <summary>
/// The order join puts the TechdatenGeloescht and TechdatenArchiviert filters in the ON clause
/// rather than in a WHERE. A deleted or archived order therefore yields NULL order columns but
/// keeps the row. The same join text is repeated verbatim in the next three attributes under alias
/// auf, so any edit to it has to be copied to all four.
/// </summary>
[CustomData(Name = "gesetzliche Grundlage",UseStichtag = true, Kategorie="Stammdaten Auftrag", SQLField = "auf.GesetzlicheGrundlage", JOIN = ["TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 "], SortOrder = 4380)]
public string AuftragGG { get; set; }

/// <summary>
/// Same auf join as AuftragGG. Only the selected column differs, so both properties read from one
/// order row.
/// </summary>
[CustomData(Name = "Leistungsbeschreibung", UseStichtag = true, Kategorie="Stammdaten Auftrag", SQLField = "auf.Leistungsbeschreibung", JOIN = ["TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 "], SortOrder = 4390)]
public string Leistungsbeschreibung { get; set; }

/// <summary>
/// AnzahlTnMax maps to double? so that a missing order from the outer join, or a NULL column, gives
/// null instead of 0.
/// </summary>
[CustomData(Name = "max. Teilnehmeranzahl", Titel = "max. Tn",UseStichtag = true, Kategorie = "Stammdaten Auftrag", SQLField = "auf.AnzahlTnMax", JOIN = ["TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 "], SortOrder = 4400)]
public double? AuftragTnMax { get; set; }

/// <summary>
/// Nullable for the same reason as AuftragTnMax. Nothing here checks that the minimum is at most
/// the maximum.
/// </summary>
[CustomData(Name = "min. Teilnehmeranzahl", Titel = "min. Tn",UseStichtag = true, Kategorie = "Stammdaten Auftrag", SQLField = "auf.AnzahlTnMin", JOIN = ["TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 "], SortOrder = 4410)]
public double? AuftragTnMin { get; set; }

#region CUSTOM DATA
/// <summary>
/// Two-step lookup. tv.DebitorID points at a QCASH.AuftraegeDebitoren row, and that row's own
/// DebitorID points at the firm in QBASE.FirmenBase. Both joins are outer, so a missing link at
/// either step leaves DName null.
/// </summary>
[CustomData(Name = "Kostenträger", UseStichtag = true, SQLField = "dfb.Anzeigename", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN QBASE.FirmenBase as dfb ON dfb.ID = deb.DebitorID "], SortOrder = 4420)]
public string DName { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// The SQL selects two aliased columns, DStrasseOH and DHausnummer, which match the two settable
/// properties below. Combine names them as the inputs of this getter. Example: "Hauptstr." and "5"
/// give "Hauptstr. 5". If the number is null, interpolation yields "Hauptstr. " and Trim leaves
/// "Hauptstr.". If both are null, the result is an empty string rather than null.
/// </summary>
[CustomData(Name = "Straße mit Haus-Nr.", Titel="Straße mit Haus-Nr. (Kostenträger)", Combine = ["DStrasseOH", "DHausnummer"], UseStichtag = true, Kategorie = "Kostenträger der Maßnahme", SQLField = "dad.AnschriftStrasse as DStrasseOH,dad.AnschriftHausNr as DHausnummer", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID "], SortOrder = 4430)]
public string DStrasse => $"{DStrasseOH} {DHausnummer}".Trim();
#endregion

#region CUSTOM DATA
/// <summary>
/// The subquery dad keeps only undeleted addresses flagged IstKorrespondenzanschrift = 1 and joins
/// them to the firm via FirmaId = deb.DebitorID. A firm without such an address gives null. The dad
/// join text is repeated identically in every firm-address attribute down to the Bundesland one, so
/// all of them must stay in step.
/// </summary>
[CustomData(Name = "Straße ohne Haus-Nr.", Titel="Straße ohne Haus-Nr. (Kostenträger)", SQLField = "dad.AnschriftStrasse", UseStichtag = true, Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID "], SortOrder = 4440)]
public string DStrasseOH { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Also read by DStrasse, together with DStrasseOH, through its own aliased SQL expression.
/// </summary>
[CustomData(Name = "Hausnummer", Titel="Hausnummer (Kostenträger)", UseStichtag = true, SQLField = "dad.AnschriftHausNr", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID "], SortOrder = 4450)]
public string DHausnummer { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Uses the same dad correspondence-address subquery as the street properties, so all firm address
/// parts come from one address row.
/// </summary>
[CustomData(Name = "Zustellzusatz", Titel="Zustellzusatz (Kostenträger)", UseStichtag = true, SQLField = "dad.AnschriftZustellzusatz", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID "], SortOrder = 4460)]
public string DZustellzusatz { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Postal code is held as a string, so leading zeros in the stored value are kept as they are.
/// </summary>
[CustomData(Name = "Postleitzahl", Titel="Plz (Kostenträger)", UseStichtag = true, SQLField = "dad.AnschriftPlz", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID "], SortOrder = 4470)]
public string DPostleitzahl { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Same dad row as the other firm address fields. A null here means either no correspondence
/// address or an empty column.
/// </summary>
[CustomData(Name = "Ort", Titel="Ort (Kostenträger)", UseStichtag = true, SQLField = "dad.AnschriftOrt", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID "], SortOrder = 4480)]
public string DOrt { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Adds a fourth join from the correspondence address's BundeslandID to Common.Bundeslaender under
/// alias bldb. The alias differs from blda, used for the contact person's state, so both state
/// columns can be selected together without an alias clash.
/// </summary>
[CustomData(Name = "Bundesland", Titel="Bundesland (Kostenträger)", UseStichtag = true, SQLField = "bldb.Name", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID ", "LEFT OUTER JOIN Common.Bundeslaender as bldb on bldb.ID = dad.BundeslandID "], SortOrder = 4490)]
public string DBundesland { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// The contact person join dap matches on both tv.DebitorAnsprechpartnerID and KontakteId =
/// deb.DebitorID. A contact person stored on the row but not belonging to the same debtor firm
/// therefore yields null names. Deleted persons are filtered inside the subquery. Example: Anrede
/// "Frau", Titel null, Vorname "Eva", Nachname "Beispiel". The pairs trim to "Frau" and "Eva
/// Beispiel", giving "Frau Eva Beispiel". With all parts empty, the result is an empty string.
/// </summary>
[CustomData(Name = "AP Anrede Titel Vorname Nachname", Titel = "Ansprechpartner (Kostenträger)", ToolTip = "Anrede Titel Vorname und Nachname des Ansprechpartners beim Kostenträger", Combine = ["DAPAnrede", "DAPTitel", "DAPVorname", "DAPNachname"], UseStichtag = true, Kategorie = "Kostenträger der Maßnahme", SQLField = "dap.NameAnrede AS DAPAnrede, dap.NameTitel AS DAPTitel, dap.NameVorname AS DAPVorname, dap.NameNachname AS DAPNachname", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4500)]
public string DAPAnredeTitelVornameNachname => $"{$"{DAPAnrede} {DAPTitel}".Trim()} {$"{DAPVorname} {DAPNachname}".Trim()}".Trim();
#endregion

#region CUSTOM DATA
/// <summary>
/// Example: Nachname "Beispiel" and Vorname "Eva" give "Beispiel, Eva". With Nachname blank, the
/// result is just the Vorname. If Vorname is null, empty or whitespace, the raw DAPNachname is
/// returned untrimmed, and it may be null. Unlike the other name getters, this one can therefore
/// return null.
/// </summary>
[CustomData(Name = "AP Nachname, Vorname", Titel = "Ansprechpartner (Kostenträger)", ToolTip = "Vorname und Nachname des Ansprechpartners beim Kostenträger", Combine = ["DAPNachname", "DAPVorname"], UseStichtag = true, SQLField = "dap.NameNachname as DAPNachname,dap.NameVorname as DAPVorname", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4510)]
public string DAPNachnameVorname => !string.IsNullOrWhiteSpace(DAPVorname) ? !string.IsNullOrWhiteSpace(DAPNachname) ? $"{DAPNachname}, {DAPVorname}" : DAPVorname : DAPNachname;
#endregion

#region CUSTOM DATA
/// <summary>
/// Example: Vorname null and Nachname "Beispiel" give " Beispiel", which Trim reduces to
/// "Beispiel". Missing parts never leave stray spaces at the ends.
/// </summary>
[CustomData(Name = "AP Vorname Nachname", Titel = "Ansprechpartner (Kostenträger)", ToolTip = "Vorname und Nachname des Ansprechpartners beim Kostenträger", Combine = ["DAPNachname", "DAPVorname"], UseStichtag = true, SQLField = "dap.NameNachname as DAPNachname,dap.NameVorname as DAPVorname", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4520)]
public string DAPVornameNachname => $"{DAPVorname} {DAPNachname}".Trim();
#endregion

#region CUSTOM DATA
/// <summary>
/// Example: "Herr" and "Beispiel" give "Herr Beispiel". With Anrede null, only "Beispiel" remains
/// after Trim.
/// </summary>
[CustomData(Name = "AP Anrede Nachname", Titel = "Ansprechpartner (Kostenträger)", ToolTip = "Anrede und Nachname des Ansprechpartners beim Kostenträger",Combine = ["DAPAnrede", "DAPNachname"], UseStichtag = true, SQLField = "dap.NameAnrede as DAPAnrede,dap.NameNachname as DAPNachname", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4530)]
public string DAPAnredeNachname => $"{DAPAnrede} {DAPNachname}".Trim();
#endregion

#region CUSTOM DATA
/// <summary>
/// Combine lists Anrede, Nachname, Vorname, but the getter outputs Anrede, then Vorname, then
/// Nachname. The inner pair is trimmed first, so a missing Vorname leaves one space: "Frau" +
/// "Beispiel" gives "Frau Beispiel".
/// </summary>
[CustomData(Name = "AP Anrede Vorname Nachname", Titel = "Ansprechpartner (Kostenträger)", ToolTip = "Anrede Vorname und Nachname des Ansprechpartners beim Kostenträger", Combine = ["DAPAnrede", "DAPNachname", "DAPVorname"], UseStichtag = true, SQLField = "dap.NameAnrede as DAPAnrede,dap.NameNachname as DAPNachname,dap.NameVorname as DAPVorname", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4540)]
public string DAPAnredeVornameNachname => $"{DAPAnrede} {$"{DAPVorname} {DAPNachname}".Trim()}".Trim();
#endregion

#region CUSTOM DATA
/// <summary>
/// Reads the Abteilung column of the dap person row. Like every dap field, it is null when the
/// contact person does not belong to the debtor firm.
/// </summary>
[CustomData(Name = "AP Org.-Zeichen", ToolTip = "Organisationszeichen des Ansprechpartners beim Kostenträger", UseStichtag = true, SQLField = "dap.Abteilung", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4550)]
public string DAPAbteilung { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Plain column. It is also read by each composed contact-name getter above, which select it under
/// the same DAPVorname alias.
/// </summary>
[CustomData(Name = "AP Vorname", ToolTip = "Vorname des Ansprechpartners beim Kostenträger",  UseStichtag = true, SQLField = "dap.NameVorname", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4560)]
public string DAPVorname { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Plain column, and an input to every composed contact-name getter. DAPNachnameVorname may return
/// it unchanged, including null.
/// </summary>
[CustomData(Name = "AP Nachname", ToolTip = "Nachname des Ansprechpartners beim Kostenträger", UseStichtag = true, SQLField = "dap.NameNachname", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4570)]
public string DAPNachname { get; set; }
#endregion


#region CUSTOM DATA
/// <summary>
/// Plain column, read by the three getters that begin with the salutation.
/// </summary>
[CustomData(Name = "AP Anrede", ToolTip = "Anrede des Ansprechpartners beim Kostenträger", UseStichtag = true, SQLField = "dap.NameAnrede", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4580)]
public string DAPAnrede { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Only DAPAnredeTitelVornameNachname uses the title. The other name formats leave it out.
/// </summary>
[CustomData(Name = "AP Titel", ToolTip = "Titel des Ansprechpartners beim Kostenträger", UseStichtag = true, SQLField = "dap.NameTitel", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID "], SortOrder = 4590)]
public string DAPTitel { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Adds a further subquery dpa. It holds the contact person's undeleted addresses flagged
/// IstHauptanschrift = 1 and is joined on PersonID = dap.ID. These are the main address of the
/// person, not the firm's correspondence address. Trimming works as in DStrasse: street "Ring" with
/// no number gives "Ring".
/// </summary>
[CustomData(Name = "AP Straße mit Haus-Nr.", Combine = ["DAPStrasseOH", "DAPHausnummer"], UseStichtag = true, Kategorie = "Kostenträger der Maßnahme", SQLField = "dpa.AnschriftStrasse as DAPStrasseOH,dpa.AnschriftHausNr as DAPHausnummer", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4600)]
public string DAPStrasse => $"{DAPStrasseOH} {DAPHausnummer}".Trim();
#endregion

#region CUSTOM DATA
/// <summary>
/// The four-join chain, ending in dpa, is repeated verbatim through the telephone properties. Keep
/// every copy identical when editing.
/// </summary>
[CustomData(Name = "AP Straße ohne Haus-Nr.", UseStichtag = true, SQLField = "dpa.AnschriftStrasse", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4610)]
public string DAPStrasseOH { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Also selected under alias DAPHausnummer by the combined street expression, which feeds
/// DAPStrasse.
/// </summary>
[CustomData(Name = "AP Hausnummer",UseStichtag = true, SQLField = "dpa.AnschriftHausNr", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4620)]
public string DAPHausnummer { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// From the same dpa main-address row as the street fields.
/// </summary>
[CustomData(Name = "AP Zustellzusatz",UseStichtag = true, SQLField = "dpa.AnschriftZustellzusatz", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4630)]
public string DAPZustellzusatz { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// The column title is "Plz" alone, without the "(Kostenträger)" suffix that the firm-address
/// titles carry.
/// </summary>
[CustomData(Name = "AP Postleitzahl", Titel="Plz", UseStichtag = true, SQLField = "dpa.AnschriftPlz", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4640)]
public string DAPPostleitzahl { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Null when there is no contact person, a person from another firm, or no undeleted main address.
/// </summary>
[CustomData(Name = "AP Ort", UseStichtag = true, SQLField = "dpa.AnschriftOrt", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4650)]
public string DAPOrt { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Joins dpa.BundeslandID to Common.Bundeslaender under alias blda, kept separate from the firm's
/// bldb.
/// </summary>
[CustomData(Name = "AP Bundesland", UseStichtag = true, SQLField = "blda.Name", Kategorie = "Kostenträger der Maßnahme", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID ", "LEFT OUTER JOIN Common.Bundeslaender as blda on blda.ID = dpa.BundeslandID "], SortOrder = 4660)]
public string DAPBundesland { get; set; }
#endregion


#region CUSTOM DATA
/// <summary>
/// The telephone number comes from the contact person's main address row dpa, not from the person
/// row dap. A person without such an address therefore has no number here.
/// </summary>
[CustomData(Name = "AP Telefon 1", UseStichtag = true, Kategorie = "Kostenträger der Maßnahme", SQLField = "dpa.KommunikationTelefon1", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4670)]
public string DAPTelefon1 { get; set; }
#endregion

#region CUSTOM DATA
/// <summary>
/// Same dpa source as DAPTelefon1, and the last SortOrder in the block at 4680.
/// </summary>
[CustomData(Name = "AP Telefon 2", UseStichtag = true, Kategorie = "Kostenträger der Maßnahme", SQLField = "dpa.KommunikationTelefon2", JOIN = ["TV", "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ", "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ", "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID "], SortOrder = 4680)]
public string DAPTelefon2 { get; set; }
#endregion
}
