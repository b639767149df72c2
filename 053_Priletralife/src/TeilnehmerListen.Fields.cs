/*
 * Turns the public properties of TnListDaten into TeilnehmerListenPropertyCheck column entries for
 * the list page, using reflection. GetPropertyFields handles properties that carry a
 * CustomDataAttribute. It expands each property with an AddressMerkmalAttribute into one or more
 * columns per configured address filter field, and hands ten specially named properties back to
 * the caller through ref parameters. GetReferenceNumberFields takes three of those properties and
 * adds one column per active reference number type and kind (person, order, client). Each dynamic
 * column carries its own SQL subquery, converter and Parameter array, built from the shared
 * Enumerations.Listings data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.CodeParser;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Raldero.Components;
using Raldero.Components.Converters;
using Raldero.Infrastructure.Extensions;
using Ql.Persistence.Classes;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.ValueConverter;

namespace Priletra.life;

public partial class TeilnehmerListen : BasePage
{
    /// <summary>
    /// Appends to plist and assigns the ref properties; it does not clear plist first. A ref
    /// parameter whose property name is not found keeps the value the caller passed in. Properties
    /// matched by name in the switch never reach the attribute handling, so they produce no column
    /// here.
    /// </summary>
    private void GetPropertyFields(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, ref PropertyInfo zkprop, ref PropertyInfo ffprop, ref PropertyInfo mgffprop,
        ref PropertyInfo psffprop, ref PropertyInfo trnprop, ref PropertyInfo arnprop, ref PropertyInfo mrnprop, ref PropertyInfo resprop, ref PropertyInfo resffprop, ref PropertyInfo customprop)
    {
        //Porperties abfragen
        var sortindex = 10_000;
        // sortindex starts at 10_000 and is pre-incremented, so the first address filter column
        // gets SortOrder 10001, the next 10002, and so on across all AddressMerkmal properties.
        foreach (var item in typeof(TnListDaten).GetProperties())
        {
            var pname = item.Name;
            // The match is on the exact, case-sensitive property name, including the umlaut in
            // "Zuständigkeiten".
            switch (pname)
            {
                case "Zuständigkeiten":
                    zkprop = item;
                    break;
                case "FilterFelder":
                    ffprop = item;
                    break;
                case "MgFilterFelder":
                    mgffprop = item;
                    break;
                case "PsFilterFelder":
                    psffprop = item;
                    break;
                case "TnRefnummern":
                    trnprop = item;
                    break;
                case "AuRefnummern":
                    arnprop = item;
                    break;
                case "MdRefnummern":
                    mrnprop = item;
                    break;
                case "Ressourcen":
                    resprop = item;
                    break;
                case "RessourcenFF":
                    resffprop = item;
                    break;
                case "CustomPage":
                    customprop = item;
                    break;

                // Every other property can yield both a plain column (from CustomDataAttribute)
                // and dynamic columns (from AddressMerkmalAttribute), independently of each other.
                default:
                    //Normale Propryties abfragen
                    if (item.GetCustomAttributes(typeof(CustomDataAttribute), false).FirstOrDefault() is CustomDataAttribute cda)
                    {
                        // The row number style is attached only when a page with resources exists
                        // (not BackgroundMode) and the property itself is of type TnListDaten.
                        plist.Add(new(Page, item)
                        {
                            IsChecked = cda.StandartOn,
                            SortIndex = cda.SortOrder,
                            UseStichtag = cda.UseStichtag,
                            Style = !BackgroundMode && item.PropertyType == typeof(TnListDaten) ? (Style)Page.FindResource("TnRowNumberColumnStyle") : null
                        });
                    }

                    //AdressMerkmal Properties abfragen (Dynamische Properties)
                    var sma = (AddressMerkmalAttribute)Attribute.GetCustomAttribute(item, typeof(AddressMerkmalAttribute));
                    // Inside the switch, continue moves on to the next property, so properties
                    // without the address attribute end after the optional plain column.
                    if (sma is null)
                        continue;
                    IEnumerable<Filterfelder> fliste;
                    // Person address properties expand over the filter fields flagged for person
                    // addresses; all others expand over those flagged for company addresses.
                    if (sma.IsPersonAdresse)
                    {
                        fliste = Enumerations.Listings.Filterfelder.Where(x => x.IstPersonenAdressfilter);
                    }
                    else
                    {
                        fliste = Enumerations.Listings.Filterfelder.Where(x => x.IstFirmenAdressfilter);
                    }

                    // Fields are ordered by Feldname, or by Bezeichnung where Feldname is null,
                    // and that order fixes their SortOrder values.
                    var fmrks = (fliste.OrderBy(x => x.Feldname ?? x.Bezeichnung)).ToArray();
                    for (var i = 0; i < fmrks.Length; i++)
                    {
                        // Titel is the TitelPrefix (or NamePrefix) followed by Kurzname when it is
                        // not blank. Otherwise a Bezeichnung under 50 characters is used as is; a
                        // longer one is replaced by Feldname, or by Bezeichnung.TrimString(50)
                        // when Feldname is null.
                        var fffield = fmrks[i];
                        // Column key from property name and field ID, e.g. property P with field
                        // ID 7 gives "P_ff7". Range columns append "von"/"bis" to it.
                        var colname = $"{item.Name}_ff{fffield.ID}";

                        // SQLField picks the address's first non-blank Eintrag for this field (ord
                        // 1) and falls back to the field's StandardWert (ord 2). COLLATE gives
                        // both UNION branches the same collation, and TOP(1) with ORDER BY ord
                        // keeps the address value when one exists. sma.IdField is inserted as raw
                        // SQL text naming the address ID.
                        var cat = new CustomDataAttribute()
                        {
                            SortOrder = ++sortindex,
                            Name = (sma.NamePrefix + " " + fffield.Bezeichnung).Trim(),
                            UseStichtag = true,
                            ToolTip = sma.ToolTipPrefix is null ? null : sma.ToolTipPrefix + " " + fffield.Bezeichnung.Trim(),
                            Titel = $"{sma.TitelPrefix ?? sma.NamePrefix} {(!string.IsNullOrWhiteSpace(fffield.Kurzname) ? fffield.Kurzname : (fffield.Bezeichnung.Length >= 50 ? (fffield.Feldname ?? fffield.Bezeichnung.TrimString(50)) : fffield.Bezeichnung)).Trim()}",
                            UniqueSelectName = colname,
                            Kategorie = sma.Kategorie,
                            JOIN = sma.JOIN,
                            SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderAdressen as ffadr WHERE ffadr.AdresseID = {sma.IdField} AND ffadr.FilterfeldID = {fffield.ID} AND LTRIM(RTRIM(ffadr.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {fffield.ID}) as _ ORDER BY ord)"

                        };

                        // A null DatentypIsLink counts as not a link. In that case Datentyp is
                        // read as FilterfeldDatentyp; otherwise it is read as
                        // FilterfeldDatentypLink.
                        if (!(fffield.DatentypIsLink ?? false))
                        {
                        // The switch has no default. Any other type keeps the string value from
                        // SQLField with no converter or column type, and is added by the shared
                        // call after the if/else.
                        switch ((FilterfeldDatentyp)fffield.Datentyp)
                        {
                                // The inverting null-to-boolean converter maps the stored string
                                // to bool?, so null versus non-null decides the checkbox state.
                                case FilterfeldDatentyp.Checkbox2:
                                    cat.Converter = NullToBooleanConverter.InstanceInvert;
                                    cat.ColumnValueType = typeof(bool?);
                                    break;
                                case FilterfeldDatentyp.BoolPicker:
                                    cat.Converter = StringToBoolConverter.Instance;
                                    cat.ColumnValueType = typeof(bool?);
                                    break;
                                // The date, time and date-time pickers all store strings and parse
                                // them with StringToDateConverter; only the format differs: {0:d}
                                // short date, {0:t} short time, {0:g} short date and time.
                                case FilterfeldDatentyp.DatePicker:
                                    cat.Converter = StringToDateConverter.Instance;
                                    cat.StringFormat = "{0:d}";
                                    cat.ColumnValueType = typeof(DateTime?);
                                    break;
                                case FilterfeldDatentyp.TimePicker:
                                    cat.Converter = StringToDateConverter.Instance;
                                    cat.StringFormat = "{0:t}";
                                    cat.ColumnValueType = typeof(DateTime?);
                                    break;
                                case FilterfeldDatentyp.DateTimePicker:
                                    cat.Converter = StringToDateConverter.Instance;
                                    cat.StringFormat = "{0:g}";
                                    cat.ColumnValueType = typeof(DateTime?);
                                    break;
                                    
                                // A date range yields two columns from the same stored entry.
                                // "von" reads the start and "bis" reads the end through
                                // StringToZeitraumConverter. cat is renamed to become the "Bis"
                                // column.
                                case FilterfeldDatentyp.DatePickerZeitraum: //Datum bis
                                {
                                    cat.Name += " Bis";
                                    cat.Titel += " Bis";
                                    cat.ToolTip += " Bis";
                                    cat.UniqueSelectName += "bis";

                                    cat.Converter = StringToZeitraumConverter.Instance;
                                    cat.ConverterParameter = "bis";
                                    cat.StringFormat = "{0:d}";
                                    cat.ColumnValueType = typeof(DateTime?);
                                    // The "Von" column is built as a new attribute with the same
                                    // SQL and JOIN as cat, but without a SortOrder of its own.
                                    plist.Add(new(Page, item, new()
                                    {
                                        Name = (sma.NamePrefix + " " + fffield.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        Titel = $"{sma.TitelPrefix ?? sma.NamePrefix} {(!string.IsNullOrWhiteSpace(fffield.Kurzname) ? fffield.Kurzname : (fffield.Bezeichnung.Length >= 50 ? (fffield.Feldname ?? fffield.Bezeichnung.TrimString(50)) : fffield.Bezeichnung))} Von".Trim(),
                                        UniqueSelectName = colname + "von",
                                        Kategorie = cat.Kategorie,
                                        JOIN = sma.JOIN,
                                        SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderAdressen as ffadr WHERE ffadr.AdresseID = {sma.IdField} AND ffadr.FilterfeldID = {fffield.ID} AND LTRIM(RTRIM(ffadr.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {fffield.ID}) as _ ORDER BY ord)",
                                        ToolTip = sma.ToolTipPrefix is null ? null : sma.ToolTipPrefix + " " + fffield.Bezeichnung,
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von",
                                        StringFormat = "{0:d}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    {
                                        // Parameter holds the field ID plus a part index: 1 for
                                        // the start column, 2 for the end column.
                                        Parameter = [fffield.ID, 1]
                                    });
                                    plist.Add(new(Page, item, cat)
                                    {
                                        Parameter = [fffield.ID, 2],
                                    });
                                    // continue skips the shared add at the end of the loop body;
                                    // otherwise cat would be added a second time with only [ID] as
                                    // Parameter.
                                    continue;
                                }
                                // Same two-column split as the date range, but shown with {0:g} so
                                // date and time both appear.
                                case FilterfeldDatentyp.DateTimePickerZeitraum: //DateTimePicker bis
                                {
                                    cat.Name += " Bis";
                                    cat.Titel += " Bis";
                                    cat.UniqueSelectName += "bis";

                                    cat.Converter = StringToZeitraumConverter.Instance;
                                    cat.ConverterParameter = "bis";
                                    cat.StringFormat = "{0:g}";
                                    cat.ColumnValueType = typeof(DateTime?);
                                    plist.Add(new(Page, item, new()
                                    {
                                        Name = (sma.NamePrefix + " " + fffield.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        Titel = $"{sma.TitelPrefix ?? sma.NamePrefix} {(!string.IsNullOrWhiteSpace(fffield.Kurzname) ? fffield.Kurzname : (fffield.Bezeichnung.Length >= 50 ? (fffield.Feldname ?? fffield.Bezeichnung.TrimString(50)) : fffield.Bezeichnung))} Von".Trim(),
                                        UniqueSelectName = colname + "von",
                                        Kategorie = cat.Kategorie,
                                        JOIN = sma.JOIN,
                                        SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderAdressen as ffadr WHERE ffadr.AdresseID = {sma.IdField} AND ffadr.FilterfeldID = {fffield.ID} AND LTRIM(RTRIM(ffadr.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {fffield.ID}) as _ ORDER BY ord)",
                                        ToolTip = sma.ToolTipPrefix is null ? null : sma.ToolTipPrefix + " " + fffield.Bezeichnung.Trim(),
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von",
                                        StringFormat = "{0:g}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    {
                                        Parameter = [fffield.ID, 1]
                                    });
                                    plist.Add(new(Page, item, cat)
                                    {
                                        Parameter = [fffield.ID, 2]
                                    });

                                    continue;
                    }
                                // The time range uses the "von_zeit"/"bis_zeit" converter
                                // parameters and the {0:t} format, so only the time of day is
                                // shown.
                                case FilterfeldDatentyp.TimePickerZeitraum: //Uhrzeit bis
                                {
                                    cat.Name += " Bis";
                                    cat.Titel += " Bis";
                                    cat.ToolTip += " Bis";
                                    cat.UniqueSelectName += "bis";

                                    cat.Converter = StringToZeitraumConverter.Instance;
                                    cat.ConverterParameter = "bis_zeit";
                                    cat.StringFormat = "{0:t}";
                                    cat.ColumnValueType = typeof(DateTime?);
                                    plist.Add(new(Page, item, new()
                                    {
                                        Name = (sma.NamePrefix + " " + fffield.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        Titel = $"{sma.TitelPrefix ?? sma.NamePrefix} {(!string.IsNullOrWhiteSpace(fffield.Kurzname) ? fffield.Kurzname : (fffield.Bezeichnung.Length >= 50 ? (fffield.Feldname ?? fffield.Bezeichnung.TrimString(50)) : fffield.Bezeichnung))} Von".Trim(),
                                        UniqueSelectName = colname + "von",
                                        Kategorie = cat.Kategorie,
                                        JOIN = sma.JOIN,
                                        SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderAdressen as ffadr WHERE ffadr.AdresseID = {sma.IdField} AND ffadr.FilterfeldID = {fffield.ID} AND LTRIM(RTRIM(ffadr.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {fffield.ID}) as _ ORDER BY ord)",
                                        ToolTip = sma.ToolTipPrefix is null ? null : sma.ToolTipPrefix + " " + fffield.Bezeichnung.Trim(),
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von_zeit",
                                        StringFormat = "{0:t}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    {
                                        Parameter = [fffield.ID, 1]
                                    });
                                    plist.Add(new(Page, item, cat)
                                    {
                                        Parameter = [fffield.ID, 2],
                                    });
                                        continue;
                                    }
                                // Three columns from one entry: the start date in cat (part 1,
                                // "von" with {0:d}), the start time (part 2, "von_zeit"), and the
                                // end time (part 3, "bis_zeit").
                                case FilterfeldDatentyp.DatePickerZeitZeitraum: //Datum mit Uhrzeit von / bis
                                {
                                    cat.Converter = StringToZeitraumConverter.Instance;
                                    cat.ConverterParameter = "von";
                                    cat.StringFormat = "{0:d}";
                                    cat.ColumnValueType = typeof(DateTime?);
                                    // cat keeps the base name and colname here, so this date
                                    // column is the one without a Von/Bis suffix.
                                    plist.Add(new(Page, item, cat)
                                    {
                                        Parameter = [fffield.ID, 1]
                                    });
                                    plist.Add(new(Page, item, new()
                                    {
                                        Name = (sma.NamePrefix + " " + fffield.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        Titel = $"{sma.TitelPrefix ?? sma.NamePrefix} {(!string.IsNullOrWhiteSpace(fffield.Kurzname) ? fffield.Kurzname : (fffield.Bezeichnung.Length >= 50 ? (fffield.Feldname ?? fffield.Bezeichnung.TrimString(50)) : fffield.Bezeichnung))} Von".Trim(),
                                        UniqueSelectName = colname + "von",
                                        Kategorie = cat.Kategorie,
                                        JOIN = sma.JOIN,
                                        SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderAdressen as ffadr WHERE ffadr.AdresseID = {sma.IdField} AND ffadr.FilterfeldID = {fffield.ID} AND LTRIM(RTRIM(ffadr.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {fffield.ID}) as _ ORDER BY ord)",
                                        ToolTip = sma.ToolTipPrefix is null ? null : sma.ToolTipPrefix + " " + fffield.Bezeichnung.Trim(),
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von_zeit",
                                        StringFormat = "{0:t}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    {
                                        Parameter = [fffield.ID, 2]
                                    });
                                    plist.Add(new(Page, item, new()
                                    {
                                        Name = (sma.NamePrefix + " " + fffield.Bezeichnung + " Bis").Trim(),
                                        UseStichtag = true,
                                        Titel = $"{sma.TitelPrefix ?? sma.NamePrefix} {(!string.IsNullOrWhiteSpace(fffield.Kurzname) ? fffield.Kurzname : (fffield.Bezeichnung.Length >= 50 ? (fffield.Feldname ?? fffield.Bezeichnung.TrimString(50)) : fffield.Bezeichnung))} Bis".Trim(),
                                        UniqueSelectName = colname + "bis",
                                        Kategorie = cat.Kategorie,
                                        JOIN = sma.JOIN,
                                        SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderAdressen as ffadr WHERE ffadr.AdresseID = {sma.IdField} AND ffadr.FilterfeldID = {fffield.ID} AND LTRIM(RTRIM(ffadr.Eintrag)) <> '' UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {fffield.ID}) as _ ORDER BY ord)",
                                        ToolTip = sma.ToolTipPrefix is null ? null : sma.ToolTipPrefix + " " + fffield.Bezeichnung.Trim(),
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "bis_zeit",
                                        StringFormat = "{0:t}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    {
                                        Parameter = [fffield.ID, 3]
                                    });
                                    // All three parts are already added, so the shared add is
                                    // skipped.
                                    continue;
                                }
                                // Integer and double fields parse the stored string into int? or
                                // double? so the grid can sort and filter them numerically.
                                case FilterfeldDatentyp.IntPicker:
                                    cat.Converter = StringToIntConverter.Instance;
                                    cat.ColumnValueType = typeof(int?);
                                    break;
                                case FilterfeldDatentyp.DoublePicker:
                                    cat.Converter = StringToDoubleConverter.Instance;
                                    cat.ColumnValueType = typeof(double?);
                                    break;
                            }
                        }
                        else
                        {
                            // Link types store an ID as text. Each case wraps the existing
                            // subquery in a lookup, and TRY_CAST turns non-numeric entries into
                            // NULL instead of raising an SQL error. Only rows with
                            // TechDatenGeloescht = 0 match.
                            switch ((FilterfeldDatentypLink)fffield.Datentyp)
                            {
                                // Shows the linked company's display name.
                                case FilterfeldDatentypLink.FirmaPicker:
                                    cat.SQLField = "(SELECT Anzeigename FROM QBASE.FirmenBase WHERE TechDatenGeloescht = 0 AND ID = TRY_CAST(" + cat.SQLField + " as int))";
                                    break;
                                // Shows the company display name and, after a CR/LF, the contact
                                // person's first and last name, matched through
                                // KontakteAnsprechpartner by person ID.
                                case FilterfeldDatentypLink.PersonFirmaPicker:
                                    cat.SQLField = "(SELECT FirmenBase.Anzeigename + CHAR(13) + CHAR(10) + " +
                                                     "PersonenBase.NameVorname + ' ' + PersonenBase.NameNachname FROM " +
                                                       "QBASE.FirmenBase " +
                                                       "JOIN QBASE.KontakteAnsprechpartner ON KontakteAnsprechpartner.KontakteId = FirmenBase.ID " +
                                                       "JOIN QBASE.PersonenBase ON KontakteAnsprechpartner.ID = PersonenBase.ID " +
                                                       "WHERE FirmenBase.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 AND PersonenBase.ID = TRY_CAST(" + cat.SQLField + " as int))";
                                    break;

                                // The first line takes Firmenname 1/2 if either is set, else the
                                // person name on the address, else the company display name.
                                // Street with house number and postcode with city follow, each on
                                // its own line. Each ISNULL(x + ' ', '') drops the separator when
                                // x is NULL.
                                case FilterfeldDatentypLink.AdresseFirmaPicker:
                                    cat.SQLField = "(SELECT " +
                                                   "CASE " +
                                                   "WHEN NOT FirmenAdressen.FirmennameName1 IS NULL OR NOT FirmenAdressen.FirmennameName2 IS NULL THEN ISNULL(FirmenAdressen.FirmennameName1 + ' ', '') + ISNULL(FirmenAdressen.FirmennameName2, '') " +
                                                   "WHEN NOT FirmenAdressen.NameNachname IS NULL OR NOT FirmenAdressen.NameVorname IS NULL THEN ISNULL(FirmenAdressen.NameVorname + ' ', '') + ISNULL(FirmenAdressen.NameNachname, '') " +
                                                   "ELSE FirmenBase.Anzeigename " +
                                                   "END + CHAR(13) + CHAR(10) + " +
                                                   "ISNULL(AdressenBase.AnschriftStrasse + ' ', '') + ISNULL(AdressenBase.AnschriftHausNr, '') + CHAR(13) + CHAR(10) + " +
                                                   "ISNULL(AdressenBase.AnschriftPlz+ ' ', '')  + ISNULL(AdressenBase.AnschriftOrt, '') " +
                                                   "FROM " +
                                                   "QBASE.FirmenBase " +
                                                   "JOIN QBASE.FirmenAdressen ON FirmenAdressen.FirmaId = FirmenBase.ID " +
                                                   "JOIN QBASE.AdressenBase ON FirmenAdressen.ID = AdressenBase.ID " +
                                                   "WHERE FirmenBase.TechDatenGeloescht = 0 AND AdressenBase.TechDatenGeloescht = 0 AND AdressenBase.ID = TRY_CAST(" + cat.SQLField + " as int))";
                                    break;
                            }
                        }

                        // Shared add for single-column types; both the Parameter array and
                        // ParameterIndex hold the field ID.
                        plist.Add(new(Page, item, cat)
                        {
                            Parameter = [fffield.ID],
                            ParameterIndex = fffield.ID,
                        });

                    }

                    // Ends the default case, so the foreach moves on to the next property.
                    break;
            }
        }
    }

    /// <summary>
    /// Appends one column per reference number type and kind. A null property for a kind skips that
    /// kind entirely. The person, order and client columns share one sortindex counter, so two
    /// types that both apply to person and order get SortOrder 10001 to 10004 in that order.
    /// </summary>
    private void GetReferenceNumberFields(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, PropertyInfo trnprop, PropertyInfo arnprop, PropertyInfo mrnprop)
    {
        //Porperties abfragen
        var sortindex = 10_000;
        foreach (var item in Enumerations.Listings.ReferenzNrArten)
        {
            // Reference number types marked as deleted produce no columns.
            if (item.TechDaten.Geloescht) continue;
            // A type can apply to several kinds at once and then produces one column per kind.
            if (item.IstPerson && trnprop is not null)
            {
                // Keys are "rft"/"rfa"/"rfm" plus the type ID, e.g. type 5 gives "rft5", "rfa5"
                // and "rfm5", so they stay unique across kinds.
                var colname = "rft" + item.ID;
                // The suffix is added only when the same type also applies to another kind, so
                // otherwise identical names stay distinct. This subquery uses the alias ps for the
                // person, and the column has no UseStichtag.
                plist.Add(new(Page, trnprop, new()
                {
                    SortOrder = ++sortindex,
                    Name = item.Bezeichnung + (item.IstAuftrag || item.IstFirma ? " (Teilnehmer)" : ""),
                    UniqueSelectName = colname,
                    Kategorie = "Stammdaten",
                    SQLField = $"(SELECT TOP(1) Wert FROM QBASE.Referenznummern as rznr WHERE rznr.PersonID = ps.ID AND rznr.ArtID = {item.ID} AND rznr.TechDatenGeloescht = 0)"
                })
                {
                    // The type ID is both the query parameter and the index that tells apart
                    // columns sharing the same property.
                    Parameter = [item.ID],
                    ParameterIndex = item.ID,
                });
            }

            // Order reference numbers are looked up through tv.AuftragID, so the "TV" join must be
            // part of the query.
            if (item.IstAuftrag && arnprop is not null)
            {
                var colname = "rfa" + item.ID;
                plist.Add(new(Page, arnprop, new()
                {
                    SortOrder = ++sortindex,
                    Name = item.Bezeichnung + (item.IstPerson || item.IstFirma ? " (Auftrag)" : ""),
                    UseStichtag = true,
                    UniqueSelectName = colname,
                    Kategorie = "Stammdaten Auftrag",
                    SQLField = $"(SELECT TOP(1) Wert FROM QBASE.Referenznummern as rznr WHERE rznr.AuftragID = tv.AuftragID AND rznr.ArtID = {item.ID} AND rznr.TechDatenGeloescht = 0)",
                    JOIN = ["TV"]
                })
                {
                    Parameter = [item.ID],
                    ParameterIndex = item.ID
                });
            }

            // Client reference numbers follow tv to the order and read its MandantenID. The extra
            // LEFT OUTER JOIN makes auf available and keeps rows whose order is missing, deleted
            // or archived, leaving the value NULL.
            if (item.IstFirma && mrnprop is not null)
            {
                var colname = "rfm" + item.ID;
                plist.Add(new(Page, mrnprop, new()
                {
                    SortOrder = ++sortindex,
                    Name = item.Bezeichnung + (item.IstPerson || item.IstAuftrag ? " (Mandant)" : ""),
                    UseStichtag = true,
                    UniqueSelectName = colname,
                    Kategorie = "Mandant",
                    SQLField = $"(SELECT TOP(1) Wert FROM QBASE.Referenznummern as rznr WHERE rznr.FirmaID = auf.MandantenID AND rznr.ArtID = {item.ID} AND rznr.TechDatenGeloescht = 0)",
                    JOIN = ["TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 "]
                })
                {
                    Parameter = [item.ID],
                    ParameterIndex = item.ID,
                });
            }
        }
    }
}
