/*
 * Turns each filter field in the shared listing Enumerations.Listings.Filterfelder that is both a
 * person filter and visible in lists into column definitions for the participant list page. For
 * each such field it builds a CustomDataAttribute with display texts, category, sort order and a
 * SQL subquery. The subquery reads the participant's own entry or falls back to the field's
 * default value. The field's Datentyp then changes that subquery for link types and sets the
 * converter, display format and column type. Each attribute is wrapped in a
 * TeilnehmerListenPropertyCheck bound to the page and the given property and appended to plist,
 * with range types yielding two or three entries instead of one.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using seltania.WPF.input.Autocomplete;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.FilterModule;
using Priletra.life.FilterModule.Persistence;
using Priletra.life.FilterModule.Persistence.InterfaceQ;
using Priletra.life.FilterModule.Structure;
using Priletra.life.FilterModule.Support;
using Priletra.life.Infrastructure;
using Priletra.life.Localization;
using Priletra.life.Properties;
using Priletra.life.Reporting.DTO.Dataset;
using Priletra.life.ValueConverter;
using Raldero.Components.Converters;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.ViewMvvm;
using Raldero.Types.ViewMvvm.QBase;
using Raldero.Types.ViewMvvm.Qualifizierung;
using Raldero.Types.ViewMvvm.Qualifizierung.InternalDocuments;
using Raldero.Types.ViewMvvm.Qualifizierung.Seminarverwaltung;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Priletra.life
{
    public partial class TeilnehmerListen : BasePage
    {
        #region private void GetFilterfelderFieldsFact(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, PropertyInfo ffprop)
        /// <summary>
        /// Appends to the caller's plist and returns nothing; entries arrive in field order, and
        /// within a range type the "von" entry comes before the "bis" entry. Page and ffprop are
        /// passed unchanged to every TeilnehmerListenPropertyCheck built here.
        /// </summary>
        private void GetFilterfelderFieldsFact(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, PropertyInfo ffprop)
        {
            // Mitarbeiterable is compared with == true, so a null value picks the second category
            // just like false. All attributes from this call share the one category.
            var category = Page.Mitarbeiterable == true ? "Merkmale zum Arbeitsverhältnis" : "Tn-abhängige Merkmale";
            // SortOrder is pre-incremented, so the first qualifying field gets 10001, the next
            // 10002, and so on. Only the main attribute of each field takes a number; the extra
            // von/bis attributes built below set no SortOrder.
            int i = 10000;
            // Sorts by Feldname, or by Bezeichnung where Feldname is null. For example, a field
            // with Feldname null and Bezeichnung "Alter" sorts as "Alter" among fields that do
            // have a Feldname.
            foreach (var filterfeld in Enumerations.Listings.Filterfelder.OrderBy(x => x.Feldname ?? x.Bezeichnung))
            {
                // Both flags are nullable; null counts as not set, so such a field adds no column.
                if(filterfeld.IstPersonenfilter == true && filterfeld.InListenSichtbar == true)
                {
                    // For field ID 42 this gives "ff42", the base UniqueSelectName; the range
                    // cases append "von" or "bis" to it to keep each column's name distinct.
                    var ffid = "ff" + filterfeld.ID;

                    // Titel uses Kurzname when it is not blank. Otherwise, if Bezeichnung has 50
                    // or more characters, it uses Feldname, or Bezeichnung trimmed to 50 when
                    // Feldname is null. Otherwise it uses Bezeichnung as is. The SQL takes the
                    // first row by ord: the participant's entry for this field in
                    // FILTER.FilterfelderTn (ord 1), matched on tv.ID, which the "TV" join must
                    // supply. Entries that are only whitespace are skipped, so "  " falls through
                    // to the field's StandardWert (ord 2).
                    var attrib = new CustomDataAttribute()
                    {
                        SortOrder = ++i,
                        Name = filterfeld.Bezeichnung,
                        Titel = !string.IsNullOrWhiteSpace(filterfeld.Kurzname) ? filterfeld.Kurzname : (filterfeld.Bezeichnung.Count() >= 50 ? filterfeld.Feldname ?? filterfeld.Bezeichnung.TrimString(50) : filterfeld.Bezeichnung),
                        ToolTip = filterfeld.Bezeichnung,
                        UseStichtag = true,
                        UniqueSelectName = ffid,
                        Kategorie = category,
                        SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE fftn.TeilnahmeverlaufID = tv.ID AND fftn.FilterfeldID = {filterfeld.ID} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {filterfeld.ID}) as _ ORDER BY ord)",
                        JOIN = new string[] { "TV" }
                    };

                    // Link types store an ID as text. TRY_CAST turns text that is not a whole
                    // number into NULL, so the lookup then yields NULL instead of raising a SQL
                    // error.
                    if (filterfeld.DatentypIsLink == true)
                    {
                        switch (filterfeld.Datentyp)
                        {
                            case (int)EnumFiCSDatentyp.Mitarbeiter:
                                // Resolves the stored ID to FirmenBase.Anzeigename, ignoring rows
                                // flagged TechDatenGeloescht.
                                attrib.SQLField = $"(SELECT Anzeigename FROM QBASE.FirmenBase WHERE TechDatenGeloescht = 0 AND ID = TRY_CAST(" + attrib.SQLField + $" as int))";
                                break;
                            case (int)EnumFiCSDatentyp.Ansprechpartner:
                                // Builds two lines separated by CR LF: the company display name,
                                // then the contact person's first and last name. A deleted company
                                // or person gives NULL.
                                attrib.SQLField = $"(SELECT FirmenBase.Anzeigename + CHAR(13) + CHAR(10) + PersonenBase.NameVorname + ' ' + PersonenBase.NameNachname FROM QBASE.FirmenBase JOIN QBASE.KontakteAnsprechpartner ON KontakteAnsprechpartner.KontakteId = FirmenBase.ID JOIN QBASE.PersonenBase ON KontakteAnsprechpartner.ID = PersonenBase.ID WHERE FirmenBase.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 AND PersonenBase.ID = TRY_CAST(" + attrib.SQLField + $" as int))";
                                break;
                            case (int)EnumFiCSDatentyp.AdresseExtern:
                                // Builds three lines: a name, then street and house number, then
                                // postcode and city. The name is Name1/Name2 if either exists,
                                // else first/last name, else the company display name. Each piece
                                // is wrapped in ISNULL(x + ' ', ''), so a missing part drops
                                // together with its trailing space instead of making the whole
                                // text NULL.
                                attrib.SQLField = $"(SELECT CASE WHEN NOT FirmenAdressen.FirmennameName1 IS NULL OR NOT FirmenAdressen.FirmennameName2 IS NULL THEN ISNULL(FirmenAdressen.FirmennameName1 + ' ', '') + ISNULL(FirmenAdressen.FirmennameName2, '') WHEN NOT FirmenAdressen.NameNachname IS NULL OR NOT FirmenAdressen.NameVorname IS NULL THEN ISNULL(FirmenAdressen.NameVorname + ' ', '') + ISNULL(FirmenAdressen.NameNachname, '') ELSE FirmenBase.Anzeigename END + CHAR(13) + CHAR(10) + ISNULL(AdressenBase.AnschriftStrasse + ' ', '') + ISNULL(AdressenBase.AnschriftHausNr, '') + CHAR(13) + CHAR(10) + ISNULL(AdressenBase.AnschriftPlz+ ' ', '')  + ISNULL(AdressenBase.AnschriftOrt, '') FROM QBASE.FirmenBase JOIN QBASE.FirmenAdressen ON FirmenAdressen.FirmaId = FirmenBase.ID JOIN QBASE.AdressenBase ON FirmenAdressen.ID = AdressenBase.ID WHERE FirmenBase.TechDatenGeloescht = 0 AND AdressenBase.TechDatenGeloescht = 0 AND AdressenBase.ID = TRY_CAST(" + attrib.SQLField + $" as int))";
                                break;
                        }
                    }

                    // Sets the value converter and column type from the same Datentyp. A type with
                    // no case here keeps the attribute as built above and is added once at the
                    // end.
                    switch (filterfeld.Datentyp)
                    {
                        case (int)EnumFiCSDatentyp.KeyboardControl:
                            // The displayed value is the inverted null check given to a bool?
                            // column.
                            attrib.Converter = NullToBooleanConverter.InstanceInvert;
                            attrib.ColumnValueType = typeof(bool?);
                            break;
                        case (int)EnumFiCSDatentyp.YesNo:
                            attrib.Converter = StringToBoolConverter.Instance;
                            attrib.ColumnValueType = typeof(bool?);
                            break;
                        case (int)EnumFiCSDatentyp.Datum:
                            attrib.Converter = StringToDateConverter.Instance;
                            // Standard .NET formats: "d" is short date, "t" is short time, "g" is
                            // short date plus short time. All depend on the current culture.
                            attrib.StringFormat = "{0:d}";
                            attrib.ColumnValueType = typeof(DateTime?);
                            break;
                        case (int)EnumFiCSDatentyp.Uhrzeit:
                            attrib.Converter = StringToDateConverter.Instance;
                            attrib.StringFormat = "{0:t}";
                            attrib.ColumnValueType = typeof(DateTime?);
                            break;
                        case (int)EnumFiCSDatentyp.DatumUhrzeit:
                            attrib.Converter = StringToDateConverter.Instance;
                            attrib.StringFormat = "{0:g}";
                            attrib.ColumnValueType = typeof(DateTime?);
                            break;
                        // Range type: the main attribute is turned into the "bis" column, and a
                        // separate "von" attribute is added first. Both read the same stored
                        // entry, and StringToZeitraumConverter picks the part through
                        // ConverterParameter "von" or "bis". Here both show the date only.
                        case (int)EnumFiCSDatentyp.ZeitraumDatumUhrzeitBDatumUhrzeitBis:
                            attrib.Name += " Bis";
                            attrib.Titel += " bis";
                            attrib.ToolTip += " bis";
                            attrib.UniqueSelectName += "bis";
                            attrib.Converter = StringToZeitraumConverter.Instance;
                            attrib.ConverterParameter = "bis";
                            attrib.StringFormat = "{0:d}";
                            attrib.ColumnValueType = typeof(DateTime?);

                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, new CustomDataAttribute()
                            {
                                Name = filterfeld.Bezeichnung + " Von",
                                Titel = (!string.IsNullOrWhiteSpace(filterfeld.Kurzname) ? filterfeld.Kurzname : (filterfeld.Bezeichnung.Count() >= 50 ? filterfeld.Feldname ?? filterfeld.Bezeichnung.TrimString(50) : filterfeld.Bezeichnung)) + " von",
                                ToolTip = filterfeld.Bezeichnung + " von",
                                UseStichtag = true,
                                UniqueSelectName = ffid + "von",
                                Kategorie = category,
                                SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE fftn.TeilnahmeverlaufID = tv.ID AND fftn.FilterfeldID = {filterfeld.ID} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {filterfeld.ID}) as _ ORDER BY ord)",
                                JOIN = new string[] { "TV" },
                                Converter = StringToZeitraumConverter.Instance,
                                ConverterParameter = "von",
                                StringFormat = "{0:d}",
                                ColumnValueType = typeof(DateTime?)
                            })
                            {
                                // Parameter pairs the field ID with the Von default-value kind;
                                // these entries set no ParameterIndex.
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Von }
                            });

                            // The modified main attribute becomes the "bis" entry, marked with the
                            // Bis default-value kind.
                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, attrib)
                            {
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Bis }
                            });
                            // continue skips the generic add at the end of the loop body, so the
                            // main attribute is not added a second time.
                            continue;
                        // Same split into "von" and "bis" entries as above, but both columns show
                        // date and time ("{0:g}").
                        case (int)EnumFiCSDatentyp.ZeitraumDatumUhrzeitADatumUhrzeitBis:
                            attrib.Name += " Bis";
                            attrib.Titel += " bis";
                            attrib.ToolTip += " bis";
                            attrib.UniqueSelectName += "bis";
                            attrib.Converter = StringToZeitraumConverter.Instance;
                            attrib.ConverterParameter = "bis";
                            attrib.StringFormat = "{0:g}";
                            attrib.ColumnValueType = typeof(DateTime?);

                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, new CustomDataAttribute()
                            {
                                Name = filterfeld.Bezeichnung + " Von",
                                Titel = (!string.IsNullOrWhiteSpace(filterfeld.Kurzname) ? filterfeld.Kurzname : (filterfeld.Bezeichnung.Count() >= 50 ? filterfeld.Feldname ?? filterfeld.Bezeichnung.TrimString(50) : filterfeld.Bezeichnung)) + " von",
                                ToolTip = filterfeld.Bezeichnung + " von",
                                UseStichtag = true,
                                UniqueSelectName = ffid + "von",
                                Kategorie = category,
                                SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE fftn.TeilnahmeverlaufID = tv.ID AND fftn.FilterfeldID = {filterfeld.ID} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {filterfeld.ID}) as _ ORDER BY ord)",
                                JOIN = new string[] { "TV" },
                                Converter = StringToZeitraumConverter.Instance,
                                ConverterParameter = "von",
                                StringFormat = "{0:g}",
                                ColumnValueType = typeof(DateTime?)
                            })
                            {
                                // Same Von marker as the date-only range above.
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Von }
                            });

                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, attrib)
                            {
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Bis }
                            });
                            // Skips the generic add, as in the previous range case.
                            continue;
                        // This case passes "von_zeit" and "bis_zeit" to the converter and formats
                        // with "{0:t}", so both columns show only the time part.
                        case (int)EnumFiCSDatentyp.ZeitraumDatumVonBis:
                            attrib.Name += " Bis";
                            attrib.Titel += " bis";
                            attrib.ToolTip += " bis";
                            attrib.UniqueSelectName += "bis";
                            attrib.Converter = StringToZeitraumConverter.Instance;
                            attrib.ConverterParameter = "bis_zeit";
                            attrib.StringFormat = "{0:t}";
                            attrib.ColumnValueType = typeof(DateTime?);

                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, new CustomDataAttribute()
                            {
                                Name = filterfeld.Bezeichnung + " Von",
                                Titel = (!string.IsNullOrWhiteSpace(filterfeld.Kurzname) ? filterfeld.Kurzname : (filterfeld.Bezeichnung.Count() >= 50 ? filterfeld.Feldname ?? filterfeld.Bezeichnung.TrimString(50) : filterfeld.Bezeichnung)) + " von",
                                ToolTip = filterfeld.Bezeichnung + " von",
                                UseStichtag = true,
                                UniqueSelectName = ffid + "von",
                                Kategorie = category,
                                SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE fftn.TeilnahmeverlaufID = tv.ID AND fftn.FilterfeldID = {filterfeld.ID} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {filterfeld.ID}) as _ ORDER BY ord)",
                                JOIN = new string[] { "TV" },
                                Converter = StringToZeitraumConverter.Instance,
                                ConverterParameter = "von_zeit",
                                StringFormat = "{0:t}",
                                ColumnValueType = typeof(DateTime?)
                            })
                            {
                                // The "von" time entry is marked with the Von default-value kind.
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Von }
                            });

                            // The main attribute, now the "bis" time column, is marked with the
                            // Bis default-value kind.
                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, attrib)
                            {
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Bis }
                            });
                            // Skips the generic add so the main attribute is not added twice.
                            continue;
                        // Produces three entries instead of two. The unchanged main attribute
                        // (name ff<ID>) shows the "von" date. A second attribute (ff<ID>von) shows
                        // the "von_zeit" time. A third (ff<ID>bis) shows the "bis_zeit" time. For
                        // ID 42 the unique names are ff42, ff42von and ff42bis.
                        case (int)EnumFiCSDatentyp.ZeitraumDatumVonBisMW:
                            attrib.Converter = StringToZeitraumConverter.Instance;
                            attrib.ConverterParameter = "von";
                            attrib.StringFormat = "{0:d}";
                            attrib.ColumnValueType = typeof(DateTime?);

                            // The date column keeps the main attribute's SortOrder and is marked
                            // with the Von default-value kind.
                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, attrib)
                            {
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Von }
                            });

                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, new CustomDataAttribute()
                            {
                                Name = filterfeld.Bezeichnung + " Von",
                                Titel = (!string.IsNullOrWhiteSpace(filterfeld.Kurzname) ? filterfeld.Kurzname : (filterfeld.Bezeichnung.Count() >= 50 ? filterfeld.Feldname ?? filterfeld.Bezeichnung.TrimString(50) : filterfeld.Bezeichnung)) + " von",
                                ToolTip = filterfeld.Bezeichnung + " von",
                                UseStichtag = true,
                                UniqueSelectName = ffid + "von",
                                Kategorie = category,
                                SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE fftn.TeilnahmeverlaufID = tv.ID AND fftn.FilterfeldID = {filterfeld.ID} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {filterfeld.ID}) as _ ORDER BY ord)",
                                JOIN = new string[] { "TV" },
                                Converter = StringToZeitraumConverter.Instance,
                                ConverterParameter = "von_zeit",
                                StringFormat = "{0:t}",
                                ColumnValueType = typeof(DateTime?)
                            })
                            {
                                // This time column is marked with the Bis default-value kind, not
                                // Von.
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.Bis }
                            });
                            // The third entry is built fresh rather than by changing the main
                            // attribute, which has already been added above.
                            plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, new CustomDataAttribute()
                            {
                                Name = filterfeld.Bezeichnung + " Bis",
                                Titel = (!string.IsNullOrWhiteSpace(filterfeld.Kurzname) ? filterfeld.Kurzname : (filterfeld.Bezeichnung.Count() >= 50 ? filterfeld.Feldname ?? filterfeld.Bezeichnung.TrimString(50) : filterfeld.Bezeichnung)) + " bis",
                                ToolTip = filterfeld.Bezeichnung + " bis",
                                UseStichtag = true,
                                UniqueSelectName = ffid + "bis",
                                Kategorie = category,
                                SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderTn as fftn WHERE fftn.TeilnahmeverlaufID = tv.ID AND fftn.FilterfeldID = {filterfeld.ID} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {filterfeld.ID}) as _ ORDER BY ord)",
                                JOIN = new string[] { "TV" },
                                Converter = StringToZeitraumConverter.Instance,
                                ConverterParameter = "bis_zeit",
                                StringFormat = "{0:t}",
                                ColumnValueType = typeof(DateTime?)
                            })
                            {
                                // Only this entry uses the BisZeit default-value kind.
                                Parameter = new object[] { filterfeld.ID, (int)EnumFiCSDefaultWert.BisZeit }
                            });
                            // Skips the generic add; all three entries for this type are already
                            // in plist.
                            continue;
                        // The stored text is converted for an int? column.
                        case (int)EnumFiCSDatentyp.Integer:
                            attrib.Converter = StringToIntConverter.Instance;
                            attrib.ColumnValueType = typeof(int?);
                            break;
                        // Decimal values are shown as double? rather than decimal.
                        case (int)EnumFiCSDatentyp.Decimal:
                            attrib.Converter = StringToDoubleConverter.Instance;
                            attrib.ColumnValueType = typeof(double?);
                            break;
                    }
                    // Shared path for every type without a continue above, including link and
                    // plain text fields. Only here is ParameterIndex set, to the field ID, and
                    // Parameter holds just that ID with no default-value kind.
                    plist.Add(new TeilnehmerListenPropertyCheck(Page, ffprop, attrib)
                    {
                        Parameter = new object[] { filterfeld.ID },
                        ParameterIndex = filterfeld.ID
                    });
                }
            }
        }
        #endregion
    }
}
