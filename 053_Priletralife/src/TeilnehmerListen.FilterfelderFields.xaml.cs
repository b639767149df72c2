/*
 * Turns the configured custom filter fields (Enumerations.Listings.Filterfelder) into column
 * definitions for the list page and appends them to the caller's plist. Each field is filtered by
 * the list-kind flags and its InListenSichtbar setting. It then gets a CustomDataAttribute whose
 * SQLField is a correlated subquery reading the stored entry, with a converter and column type
 * chosen by Datentyp. Range-typed fields are split into two or three entries that share one SQL
 * expression and differ in the converter parameter and the second value of Parameter. Link-typed
 * fields wrap the entry in a lookup that resolves it as an ID to display text.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Microsoft.WindowsAPICodePack.Shell;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Filtersyntax;
using Priletra.life.Infrastructure.Services;
using Priletra.life.ValueConverter;
using Raldero.Components.Converters;
using Raldero.Components.CustomControls;
using Raldero.Components.Dataeditor;
using Raldero.Components.Dataeditor.CustomControls;
using Raldero.Components.Utils;
using Ql.Emaw.Core;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Services;
using Raldero.Infrastructure.Services.Services.FilterParser;
using Raldero.Types;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für Teilnehmerlisten.xaml
/// </summary>
public partial class TeilnehmerListen : BasePage
{
    private void GetFilterfelderFields(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, PropertyInfo psffprop, bool club, bool @base, bool fact)
    {
        // Pre-incremented for each included field, so the first field gets SortOrder 10001, the
        // next 10002, and so on. Only attkey receives a SortOrder; the extra Von/Bis attributes
        // built in the range cases leave it unset.
        int sortingorder = 10_000;
        // Sorts by Feldname and falls back to Bezeichnung when Feldname is null. A field with
        // Feldname "A" and Bezeichnung "Z" therefore sorts under "A".
        foreach (var ff in Enumerations.Listings.Filterfelder.OrderBy(x => x.Feldname ?? x.Bezeichnung))
        {
            // fact admits fields flagged as Teilnehmer or Fall filters, @base admits Mitarbeiter
            // filters and club admits Mitglieder filters. A field matching several flags is still
            // added only once, because the test is a single OR.
            if (((ff.IstTeilnehmerfilter || ff.IstFallfilter) && fact) || (ff.IstMitarbeiterfilter && @base) || (ff.IstMitgliederfilter && club))
            {
                // Fields that match a flag but are not visible in lists produce no entry and do
                // not advance sortingorder.
                if (ff.InListenSichtbar)
                {
                    // For ID 42 this gives "psff42". The range parts append "von" or "bis" to it
                    // ("psff42von", "psff42bis") so that every column has its own select name.
                    var ffid = "psff" + ff.ID;
                    // Titel prefers a non-blank Kurzname. If there is none and Bezeichnung has 50
                    // or more characters, it uses Feldname, or Bezeichnung passed through
                    // TrimString(50) when Feldname is null; shorter Bezeichnungen are used
                    // unchanged. The SQL picks the first non-blank Eintrag for the field, either
                    // on the person itself (no TeilnahmeverlaufID) or on row tv when the person is
                    // in QBASE.MandantenMitarbeiter. UNION ALL adds the field's StandardWert with
                    // ord 2, so ORDER BY ord lets a stored entry win over the default. The
                    // subquery uses the aliases ps and tv, which the surrounding query must
                    // supply.
                    var attkey = new CustomDataAttribute()
                    {
                        SortOrder = ++sortingorder,
                        Name = ff.Bezeichnung,
                        Titel = !string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung,
                        ToolTip = ff.Bezeichnung,
                        UseStichtag = true,
                        UniqueSelectName = ffid,
                        Kategorie = "Personenabhängige Merkmale",
                        SQLField = string.Format("(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE ((fftn.PersonID = ps.ID AND fftn.TeilnahmeverlaufID IS NULL) OR (fftn.TeilnahmeverlaufID = tv.ID AND ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter))) AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {0}) as _ ORDER BY ord)", ff.ID),
                        JOIN = new string[] { "TV" }
                    };
                    // A null DatentypIsLink counts as not a link, so such fields take this branch.
                    if (ff.DatentypIsLink != true)
                    {
                        // Any Datentyp without a case here keeps no converter and no
                        // ColumnValueType, and falls through to the single generic entry at the
                        // end.
                        switch (ff.Datentyp)
                        {
                            // Uses the inverted instance of NullToBooleanConverter, and the column
                            // is typed as nullable bool.
                            case 12: //Checkbox
                                attkey.Converter = NullToBooleanConverter.InstanceInvert;
                                attkey.ColumnValueType = typeof(Boolean?);
                                break;
                            // Also exposed as a nullable bool column, but the stored string is
                            // converted by StringToBoolConverter.
                            case 2: //Eintrag/Liste
                                attkey.Converter = StringToBoolConverter.Instance;
                                attkey.ColumnValueType = typeof(Boolean?);
                                break;
                            // The three date cases share StringToDateConverter and differ only in
                            // format: "d" is the short date, "t" the short time and "g" the short
                            // date with short time.
                            case 5: //Datum
                                attkey.Converter = StringToDateConverter.Instance;
                                attkey.StringFormat = "{0:d}";
                                attkey.ColumnValueType = typeof(DateTime?);
                                break;
                            case 6: //Datum/Uhrzeit
                                attkey.Converter = StringToDateConverter.Instance;
                                attkey.StringFormat = "{0:t}";
                                attkey.ColumnValueType = typeof(DateTime?);
                                break;
                            case 7: //Datum Uhrzeit
                                attkey.Converter = StringToDateConverter.Instance;
                                attkey.StringFormat = "{0:g}";
                                attkey.ColumnValueType = typeof(DateTime?);
                                break;
                            // Range field: one stored entry yields two columns. attkey is
                            // rewritten into the "Bis" column, and a new attribute with the same
                            // SQLField becomes the "Von" column. StringToZeitraumConverter
                            // receives "von" or "bis" as its parameter.
                            case 8: //Datumzeitraum
                                //Bis
                                attkey.Name = attkey.Name + " Bis";
                                attkey.Titel = attkey.Titel + " bis";
                                attkey.ToolTip = attkey.ToolTip + " bis";
                                attkey.UniqueSelectName = attkey.UniqueSelectName + "bis";
                                attkey.Converter = StringToZeitraumConverter.Instance;
                                attkey.ConverterParameter = "bis";
                                attkey.StringFormat = "{0:d}";
                                attkey.ColumnValueType = typeof(DateTime?);
                                //Von
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, new CustomDataAttribute()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UseStichtag = true,
                                    UniqueSelectName = ffid + "von",
                                    Kategorie = "Personenabhängige Merkmale",
                                    SQLField = string.Format("(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE ((fftn.PersonID = ps.ID AND fftn.TeilnahmeverlaufID IS NULL) OR (fftn.TeilnahmeverlaufID = tv.ID AND ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter))) AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {0}) as _ ORDER BY ord)", ff.ID),
                                    JOIN = new string[] { "TV" },
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von",
                                    StringFormat = "{0:d}",
                                    ColumnValueType = typeof(DateTime?)
                                })
                                {
                                    // The second Parameter value numbers the parts: 1 for Von here
                                    // and 2 for Bis below. The Von column is added before the Bis
                                    // column.
                                    Parameter = [ff.ID, 1]
                                });
                                // These range entries set Parameter but no ParameterIndex, unlike
                                // the generic entry at the end of the loop.
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, attkey)
                                {
                                    Parameter = [ff.ID, 2]
                                });
                                // continue skips the generic add at the bottom; without it attkey
                                // would be added a second time.
                                continue;
                            // Same two-column split as case 8, but both parts use the "g" format
                            // (date with time) instead of "d".
                            case 11: //Datum/Zeitraum
                                //Bis
                                attkey.Name = attkey.Name + " Bis";
                                attkey.Titel = attkey.Titel + " bis";
                                attkey.ToolTip = attkey.ToolTip + " bis";
                                attkey.UniqueSelectName = attkey.UniqueSelectName + "bis";
                                attkey.Converter = StringToZeitraumConverter.Instance;
                                attkey.ConverterParameter = "bis";
                                attkey.StringFormat = "{0:g}";
                                attkey.ColumnValueType = typeof(DateTime?);
                                //Von
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, new CustomDataAttribute()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UseStichtag = true,
                                    UniqueSelectName = ffid + "von",
                                    Kategorie = "Personenabhängige Merkmale",
                                    SQLField = string.Format("(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE ((fftn.PersonID = ps.ID AND fftn.TeilnahmeverlaufID IS NULL) OR (fftn.TeilnahmeverlaufID = tv.ID AND ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter))) AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {0}) as _ ORDER BY ord)", ff.ID),
                                    JOIN = new string[] { "TV" },
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von",
                                    StringFormat = "{0:g}",
                                    ColumnValueType = typeof(DateTime?)
                                })
                                {
                                    Parameter = [ff.ID, 1]
                                });
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, attkey)
                                {
                                    Parameter = [ff.ID, 2]
                                });
                                continue;
                            // Same split again, but with the converter parameters
                            // "von_zeit"/"bis_zeit" and the short-time format "t".
                            case 9: //Zeitraum Uhrzeit
                                //Bis
                                attkey.Name = attkey.Name + " Bis";
                                attkey.Titel = attkey.Titel + " bis";
                                attkey.ToolTip = attkey.ToolTip + " bis";
                                attkey.UniqueSelectName = attkey.UniqueSelectName + "bis";
                                attkey.Converter = StringToZeitraumConverter.Instance;
                                attkey.ConverterParameter = "bis_zeit";
                                attkey.StringFormat = "{0:t}";
                                attkey.ColumnValueType = typeof(DateTime?);
                                //Von
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, new CustomDataAttribute()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UseStichtag = true,
                                    UniqueSelectName = ffid + "von",
                                    Kategorie = "Personenabhängige Merkmale",
                                    SQLField = string.Format("(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE ((fftn.PersonID = ps.ID AND fftn.TeilnahmeverlaufID IS NULL) OR (fftn.TeilnahmeverlaufID = tv.ID AND ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter))) AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {0}) as _ ORDER BY ord)", ff.ID),
                                    JOIN = new string[] { "TV" },
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von_zeit",
                                    StringFormat = "{0:t}",
                                    ColumnValueType = typeof(DateTime?)
                                })
                                {
                                    Parameter = [ff.ID, 1]
                                });
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, attkey)
                                {
                                    Parameter = [ff.ID, 2]
                                });
                                continue;
                            // Yields three columns from one entry. attkey keeps its unsuffixed
                            // name and select name (e.g. "psff42") and shows the "von" part as a
                            // date with Parameter [ID, 1]. The next two attributes show the
                            // "von_zeit" and "bis_zeit" parts as times with Parameter values 2 and
                            // 3.
                            case 10: //Uhrzeitraum
                                attkey.Converter = StringToZeitraumConverter.Instance;
                                attkey.ConverterParameter = "von";
                                attkey.StringFormat = "{0:d}";
                                attkey.ColumnValueType = typeof(DateTime?);
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, attkey)
                                {
                                    Parameter = [ff.ID, 1]
                                });
                                //Von
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, new CustomDataAttribute()
                                {
                                    Name = ff.Bezeichnung + " Von",
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " von",
                                    ToolTip = ff.Bezeichnung + " von",
                                    UseStichtag = true,
                                    UniqueSelectName = ffid + "von",
                                    Kategorie = "Personenabhängige Merkmale",
                                    SQLField = string.Format("(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE ((fftn.PersonID = ps.ID AND fftn.TeilnahmeverlaufID IS NULL) OR (fftn.TeilnahmeverlaufID = tv.ID AND ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter))) AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {0}) as _ ORDER BY ord)", ff.ID),
                                    JOIN = new string[] { "TV" },
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "von_zeit",
                                    StringFormat = "{0:t}",
                                    ColumnValueType = typeof(DateTime?)
                                })
                                {
                                    // This Von column shares its "von" name suffix with the date
                                    // column attkey only in the converter parameter. Its
                                    // UniqueSelectName "psff42von" still differs from attkey's
                                    // "psff42".
                                    Parameter = [ff.ID, 2]
                                });
                                //Bis
                                plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, new CustomDataAttribute()
                                {
                                    Name = ff.Bezeichnung + " Bis",
                                    Titel = (!string.IsNullOrWhiteSpace(ff.Kurzname) ? ff.Kurzname : ff.Bezeichnung.Length >= 50 ? ff.Feldname ?? ff.Bezeichnung.TrimString(50) : ff.Bezeichnung) + " bis",
                                    ToolTip = ff.Bezeichnung + " bis",
                                    UseStichtag = true,
                                    UniqueSelectName = ffid + "bis",
                                    Kategorie = "Personenabhängige Merkmale",
                                    SQLField = string.Format("(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE ((fftn.PersonID = ps.ID AND fftn.TeilnahmeverlaufID IS NULL) OR (fftn.TeilnahmeverlaufID = tv.ID AND ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter))) AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {0}) as _ ORDER BY ord)", ff.ID),
                                    JOIN = new string[] { "TV" },
                                    Converter = StringToZeitraumConverter.Instance,
                                    ConverterParameter = "bis_zeit",
                                    StringFormat = "{0:t}",
                                    ColumnValueType = typeof(DateTime?)
                                })
                                {
                                    Parameter = [ff.ID, 3]
                                });
                                // continue prevents a fourth, generic entry for attkey.
                                continue;
                            // The integer and decimal cases convert the stored string to int? or
                            // double? columns; no StringFormat is set, so the grid's default
                            // display applies.
                            case 3: //Ganzzahl
                                attkey.Converter = StringToIntConverter.Instance;
                                attkey.ColumnValueType = typeof(int?);
                                break;
                            case 4: //Dezimalzahl
                                attkey.Converter = StringToDoubleConverter.Instance;
                                attkey.ColumnValueType = typeof(double?);
                                break;
                        }
                    }
                    else
                    {
                        // Link fields get no converter or ColumnValueType. The stored entry is
                        // TRY_CAST to int and used as a row ID, and TRY_CAST yields NULL for a
                        // non-numeric entry, so the lookup then returns no row. Link Datentypen
                        // other than the three cases below keep the raw entry subquery.
                        switch (ff.Datentyp)
                        {
                            case 103: //Firma (als Link)
                                // Resolves the entry as a FirmenBase ID and shows its Anzeigename,
                                // but only for rows whose TechDatenGeloescht is 0.
                                attkey.SQLField = "(SELECT Anzeigename FROM QBASE.FirmenBase WHERE TechDatenGeloescht = 0 AND ID = TRY_CAST(" + attkey.SQLField + " as int))";
                                break;
                            case 105: //Ansprechpartner
                                // Resolves the entry as a PersonenBase ID of a contact person. It
                                // shows the linked firm's Anzeigename, a CR LF line break, then
                                // first and last name; both the firm and the person must not be
                                // flagged deleted.
                                attkey.SQLField = "(SELECT FirmenBase.Anzeigename + CHAR(13) + CHAR(10) + PersonenBase.NameVorname + ' ' + PersonenBase.NameNachname FROM QBASE.FirmenBase JOIN QBASE.KontakteAnsprechpartner ON KontakteAnsprechpartner.KontakteId = FirmenBase.ID JOIN QBASE.PersonenBase ON KontakteAnsprechpartner.ID = PersonenBase.ID WHERE FirmenBase.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 AND PersonenBase.ID = TRY_CAST(" + attkey.SQLField + " as int))";
                                break;
                            case 104: //Anschrift
                                // Resolves the entry as an AdressenBase ID and builds three CR LF
                                // separated lines. The first line uses FirmennameName1/2 if either
                                // is set, else the person name, else the firm's Anzeigename; then
                                // come street with house number, then postcode with town. ISNULL(x
                                // + ' ', '') drops both a missing part and its trailing space,
                                // because adding text to NULL yields NULL under SQL Server's
                                // default setting.
                                attkey.SQLField = "(SELECT CASE WHEN NOT FirmenAdressen.FirmennameName1 IS NULL OR NOT FirmenAdressen.FirmennameName2 IS NULL THEN ISNULL(FirmenAdressen.FirmennameName1 + ' ', '') + ISNULL(FirmenAdressen.FirmennameName2, '') WHEN NOT FirmenAdressen.NameNachname IS NULL OR NOT FirmenAdressen.NameVorname IS NULL THEN ISNULL(FirmenAdressen.NameVorname + ' ', '') + ISNULL(FirmenAdressen.NameNachname, '') ELSE FirmenBase.Anzeigename END + CHAR(13) + CHAR(10) + ISNULL(AdressenBase.AnschriftStrasse + ' ', '') + ISNULL(AdressenBase.AnschriftHausNr, '') + CHAR(13) + CHAR(10) + ISNULL(AdressenBase.AnschriftPlz+ ' ', '')  + ISNULL(AdressenBase.AnschriftOrt, '') FROM QBASE.FirmenBase JOIN QBASE.FirmenAdressen ON FirmenAdressen.FirmaId = FirmenBase.ID JOIN QBASE.AdressenBase ON FirmenAdressen.ID = AdressenBase.ID WHERE FirmenBase.TechDatenGeloescht = 0 AND AdressenBase.TechDatenGeloescht = 0 AND AdressenBase.ID = TRY_CAST(" + attkey.SQLField + " as int))";
                                break;
                        }
                    }
                    // Single-column fields (every case that did not continue) end up here with
                    // Parameter holding only the field ID, and ParameterIndex is also set to that
                    // ID.
                    plist.Add(new TeilnehmerListenPropertyCheck(Page, psffprop, attkey)
                    {
                        Parameter = [ff.ID],
                        ParameterIndex = ff.ID
                    });
                }
            }
        }
    }
}
