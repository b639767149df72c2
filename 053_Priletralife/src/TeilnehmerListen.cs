/*
 * Builds the list of columns a list page can offer. Each entry pairs a reflected property with a
 * CustomDataAttribute that holds display texts, a SQL column expression, the joins it needs and a
 * Parameter array. CreatePropertyList first walks the given properties. Attributed ones become
 * entries, and address-feature properties expand into one entry per matching filter field, while
 * nine specially named properties are set aside. Those set-aside properties then own generated
 * blocks: responsibilities per enum value, licence-gated filter fields for persons, participations
 * and memberships, reference numbers, and, per resource type, booking, feature, creditor and
 * debtor columns. Filter fields and reference-number types come from the cached Listings or a
 * fresh data context, and resource features always come from a new data context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Converters;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.ValueConverter;

namespace Priletra.life
{
    public partial class TeilnehmerListen : BasePage
    {
        /// <summary>
        /// Konstruiert die Liste der zur Abfrage verfügbaren Eigenschaften.
        /// </summary>
        /// <param name="Props">Die vorhandenen Properties.</param>
        /// <param name="Zuständigkeiten">Die Zuständigkeiten die zu berücksichtigen sind. <see langword="null"/> bedeutet alle.</param>
        /// <returns>Die konstruierte Liste.</returns>
        private IEnumerable<SmallTeilnehmerListenPropertyCheck> CreatePropertyList(IEnumerable<PropertyInfo> Props, IEnumerable<Zuständigkeitsarten> Zuständigkeiten = null, SecureString DbConnectionString = null)
        {
            // Entries are appended in the order the sections below run. Each section restarts its
            // own sortOrder counter at 10000, so SortOrder values repeat across sections and only
            // order entries within one block.
            List<SmallTeilnehmerListenPropertyCheck> Result = new List<SmallTeilnehmerListenPropertyCheck>();

            // MandantID is read even before Props is checked. It is used later to filter
            // reference-number types on the separate-connection path and to load resource-type
            // features for the current client. A null Props returns an empty array right after
            // this, before any licence check or database access.
            int MandantID = IdentityManager.ClientId;
            // ----------------------------------------------------------------
            #region Helper
            if (Props == null) return Array.Empty<SmallTeilnehmerListenPropertyCheck>();
            #endregion
            // ----------------------------------------------------------------
            #region BlockProperties
            // Das ist notwendig um die Properties als Block am Ende zubekommen
            PropertyInfo pi_Zuständigkeiten = null;
            // Every slot stays null unless a property with exactly that name appears in Props. A
            // null slot switches off its whole generated block further down. A filled slot makes
            // that property the owner (first constructor argument) of the generated entries
            // instead of producing an entry from its own attributes.
            PropertyInfo pi_Filterfelder = null;
            // MgFilterFelder owns the membership-dependent filter-field columns, which are only
            // built with the club licence.
            PropertyInfo pi_MgFilterfelder = null;
            // PsFilterFelder owns the person-dependent filter-field columns, whose licence test
            // depends on each field's kind.
            PropertyInfo pi_PsFilterfelder = null;

            // The three reference-number slots are tested together through ?? to decide whether
            // reference-number types are loaded at all. Each one separately decides whether its
            // own kind of entry (person, order, client) is created.
            PropertyInfo TnRefnummern = null;
            // AuRefnummern owns the order-related reference numbers, read through the
            // participation's AuftragID.
            PropertyInfo AuRefnummern = null;
            // MdRefnummern owns the client-related reference numbers, read through the order's
            // MandantenID.
            PropertyInfo MdRefnummern = null;

            // RessourcenFF owns the per-resource-type feature columns. Ressourcen owns the fixed
            // booking columns and the creditor and debtor columns. Either one being set opens a
            // data context and loads the resource types.
            PropertyInfo RessourcenFF = null;
            // Ressourcen is tested twice in the resource loop, once before and once after the
            // feature columns, so its entries surround the RessourcenFF entries of each type in
            // Result.
            PropertyInfo Ressourcen = null;
            #endregion
            // ----------------------------------------------------------------
            #region Zufällige Properties
            foreach (PropertyInfo prop in Props)
            {
                // The match is exact and case sensitive. A continue inside this switch jumps to
                // the next property of the foreach, so a captured property skips both attribute
                // checks below. If the sequence holds two properties with the same name, the later
                // one ends up in the slot.
                switch (prop.Name)
                {
                    // Captured Zuständigkeiten is preferred. Without it, the responsibilities
                    // block falls back to the TnListDaten property of that name when kinds are
                    // passed explicitly.
                    case "Zuständigkeiten": pi_Zuständigkeiten = prop; continue;
                    // FilterFelder does double duty: it owns the participation filter-field block,
                    // and it is the only slot that causes the filter-field array to be loaded.
                    case "FilterFelder": pi_Filterfelder = prop; continue;
                    case "MgFilterFelder": pi_MgFilterfelder = prop; continue;
                    case "PsFilterFelder": pi_PsFilterfelder = prop; continue;
                    // TnRefnummern entries are keyed on the person alias ps and set no
                    // UseStichtag.
                    case "TnRefnummern": TnRefnummern = prop; continue;
                    case "AuRefnummern": AuRefnummern = prop; continue;
                    case "MdRefnummern": MdRefnummern = prop; continue;
                    // RessourcenFF and Ressourcen share one data context and one grouped query.
                    // Only the set of added entries differs.
                    case "RessourcenFF": RessourcenFF = prop; continue;
                    case "Ressourcen": Ressourcen = prop; continue;
                }
                // CustomDataAttribute
                CustomDataAttribute x0 = (CustomDataAttribute) prop.GetCustomAttributes(typeof(CustomDataAttribute), false).FirstOrDefault();
                // Properties that carry a CustomDataAttribute become one entry each, using the
                // first attribute found and no Parameter. The same property may still pass the
                // AddressMerkmalAttribute check that follows and add more entries.
                if (x0 != null)
                {
                    // The attribute instance read from the property goes into the entry as is. No
                    // texts or SQL are generated for it here.
                    Result.Add(new SmallTeilnehmerListenPropertyCheck(prop, x0));
                }
                // CustomDataAttribute für Adress-Merkmale
                AddressMerkmalAttribute ama = (AddressMerkmalAttribute) prop.GetCustomAttribute(typeof(AddressMerkmalAttribute));
                // A property marked with AddressMerkmalAttribute becomes a column per filter field
                // of the matching address kind. Each column reads the value stored for that
                // address, or the field's default value when nothing is stored.
                if (ama != null)
                {
                    // Felder stays lazy until the OrderBy and ToArray in the loop header
                    // materialise it.
                    IEnumerable<Filterfelder> Felder;
                    // Company-address filters are used when IsPersonAdresse is false,
                    // person-address filters otherwise. A field that has both flags therefore
                    // appears for both kinds of address property.
                    if (!ama.IsPersonAdresse) Felder = Enumerations.Listings.Filterfelder.Where(x => x.IstFirmenAdressfilter);
                    else Felder = Enumerations.Listings.Filterfelder.Where(x => x.IstPersonenAdressfilter);
                    // sortOrder is pre-incremented through sortOrder += 1 inside each initializer,
                    // so the first field gets 10001 and the next 10002. The counter restarts for
                    // every address property.
                    int sortOrder = 10000;
                    // Fields are sorted by Feldname, or by Bezeichnung where Feldname is null, so
                    // both keys interleave in one order. ToArray evaluates the filter and sort
                    // once before the loop.
                    foreach (Filterfelder x3 in Felder.OrderBy(x => x.Feldname ?? x.Bezeichnung).ToArray())
                    {
                        // The unique name joins the property name, "_ff" and the field ID. For
                        // example, a property "Anschrift" with field 17 gives "Anschrift_ff17".
                        // Range variants append "von" or "bis".
                        string uniq = prop.Name + "_ff" + x3.ID;
                        // With NamePrefix null, Name " Branche" trims to "Branche". ToolTip stays
                        // null without a ToolTipPrefix. In Titel, Trim applies only to the chosen
                        // label (Kurzname, or else Bezeichnung, or else Feldname or TrimString for
                        // a Bezeichnung of 50 or more characters), so the prefix and its space
                        // stay untrimmed. SQLField takes the first non-blank Eintrag for the
                        // address given by the ama.IdField expression and this field. Otherwise it
                        // takes StandardWert, because ord 1 sorts before ord 2. COLLATE gives the
                        // default value an explicit collation for the UNION ALL.
                        CustomDataAttribute cda2 = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = (ama.NamePrefix + " " + x3.Bezeichnung).Trim(),
                            UseStichtag = true,
                            ToolTip = ama.ToolTipPrefix == null ? null : ama.ToolTipPrefix + " " + x3.Bezeichnung.Trim(),
                            Titel = (ama.TitelPrefix ?? ama.NamePrefix) + " " + (string.IsNullOrWhiteSpace(x3.Kurzname) ? (x3.Bezeichnung.Length >= 50 ? (x3.Feldname ?? StringExtensions.TrimString(x3.Bezeichnung, 50, 0, ' ')) : x3.Bezeichnung) : x3.Kurzname).Trim(),
                            UniqueSelectName = uniq,
                            Kategorie = ama.Kategorie,
                            JOIN = ama.JOIN,
                            SQLField =
                            $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderAdressen as ffadr WHERE ffadr.AdresseID = {ama.IdField} AND ffadr.FilterfeldID = {x3.ID} AND LTRIM(RTRIM(ffadr.Eintrag)) <> '' " +
                            $"UNION ALL Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {x3.ID}) as _ ORDER BY ord)"
                        };
                        // Type handling applies only when DatentypIsLink is false or null. Link
                        // fields, and Datentyp values the switch does not list, keep no converter
                        // and the default column type, and reach the single add at the end with
                        // Parameter [ID].
                        if (x3.DatentypIsLink != true)
                        {
                            // Cases ending in break only configure cda2 and then reach the common
                            // add below. Cases 8, 9, 10 and 11 add their own entries and end with
                            // continue, which moves to the next filter field and skips that add.
                            switch (x3.Datentyp)
                            {
                                // Datentyp 12 uses the inverted instance of NullToBooleanConverter
                                // and declares a bool? column.
                                case 12:
                                    cda2.Converter = NullToBooleanConverter.InstanceInvert;
                                    cda2.ColumnValueType = typeof(bool?);
                                    break;
                                // Datentyp 2 converts the stored text with StringToBoolConverter
                                // and also declares a bool? column.
                                case 2:
                                    cda2.Converter = StringToBoolConverter.Instance;
                                    cda2.ColumnValueType = typeof(bool?);
                                    break;
                                // Datentypes 5, 6 and 7 all use StringToDateConverter with a
                                // DateTime? column. They differ only in the .NET format: "d" is
                                // short date, "t" is short time and "g" is short date plus short
                                // time.
                                case 5:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:d}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 6:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:t}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 7:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:g}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                // Datentyp 8 becomes two columns that read the same SQL value.
                                // cda2 is turned into the "Bis" column, with names, tooltip and
                                // unique name suffixed and ConverterParameter "bis". A freshly
                                // built attribute becomes the "Von" column with "von". If ToolTip
                                // was null, += leaves just " Bis", because C# string concatenation
                                // treats null as empty.
                                case 8:
                                    cda2.Name += " Bis";
                                    cda2.Titel += " Bis";
                                    cda2.ToolTip += " Bis";
                                    cda2.UniqueSelectName += "bis";
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    cda2.ConverterParameter = "bis";
                                    cda2.StringFormat = "{0:d}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    // The "Von" entry copies Kategorie and SQLField from cda2, so
                                    // both halves share the subquery. It is added first with
                                    // Parameter [ID, 1], so Result holds the pair in Von-then-Bis
                                    // order. Its UniqueSelectName is uniq + "von", while cda2 now
                                    // carries uniq + "bis".
                                    Result.Add(new(prop, new CustomDataAttribute()
                                    {
                                        Name = (ama.NamePrefix + " " + x3.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        ToolTip = ama.ToolTipPrefix == null ? null : ama.ToolTipPrefix + " " + x3.Bezeichnung.Trim() + " Von",
                                        Titel = ((ama.TitelPrefix ?? ama.NamePrefix) + " " + (string.IsNullOrWhiteSpace(x3.Kurzname) ? (x3.Bezeichnung.Length >= 50 ? (x3.Feldname ?? StringExtensions.TrimString(x3.Bezeichnung, 50, 0, ' ')) : x3.Bezeichnung) : x3.Kurzname) + " Von").Trim(),
                                        UniqueSelectName = uniq + "von",
                                        Kategorie = cda2.Kategorie,
                                        JOIN = ama.JOIN,
                                        SQLField = cda2.SQLField,
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von",
                                        StringFormat = "{0:d}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    { Parameter = new object[] { x3.ID, 1 } });
                                    // cda2 is added here as the "Bis" half with [ID, 2]. The
                                    // continue that follows keeps it from being added again at the
                                    // end of the loop body.
                                    Result.Add(new(prop, cda2) { Parameter = new object[] { x3.ID, 2 } });
                                    continue;
                                // Datentyp 11 uses the same Von/Bis split as 8, but both halves
                                // use the general format "{0:g}", which shows date and short time.
                                case 11:
                                    cda2.Name += " Bis";
                                    cda2.Titel += " Bis";
                                    cda2.ToolTip += " Bis";
                                    cda2.UniqueSelectName += "bis";
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    cda2.ConverterParameter = "bis";
                                    cda2.StringFormat = "{0:g}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    // The "Von" half mirrors the Datentyp 8 case except for the
                                    // format. Like there, it takes no SortOrder value from the
                                    // shared counter.
                                    Result.Add(new(prop, new CustomDataAttribute()
                                    {
                                        Name = (ama.NamePrefix + " " + x3.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        ToolTip = ama.ToolTipPrefix == null ? null : ama.ToolTipPrefix + " " + x3.Bezeichnung.Trim() + " Von",
                                        Titel = ((ama.TitelPrefix ?? ama.NamePrefix) + " " + (string.IsNullOrWhiteSpace(x3.Kurzname) ? (x3.Bezeichnung.Length >= 50 ? (x3.Feldname ?? StringExtensions.TrimString(x3.Bezeichnung, 50, 0, ' ')) : x3.Bezeichnung) : x3.Kurzname) + " Von").Trim(),
                                        UniqueSelectName = uniq + "von",
                                        Kategorie = cda2.Kategorie,
                                        JOIN = ama.JOIN,
                                        SQLField = cda2.SQLField,
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von",
                                        StringFormat = "{0:g}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    { Parameter = new object[] { x3.ID, 1 } });
                                    Result.Add(new(prop, cda2) { Parameter = new object[] { x3.ID, 2 } });
                                    continue;
                                // Datentyp 9 splits the same way, but passes "von_zeit" and
                                // "bis_zeit" to StringToZeitraumConverter and formats both halves
                                // with short time "{0:t}".
                                case 9:
                                    cda2.Name += " Bis";
                                    cda2.Titel += " Bis";
                                    cda2.ToolTip += " Bis";
                                    cda2.UniqueSelectName += "bis";
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    cda2.ConverterParameter = "bis_zeit";
                                    cda2.StringFormat = "{0:t}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    // The Von half of Datentyp 9 uses ConverterParameter
                                    // "von_zeit", matching the "bis_zeit" given to cda2 above.
                                    Result.Add(new(prop, new CustomDataAttribute()
                                    {
                                        Name = (ama.NamePrefix + " " + x3.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        ToolTip = ama.ToolTipPrefix == null ? null : ama.ToolTipPrefix + " " + x3.Bezeichnung.Trim() + " Von",
                                        Titel = ((ama.TitelPrefix ?? ama.NamePrefix) + " " + (string.IsNullOrWhiteSpace(x3.Kurzname) ? (x3.Bezeichnung.Length >= 50 ? (x3.Feldname ?? StringExtensions.TrimString(x3.Bezeichnung, 50, 0, ' ')) : x3.Bezeichnung) : x3.Kurzname) + " Von").Trim(),
                                        UniqueSelectName = uniq + "von",
                                        Kategorie = cda2.Kategorie,
                                        JOIN = ama.JOIN,
                                        SQLField = cda2.SQLField,
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von_zeit",
                                        StringFormat = "{0:t}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    { Parameter = new object[] { x3.ID, 1 } });
                                    Result.Add(new(prop, cda2) { Parameter = new object[] { x3.ID, 2 } });
                                    continue;
                                // Datentyp 10 yields three entries from one SQL value. cda2 keeps
                                // its plain name and uniq and uses "von" with short date ([ID,
                                // 1]). A "Von" entry uses "von_zeit" with short time ([ID, 2]). A
                                // "Bis" entry uses "bis_zeit" with short time ([ID, 3]). Unlike 8,
                                // 9 and 11, cda2 gets no suffix here.
                                case 10:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    cda2.ConverterParameter = "von";
                                    cda2.StringFormat = "{0:d}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    // cda2 is added before the two time entries, so the date part
                                    // comes first among the three in Result.
                                    Result.Add(new(prop, cda2) { Parameter = new object[] { x3.ID, 1 } });
                                    // The time-of-day "Von" entry takes uniq + "von". That does
                                    // not clash with cda2, which keeps the bare uniq in this case.
                                    Result.Add(new(prop, new CustomDataAttribute()
                                    {
                                        Name = (ama.NamePrefix + " " + x3.Bezeichnung + " Von").Trim(),
                                        UseStichtag = true,
                                        ToolTip = ama.ToolTipPrefix == null ? null : ama.ToolTipPrefix + " " + x3.Bezeichnung.Trim() + " Von",
                                        Titel = ((ama.TitelPrefix ?? ama.NamePrefix) + " " + (string.IsNullOrWhiteSpace(x3.Kurzname) ? (x3.Bezeichnung.Length >= 50 ? (x3.Feldname ?? StringExtensions.TrimString(x3.Bezeichnung, 50, 0, ' ')) : x3.Bezeichnung) : x3.Kurzname) + " Von").Trim(),
                                        UniqueSelectName = uniq + "von",
                                        Kategorie = cda2.Kategorie,
                                        JOIN = ama.JOIN,
                                        SQLField = cda2.SQLField,
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "von_zeit",
                                        StringFormat = "{0:t}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    { Parameter = new object[] { x3.ID, 2 } });
                                    // The "Bis" entry is a fresh attribute with uniq + "bis". It
                                    // copies Kategorie and SQLField from cda2 like the other range
                                    // halves.
                                    Result.Add(new(prop, new CustomDataAttribute()
                                    {
                                        Name = (ama.NamePrefix + " " + x3.Bezeichnung + " Bis").Trim(),
                                        UseStichtag = true,
                                        ToolTip = ama.ToolTipPrefix == null ? null : ama.ToolTipPrefix + " " + x3.Bezeichnung.Trim() + " Bis",
                                        Titel = ((ama.TitelPrefix ?? ama.NamePrefix) + " " + (string.IsNullOrWhiteSpace(x3.Kurzname) ? (x3.Bezeichnung.Length >= 50 ? (x3.Feldname ?? StringExtensions.TrimString(x3.Bezeichnung, 50, 0, ' ')) : x3.Bezeichnung) : x3.Kurzname) + " Bis").Trim(),
                                        UniqueSelectName = uniq + "bis",
                                        Kategorie = cda2.Kategorie,
                                        JOIN = ama.JOIN,
                                        SQLField = cda2.SQLField,
                                        Converter = StringToZeitraumConverter.Instance,
                                        ConverterParameter = "bis_zeit",
                                        StringFormat = "{0:t}",
                                        ColumnValueType = typeof(DateTime?)
                                    })
                                    { Parameter = new object[] { x3.ID, 3 } });
                                    // continue prevents cda2, already added with [ID, 1], from
                                    // being added a second time with [ID].
                                    continue;
                                // Datentyp 3 declares an int? column through StringToIntConverter.
                                case 3:
                                    cda2.Converter = StringToIntConverter.Instance;
                                    cda2.ColumnValueType = typeof(int?);
                                    break;
                                // Datentyp 4 declares a double? column through
                                // StringToDoubleConverter.
                                case 4:
                                    cda2.Converter = StringToDoubleConverter.Instance;
                                    cda2.ColumnValueType = typeof(double?);
                                    break;
                            }
                        }
                        // On the common path every field gets one entry whose Parameter holds only
                        // the field ID. The range entries above carry a two-element array instead.
                        Result.Add(new(prop, cda2) { Parameter = new object[] { x3.ID } });
                    }
                }
            }
            #endregion
            // ----------------------------------------------------------------
            #region Pseudoproperty Zuständigkeiten
            // wenn es keine Property gibt aber Liste da ist
            if (pi_Zuständigkeiten == null && Zuständigkeiten != null && Zuständigkeiten.Any()) pi_Zuständigkeiten = typeof(TnListDaten).GetProperty("Zuständigkeiten");

            // Just before this, if Props had no property named Zuständigkeiten but a non-empty
            // list of kinds was passed, the TnListDaten property of that name stands in as owner.
            // GetProperty returns null when no such property exists, and then this block is
            // skipped. An empty, non-null list without the property adds nothing.
            if(pi_Zuständigkeiten != null)
            {
                // ohne Filter also alle verwenden
                Zuständigkeiten ??= Enum.GetValues(typeof(Zuständigkeitsarten)).OfType<Zuständigkeitsarten>();
                // für alle Zuständigkeiten ein Element erstellen
                int sortOrder = 10000;
                // A null list is replaced by every value of Zuständigkeitsarten. A passed list is
                // used as given, so a duplicated value produces two entries with the same
                // UniqueSelectName, and an empty list produces none.
                foreach (Zuständigkeitsarten zk_art in Zuständigkeiten)
                {
                    // uniq and cda are assigned in whichever range branch matches. Values that
                    // match no branch leave them unused.
                    string uniq;
                    CustomDataAttribute cda;
                    // The enum's integer value selects the kind. Below 50 gives "tzk" with zArt 1
                    // keyed by tv.ID. 50–99 gives "mzk" with zArt 2 keyed by ps.ID. 100–149 gives
                    // "azk" with zArt 3 keyed by auf.ID. 150–249 gives "gzk" with zArt 4. Values
                    // of 250 or more add nothing. For example, a value of 120 yields "azk120" with
                    // Art = 120 AND zArt = 3.
                    if ((int) zk_art < 50)
                    {
                        uniq = "tzk" + (int) zk_art;
                        // Names is read from @Zuständigkeiten, which the statement executing this
                        // SQL must declare and fill. The JOIN token "TV" is the same one every
                        // tv-based column in this method lists.
                        cda = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = zk_art.GetEnumDescription(true) + " (Maßnahme)",
                            UseStichtag = true,
                            Titel = zk_art.GetEnumDescription(true),
                            UniqueSelectName = uniq,
                            Kategorie = "Zuständigkeiten",
                            SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = tv.ID AND Art = " + (int) zk_art + " AND zArt = 1)",
                            ZuständigkeitsArt = 1,
                            JOIN = new[] { "TV" }
                        };
                        // Parameter holds the enum's integer value. The shared sortOrder follows
                        // the order of the kinds list across all four branches.
                        Result.Add(new(pi_Zuständigkeiten, cda) { Parameter = new object[] { (int) zk_art } });
                    }
                    else if ((int) zk_art < 100)
                    {
                        // This branch is keyed on ps.ID, sets no UseStichtag and lists no JOIN,
                        // unlike the tv- and auf-based kinds.
                        uniq = "mzk" + (int) zk_art;
                        cda = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = zk_art.GetEnumDescription(true) + " (Medizinisch)",
                            Titel = zk_art.GetEnumDescription(true),
                            UniqueSelectName = uniq,
                            Kategorie = "Zuständigkeiten",
                            SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = ps.ID AND Art = " + (int) zk_art + " AND zArt = 2)",
                            ZuständigkeitsArt = 2
                        };
                        // These entries hang under the same Zuständigkeiten property as the other
                        // kinds. Only Name suffix, SQL key and ZuständigkeitsArt differ.
                        Result.Add(new(pi_Zuständigkeiten, cda) { Parameter = new object[] { (int) zk_art } });
                    }
                    else if ((int) zk_art < 150)
                    {
                        // This kind needs the participation's order. The JOIN list adds "TV" and a
                        // left join to QBASE.Auftraege as auf, limited to undeleted, unarchived
                        // orders.
                        uniq = "azk" + (int) zk_art;
                        cda = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = zk_art.GetEnumDescription(true) + " (Auftrag)",
                            UseStichtag = true,
                            Titel = zk_art.GetEnumDescription(true),
                            UniqueSelectName = uniq,
                            Kategorie = "Zuständigkeiten",
                            SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = auf.ID AND Art = " + (int) zk_art + " AND zArt = 3)",
                            ZuständigkeitsArt = 3,
                            JOIN = new[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " }
                        };
                        // The auf join text matches the one used by the client reference-number
                        // columns, so both depend on the same alias definition.
                        Result.Add(new(pi_Zuständigkeiten, cda) { Parameter = new object[] { (int) zk_art } });
                    }
                    else if ((int) zk_art < 250)
                    {
                        // SQLField keys on ps.ID and SQLFieldTV offers the same lookup keyed on
                        // tv.ID. The attribute carries both forms.
                        uniq = "gzk" + (int) zk_art;
                        cda = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = zk_art.GetEnumDescription(true) + " (Gruppen)",
                            Titel = zk_art.GetEnumDescription(true),
                            UniqueSelectName = uniq,
                            Kategorie = "Zuständigkeiten",
                            SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = ps.ID AND Art = " + (int) zk_art + " AND zArt = 4)",
                            SQLFieldTV = "(SELECT Names FROM @Zuständigkeiten WHERE ID = tv.ID AND Art = " + (int) zk_art + " AND zArt = 4)",
                            ZuständigkeitsArt = 4
                        };
                        // Neither UseStichtag nor JOIN is set for this kind.
                        Result.Add(new(pi_Zuständigkeiten, cda) { Parameter = new object[] { (int) zk_art } });
                    }
                }
            }
            #endregion
            // ----------------------------------------------------------------
            #region Pseudoproperties DynamischeFilterFelder
            Filterfelder[] ffs = Array.Empty<Filterfelder>();
            // Both arrays start empty, so the loops below can iterate them even when nothing is
            // loaded.
            Referenznummerarten[] rzns = Array.Empty<Referenznummerarten>();
            // Gibt es diese Properties bzw. Listen?
            if (pi_Filterfelder != null || (TnRefnummern ?? AuRefnummern ?? MdRefnummern) != null)
            {
                // wenn die Datenbankverbindung nicht angegeben wurde, dann müssen wir das nicht extra holen 
                if (DbConnectionString == null || MainModule.DbConnectionString == DbConnectionString)
                {
                    // nur bei Bedarf
                    if (pi_Filterfelder != null)
                    {
                        // Without a connection string, or with the very SecureString object
                        // MainModule holds (== on SecureString compares references), the cached
                        // Listings are used. ffs is filled only when FilterFelder was captured.
                        // The PsFilterFelder and MgFilterFelder blocks iterate this same array and
                        // find it empty otherwise.
                        ffs = Listings.Filterfelder.ToArray();
                    }
                    // This repeats the ?? test that opened the outer block, so reference-number
                    // types load only when at least one reference-number property exists.
                    if ((TnRefnummern ?? AuRefnummern ?? MdRefnummern) != null)
                    {
                        // ReferenzNrArten from Listings is taken without further filtering here.
                        // Deleted types are skipped later in the reference-number loop.
                        rzns = Listings.ReferenzNrArten.ToArray();
                    }
                }
                else
                {
                    // For another connection string, a data context is opened on it and disposed
                    // at the end of the using block, after both arrays are filled.
                    using (QlDataContext db = ConnectionManager.NewDataContext("Hole Filterfelder und Referenznummerarten", DbConnectionString))
                    {
                        // nur bei Bedarf
                        if (pi_Filterfelder != null)
                        {
                            // Filter fields come from Listings on this path too. Only the
                            // reference-number types are queried through db.
                            ffs = Listings.Filterfelder.ToArray();
                        }
                        if ((TnRefnummern ?? AuRefnummern ?? MdRefnummern) != null)
                        {
                            // This keeps undeleted types that belong to no client or to MandantID,
                            // ordered by Bezeichnung. AsNoTracking skips change tracking. ToArray
                            // runs the query before the context is disposed.
                            rzns = db.Referenznummerarten.AsNoTracking().Where(l => l.TechDaten.Geloescht == false && (l.MandantID.HasValue == false || l.MandantID == MandantID)).OrderBy(l => l.Bezeichnung).ToArray();
                        }
                    }
                }
            }
            // The licence flags gate the filter-field blocks. fact covers participant and case
            // filters and the participation block. @base covers staff filters. club covers member
            // filters and the membership block.
            bool club = Licensing.IsLicensed(Licensing.Modules.club);
            bool business = Licensing.IsLicensed(Licensing.Modules.@base);
            bool fact = Licensing.IsLicensed(Licensing.Modules.fact);

            // zu jedem aktiven Teilnehmerfilterfeld die CDAs erstellen
            if (pi_PsFilterfelder != null && ffs != null)
            {
                // This block needs PsFilterFelder and a non-empty ffs. Its counter restarts at
                // 10000, so its first entry gets 10001.
                int sortOrder = 10000;
                foreach (Filterfelder x in ffs)
                {
                    // A field qualifies if any of its kinds is licensed. For example, a staff
                    // filter is offered with the @base licence even when fact is missing. The
                    // non-short-circuit & on bools gives the same result as && here.
                    if (((x.IstTeilnehmerfilter || x.IstFallfilter) & fact) || ((x.IstMitarbeiterfilter) & business) || ((x.IstMitgliederfilter) & club))
                    {
                        // Fields hidden in lists (InListenSichtbar false) get no column in any of
                        // the three filter-field blocks.
                        if (x.InListenSichtbar)
                        {
                            string uniq = "psff" + x.ID;
                            // SQLField takes the first Eintrag from FilterfelderTn for person
                            // ps.ID. A row tied to a participation counts only when the person
                            // appears in QBASE.MandantenMitarbeiter. Only ps is referenced, so no
                            // JOIN is listed.
                            CustomDataAttribute cda2 = new()
                            {
                                SortOrder = sortOrder += 1,
                                Name = x.Bezeichnung,
                                UseStichtag = true,
                                Titel = string.IsNullOrWhiteSpace(x.Kurzname) ? (x.Bezeichnung.Length >= 50 ? (x.Feldname ?? StringExtensions.TrimString(x.Bezeichnung, 50, 0, ' ')) : x.Bezeichnung) : x.Kurzname,
                                ToolTip = x.Bezeichnung,
                                UniqueSelectName = uniq,
                                Kategorie = "Personenabhängige Merkmale",
                                SQLField =
                                $"(SELECT TOP(1) Eintrag FROM FILTER.FilterfelderTn as fftn WHERE fftn.PersonID = ps.ID AND (fftn.TeilnahmeverlaufID IS NULL OR ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter)) AND fftn.FilterfeldID = {x.ID})"
                            };
                            // The mapping matches the address fields except for types 8–11. Here
                            // they get only StringToZeitraumConverter, with no format or column
                            // type, and stay a single entry.
                            if (x.DatentypIsLink != true)
                            {
                                switch (x.Datentyp)
                                {
                                    case 12:
                                        cda2.Converter = NullToBooleanConverter.InstanceInvert;
                                        cda2.ColumnValueType = typeof(bool?);
                                        break;
                                    case 2:
                                        cda2.Converter = StringToBoolConverter.Instance;
                                        cda2.ColumnValueType = typeof(bool?);
                                        break;
                                    case 5:
                                        cda2.Converter = StringToDateConverter.Instance;
                                        cda2.StringFormat = "{0:d}";
                                        cda2.ColumnValueType = typeof(DateTime?);
                                        break;
                                    case 6:
                                        cda2.Converter = StringToDateConverter.Instance;
                                        cda2.StringFormat = "{0:t}";
                                        cda2.ColumnValueType = typeof(DateTime?);
                                        break;
                                    case 7:
                                        cda2.Converter = StringToDateConverter.Instance;
                                        cda2.StringFormat = "{0:g}";
                                        cda2.ColumnValueType = typeof(DateTime?);
                                        break;
                                    case 8:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 11:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 9:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 10:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 3:
                                        cda2.Converter = StringToIntConverter.Instance;
                                        cda2.ColumnValueType = typeof(int?);
                                        break;
                                    case 4:
                                        cda2.Converter = StringToDoubleConverter.Instance;
                                        cda2.ColumnValueType = typeof(double?);
                                        break;
                                }
                            }
                            // Parameter holds only the field ID, the same shape as the other
                            // single filter-field entries.
                            Result.Add(new(pi_PsFilterfelder, cda2) { Parameter = new object[] { x.ID } });
                        }
                    }
                }
            }
            // The participation block needs the fact licence, a captured FilterFelder and person
            // filters visible in lists.
            if (fact && pi_Filterfelder != null && ffs != null)
            {
                int sortOrder = 10000;
                foreach (Filterfelder x in ffs)
                {
                    if (x.IstPersonenfilter && x.InListenSichtbar)
                    {
                        string uniq = "ff" + x.ID;
                        // This column keys on tv.ID and excludes persons listed in
                        // MandantenMitarbeiter, which is the reverse of the staff condition in the
                        // psff column. uniq uses the prefix "ff".
                        CustomDataAttribute cda2 = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = x.Bezeichnung,
                            UseStichtag = true,
                            Titel = string.IsNullOrWhiteSpace(x.Kurzname) ? (x.Bezeichnung.Length >= 50 ? (x.Feldname ?? StringExtensions.TrimString(x.Bezeichnung, 50, 0, ' ')) : x.Bezeichnung) : x.Kurzname,
                            ToolTip = x.Bezeichnung,
                            UniqueSelectName = uniq,
                            Kategorie = "Teilnahmeabhängige Merkmale",
                            SQLField = $"(SELECT TOP(1) Eintrag FROM FILTER.FilterfelderTn as fftn WHERE fftn.TeilnahmeverlaufID = tv.ID AND Not ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter) AND fftn.FilterfeldID = {x.ID})",
                            JOIN = new[] { "TV" },
                        };
                        // The type mapping is identical to the person-dependent block. Range types
                        // again stay single entries.
                        if (x.DatentypIsLink != true)
                        {
                            switch (x.Datentyp)
                            {
                                case 12:
                                    cda2.Converter = NullToBooleanConverter.InstanceInvert;
                                    cda2.ColumnValueType = typeof(bool?);
                                    break;
                                case 2:
                                    cda2.Converter = StringToBoolConverter.Instance;
                                    cda2.ColumnValueType = typeof(bool?);
                                    break;
                                case 5:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:d}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 6:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:t}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 7:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:g}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 8:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 11:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 9:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 10:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 3:
                                    cda2.Converter = StringToIntConverter.Instance;
                                    cda2.ColumnValueType = typeof(int?);
                                    break;
                                case 4:
                                    cda2.Converter = StringToDoubleConverter.Instance;
                                    cda2.ColumnValueType = typeof(double?);
                                    break;
                            }
                        }
                        // These entries hang under FilterFelder and carry Parameter [ID].
                        Result.Add(new(pi_Filterfelder, cda2) { Parameter = new object[] { x.ID } });
                    }
                }
            }
            // The membership block needs the club licence, a captured MgFilterFelder and
            // membership filters visible in lists.
            if (club && pi_MgFilterfelder != null && ffs != null)
            {
                int sortOrder = 10000;
                foreach (Filterfelder x in ffs)
                {
                    if (x.IstMitgliedschaftsfilter && x.InListenSichtbar)
                    {
                        string uniq = "mgff" + x.ID;
                        // The value is read through mg.ID. Every membership column lists the same
                        // left join to QCLUB.Mitgliedschaften on the person, limited to undeleted,
                        // unarchived memberships.
                        CustomDataAttribute cda2 = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = x.Bezeichnung,
                            UseStichtag = true,
                            Titel = string.IsNullOrWhiteSpace(x.Kurzname) ? (x.Bezeichnung.Length >= 50 ? (x.Feldname ?? StringExtensions.TrimString(x.Bezeichnung, 50, 0, ' ')) : x.Bezeichnung) : x.Kurzname,
                            ToolTip = x.Bezeichnung,
                            UniqueSelectName = uniq,
                            Kategorie = "Mitgliedschaftsabhängige Merkmale",
                            SQLField = $"(SELECT TOP(1) Eintrag FROM FILTER.FilterfelderMitgliedschaften as ffmg WHERE ffmg.MitgliedschaftID = mg.ID AND ffmg.FilterfeldID = {x.ID})",
                            JOIN = new[] { "LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 " },
                        };
                        // Same type mapping as the other filter-field blocks.
                        if (x.DatentypIsLink != true)
                        {
                            switch (x.Datentyp)
                            {
                                case 12:
                                    cda2.Converter = NullToBooleanConverter.InstanceInvert;
                                    cda2.ColumnValueType = typeof(bool?);
                                    break;
                                case 2:
                                    cda2.Converter = StringToBoolConverter.Instance;
                                    cda2.ColumnValueType = typeof(bool?);
                                    break;
                                case 5:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:d}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 6:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:t}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 7:
                                    cda2.Converter = StringToDateConverter.Instance;
                                    cda2.StringFormat = "{0:g}";
                                    cda2.ColumnValueType = typeof(DateTime?);
                                    break;
                                case 8:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 11:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 9:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 10:
                                    cda2.Converter = StringToZeitraumConverter.Instance;
                                    break;
                                case 3:
                                    cda2.Converter = StringToIntConverter.Instance;
                                    cda2.ColumnValueType = typeof(int?);
                                    break;
                                case 4:
                                    cda2.Converter = StringToDoubleConverter.Instance;
                                    cda2.ColumnValueType = typeof(double?);
                                    break;
                            }
                        }
                        // Entries hang under MgFilterFelder with Parameter [ID] and unique names
                        // "mgff" + ID.
                        Result.Add(new(pi_MgFilterfelder, cda2) { Parameter = new object[] { x.ID } });
                    }
                }
            }
            #endregion
            #region Pseudoproperties DynamischeReferenznummerfelder
            // Each reference-number type can produce up to three entries: one per kind it applies
            // to whose property was captured. sortOrder is shared across all three kinds in the
            // order of rzns.
            if ((TnRefnummern ?? AuRefnummern ?? MdRefnummern) != null && rzns != null)
            {
                int sortOrder = 10000;
                foreach (Referenznummerarten x in rzns)
                {
                    // Deleted types are skipped here. This matters on the Listings path, where no
                    // deletion filter was applied when loading.
                    if (x.TechDaten.Geloescht == true) continue;
                    // The "(Teilnehmer)" suffix depends on the type's flags, not on which
                    // properties exist. A type with IstPerson and IstFirma is named "X
                    // (Teilnehmer)" even without MdRefnummern. The SQL takes the first undeleted
                    // Wert for ps.ID.
                    if (x.IstPerson && TnRefnummern != null)
                    {
                        string uniq = "rft" + x.ID;
                        CustomDataAttribute cda2 = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = x.Bezeichnung + ((x.IstAuftrag || x.IstFirma) ? " (Teilnehmer)" : ""),
                            UniqueSelectName = uniq,
                            Kategorie = "Stammdaten",
                            SQLField = $"(SELECT TOP(1) Wert FROM QBASE.Referenznummern as rznr WHERE rznr.PersonID = ps.ID AND rznr.ArtID = {x.ID} AND rznr.TechDatenGeloescht = 0)"
                        };
                        // Parameter is the reference-number type ID, for this and the other two
                        // kinds.
                        Result.Add(new(TnRefnummern, cda2) { Parameter = new object[] { x.ID } });

                    }
                    // Order reference numbers use tv.AuftragID, so they list JOIN "TV" and set
                    // UseStichtag.
                    if (x.IstAuftrag && AuRefnummern != null)
                    {
                        string uniq = "rfa" + x.ID;
                        CustomDataAttribute cda2 = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = x.Bezeichnung + ((x.IstPerson || x.IstFirma) ? " (Auftrag)" : ""),
                            UseStichtag = true,
                            UniqueSelectName = uniq,
                            Kategorie = "Stammdaten Auftrag",
                            SQLField = $"(SELECT TOP(1) Wert FROM QBASE.Referenznummern as rznr WHERE rznr.AuftragID = tv.AuftragID AND rznr.ArtID = {x.ID} AND rznr.TechDatenGeloescht = 0)",
                            JOIN = new[] { "TV" }
                        };
                        // The unique name prefix "rfa" keeps these apart from "rft" and "rfm" for
                        // the same type ID.
                        Result.Add(new(AuRefnummern, cda2) { Parameter = new object[] { x.ID } });
                    }
                    // Client reference numbers use auf.MandantenID, so they list "TV" and the same
                    // Auftraege left join as the order responsibilities.
                    if (x.IstFirma && MdRefnummern != null)
                    {
                        string uniq = "rfm" + x.ID;
                        CustomDataAttribute cda2 = new()
                        {
                            SortOrder = sortOrder += 1,
                            Name = x.Bezeichnung + ((x.IstPerson || x.IstAuftrag) ? " (Mandant)" : ""),
                            UseStichtag = true,
                            UniqueSelectName = uniq,
                            Kategorie = "Referenznummern Mandant",
                            SQLField = $"(SELECT TOP(1) Wert FROM QBASE.Referenznummern as rznr WHERE rznr.FirmaID = auf.MandantenID AND rznr.ArtID = {x.ID} AND rznr.TechDatenGeloescht = 0)",
                            JOIN = new[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " }
                        };
                        // Kategorie differs per kind, so one type may show up in three groups.
                        Result.Add(new(MdRefnummern, cda2) { Parameter = new object[] { x.ID } });
                    }
                }
            }
            #endregion
            #region Pseudoproperties Ressourcen
            // The data context is held by a using declaration and is disposed when this if block
            // ends, after all resource entries are built. Rows from
            // LoadRessourceArtMerkmal.LoadSafe for MandantID are grouped by resource-type ID and
            // Bezeichnung.
            if ((RessourcenFF ?? Ressourcen) != null)
            {
                using QlDataContext db = ConnectionManager.NewDataContext("Hole Ressourcenarten", DbConnectionString);
                // Datenzeilen der Ressourcenarten- Merkmale nach Ressourcenart gruppieren.
                var RessourcenMerkmale = (from feld in LoadRessourceArtMerkmal.LoadSafe(MandantID, db)
                                          group new { feld.FilterfeldID, Bezeichnung = feld.FilterfeldBezeichnung, Kurzname = feld.FilterfeldKurzname, Datentyp = feld.FilterfeldDatentyp, DatentypIsLink = feld.FilterfeldDatentypIsLink, Feldname = feld.FilterfeldFeldname } by new { ID = feld.RessourcenArtID, feld.Bezeichnung } into Merkmale select new
                                          {
                                              // Each group keeps only features whose FilterfeldID
                                              // has a value. A type whose rows carry no feature
                                              // still appears with an empty Merkmale array, so it
                                              // gets fixed columns but no feature columns. ToArray
                                              // runs the query while the context is open.
                                              Merkmale.Key.ID,
                                              Merkmale.Key.Bezeichnung,
                                              Merkmale = (from x in Merkmale where x.FilterfeldID.HasValue select new { x.FilterfeldID, x.Feldname, x.Bezeichnung, x.Kurzname, x.Datentyp, x.DatentypIsLink }).ToArray()
                                          }).ToArray();
                // A single counter runs across all resource types and all their columns, so
                // resource SortOrder values keep rising from 10001 through the whole block.
                int sortOrder = 10000;
                // Each type contributes its fixed columns, then its features, then its creditor
                // and debtor columns.
                foreach (var res in RessourcenMerkmale)
                {
                    // "res" + ID is both the SQL alias of the OUTER APPLY and the stem of every
                    // unique name of the type. For example, type 4 gives alias res4 and names such
                    // as "res4#Bez". T-SQL allows # after the first character of a regular
                    // identifier.
                    string uniq = "res" + res.ID;
                    // For person ps.ID, the OUTER APPLY picks the earliest-starting assignment of
                    // this type whose real period begins before @StichtagNext and ends on or after
                    // @Stichtag. Assignment, resource and type must be undeleted and unarchived,
                    // and QuelleArt must be 0. Persons without such a booking keep their row, with
                    // NULL columns.
                    string subquery = $"OUTER APPLY (SELECT TOP(1) resz.ID,reszw.QuelleID,resa.ID AS ArtID,resa.Beschreibung AS ArtBeschreibung,resz.Bezeichnung AS Ressource,resz.BeschreibungKurz AS KurzBeschreibung,resz.BeschreibungLang AS LangBeschreibung,resz.KreditorFirmaID,resz.KreditorPersonID,resz.KreditorAnsprechpartnerID,resz.DebitorFirmaID,resz.DebitorPersonID,resz.DebitorAnsprechpartnerID,"
                        + $"reszw.ZeitraumRealVon,reszw.ZeitraumRealBis,reszw.ServerHinweis,reszw.Anzahl,reszw.Bemerkungen,reszw.ServerStatus,reszw.Status FROM QBASE.RessourcenZuweisung as reszw JOIN QBASE.Ressourcen as resz ON reszw.RessourceID = resz.ID JOIN QBASE.Ressourcenarten as resa ON resz.RessourcenartID = resa.ID WHERE resa.TechDatenGeloescht = 0 AND resa.TechDatenArchiviert = 0 AND resa.ID = "
                        + $"{res.ID} AND reszw.ZeitraumRealVon < @StichtagNext AND reszw.ZeitraumRealBis >= @Stichtag AND resz.TechDatenGeloescht = 0 AND resz.TechDatenArchiviert = 0 AND reszw.QuelleID = ps.ID AND reszw.TechDatenGeloescht = 0 AND reszw.TechDatenArchiviert = 0 AND reszw.QuelleArt = 0"
                        + " ORDER BY reszw.ZeitraumRealVon) AS " + uniq + " ";
                    // grpname becomes the Kategorie of every column of one resource type,
                    // including features and persons.
                    string grpname = "Ressourcenbuchung: " + res.Bezeichnung;
                    // ihre Ressourcenart
                    if (Ressourcen != null)
                    {
                        // Each fixed column reads one column of the applied row and lists the
                        // identical subquery text, so any single column brings the APPLY with it.
                        // Parameter is [type ID, code], with codes 10 to 110 in steps of 10.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Beschreibung der Ressourcenart",
                            UseStichtag = true,
                            Titel = res.Bezeichnung,
                            UniqueSelectName = uniq + "#Art",
                            SQLField = uniq + ".ArtBeschreibung",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 10 } });
                        // Bezeichnung of the booked resource, code 20.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Bezeichnung der Ressource",
                            UseStichtag = true,
                            Titel = "Bezeichnung",
                            UniqueSelectName = uniq + "#Bez",
                            SQLField = uniq + ".Ressource",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 20 } });
                        // Short description, code 30. It shares the Titel "Beschreibung" with the
                        // long description below, so only Name and UniqueSelectName tell them
                        // apart.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kurzbeschreibung der Ressource",
                            UseStichtag = true,
                            Titel = "Beschreibung",
                            UniqueSelectName = uniq + "#Kurz",
                            SQLField = uniq + ".KurzBeschreibung",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 30 } });
                        // Long description, code 40.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Beschreibung der Ressource",
                            UseStichtag = true,
                            Titel = "Beschreibung",
                            UniqueSelectName = uniq + "#Lang",
                            SQLField = uniq + ".LangBeschreibung",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 40 } });
                        // Start of the real period, typed DateTime? and shown as a short date.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Zeitraum, Beginn",
                            UseStichtag = true,
                            Titel = "Von",
                            StringFormat = "{0:d}",
                            ColumnValueType = typeof(DateTime?),
                            UniqueSelectName = uniq + "#Von",
                            SQLField = uniq + ".ZeitraumRealVon",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 50 } });
                        // End of the real period, same typing and format as the start.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Zeitraum, Ende",
                            UseStichtag = true,
                            Titel = "Bis",
                            StringFormat = "{0:d}",
                            ColumnValueType = typeof(DateTime?),
                            UniqueSelectName = uniq + "#Bis",
                            SQLField = uniq + ".ZeitraumRealBis",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 60 } });
                        // Anzahl is declared as double? and gets no format.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Anzahl",
                            UseStichtag = true,
                            Titel = "Anzahl",
                            ColumnValueType = typeof(double?),
                            UniqueSelectName = uniq + "#Anzahl",
                            SQLField = uniq + ".Anzahl",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 70 } });
                        // ServerHinweis column, code 80.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Prüfungshinweis",
                            UseStichtag = true,
                            Titel = "Prüfungshinweis",
                            UniqueSelectName = uniq + "#SH",
                            SQLField = uniq + ".ServerHinweis",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 80 } });
                        // Status gets the enum RessourcenZuweisungStatus as ColumnValueType, and
                        // ServerStatus below gets RessourcenCheckStates.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Status der Zuweisung",
                            UseStichtag = true,
                            Titel = "Zuweisung",
                            ColumnValueType = typeof(RessourcenZuweisungStatus),
                            UniqueSelectName = uniq + "#Stat",
                            SQLField = uniq + ".Status",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 90 } });
                        // ServerStatus column, code 100.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Status der Kollisionsprüfung",
                            UseStichtag = true,
                            Titel = "Kollisionsprüfung",
                            ColumnValueType = typeof(RessourcenCheckStates),
                            UniqueSelectName = uniq + "#Srv",
                            SQLField = uniq + ".ServerStatus",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 100 } });
                        // Bemerkungen closes the fixed columns with code 110.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Bemerkungen",
                            UseStichtag = true,
                            Titel = "Bemerkungen",
                            UniqueSelectName = uniq + "#Bem",
                            SQLField = uniq + ".Bemerkungen",
                            Kategorie = grpname,
                            JOIN = new[] { subquery }
                        })
                        { Parameter = new object[] { res.ID, 110 } });
                    }
                    // Pseudoproperty Ressourcen mit dynamischen Merkmalen.
                    if (RessourcenFF != null)
                    {
                        // zu jedem Merkmal, das für diese Ressourcenart existiert, ein eigenes CDA durchreichen
                        foreach (var x in res.Merkmale)
                        {
                            // Each feature of this type becomes a column named uniq + "#FF" +
                            // FilterfeldID. For example, feature 12 of type 4 gives "res4#FF12".
                            string _uniq = uniq + "#FF" + x.FilterfeldID;
                            // The entry is looked up in FilterfelderRessourcenEinträge for the
                            // applied resource and type ({uniq}.ID and {uniq}.ArtID). Without a
                            // booking both are NULL and the lookup yields NULL.
                            CustomDataAttribute cda2 = new()
                            {
                                SortOrder = sortOrder += 1,
                                Name = x.Bezeichnung,
                                UseStichtag = true,
                                Titel = string.IsNullOrWhiteSpace(x.Kurzname) ? (x.Bezeichnung.Length >= 50 ? (x.Feldname ?? StringExtensions.TrimString(x.Bezeichnung, 50, 0, ' ')) : x.Bezeichnung) : x.Kurzname,
                                ToolTip = x.Bezeichnung,
                                UniqueSelectName = _uniq,
                                Kategorie = grpname,
                                SQLField = $"(SELECT TOP(1) Eintrag FROM FILTER.FilterfelderRessourcenEinträge as ffre WHERE ffre.RessourceID = {uniq}.ID AND ffre.RessourcenartEintragFilterfeldID = {x.FilterfeldID} AND ffre.RessourcenartEintragRessourcenartID = {uniq}.ArtID)",
                                JOIN = new[] { subquery }
                            };
                            // Same type mapping as the person filter fields. Range types get only
                            // the converter.
                            if (x.DatentypIsLink != true)
                            {
                                // Datentyp and DatentypIsLink come from the grouped query, not
                                // from the Filterfelder listing used elsewhere.
                                switch (x.Datentyp)
                                {
                                    case 12:
                                        cda2.Converter = NullToBooleanConverter.InstanceInvert;
                                        cda2.ColumnValueType = typeof(bool?);
                                        break;
                                    case 2:
                                        cda2.Converter = StringToBoolConverter.Instance;
                                        cda2.ColumnValueType = typeof(bool?);
                                        break;
                                    case 5:
                                        cda2.Converter = StringToDateConverter.Instance;
                                        cda2.StringFormat = "{0:d}";
                                        cda2.ColumnValueType = typeof(DateTime?);
                                        break;
                                    case 6:
                                        cda2.Converter = StringToDateConverter.Instance;
                                        cda2.StringFormat = "{0:t}";
                                        cda2.ColumnValueType = typeof(DateTime?);
                                        break;
                                    case 7:
                                        cda2.Converter = StringToDateConverter.Instance;
                                        cda2.StringFormat = "{0:g}";
                                        cda2.ColumnValueType = typeof(DateTime?);
                                        break;
                                    case 8:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 11:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 9:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 10:
                                        cda2.Converter = StringToZeitraumConverter.Instance;
                                        break;
                                    case 3:
                                        cda2.Converter = StringToIntConverter.Instance;
                                        cda2.ColumnValueType = typeof(int?);
                                        break;
                                    case 4:
                                        cda2.Converter = StringToDoubleConverter.Instance;
                                        cda2.ColumnValueType = typeof(double?);
                                        break;
                                }
                            }
                            // Parameter is [type ID, FilterfeldID]. FilterfeldID was filtered to
                            // have a value, so the boxed nullable is never null here.
                            Result.Add(new(RessourcenFF, cda2) { Parameter = new object[] { res.ID, x.FilterfeldID } });
                        }
                    }
                    // Ressourcen mit ihren zugeordneten Personen
                    if (Ressourcen != null)
                    {
                        // The creditor and debtor columns come after the feature columns and only
                        // when Ressourcen was captured. uniqPSKred names a derived table joined on
                        // resID = {uniq}.ID.
                        string uniqPSKred = uniq + "#Kred";
                        // This selects per resource the undeleted main address and a name. The
                        // name is the firm's Anzeigename if it is non-blank, otherwise "Nachname,
                        // Vorname". Because + with NULL yields NULL under SQL Server defaults,
                        // ISNULL falls back to whichever part exists. For example, Nachname "N"
                        // with Vorname NULL gives "N".
                        string subqueryPersonKred = $"LEFT OUTER JOIN (SELECT Ressourcen.ID AS resID,AdressenBase.ID AS AdrID,Case WHEN FirmenBase.Anzeigename IS NULL OR LTRIM(FirmenBase.Anzeigename) = '' THEN ISNULL(PersonenBase.NameNachname+', '+PersonenBase.NameVorname, ISNULL(PersonenBase.NameNachname, PersonenBase.NameVorname)) ELSE FirmenBase.Anzeigename END AS Name FROM QBASE.Ressourcen LEFT OUTER JOIN QBASE.PersonenBase ON Ressourcen.KreditorPersonID = PersonenBase.ID LEFT OUTER JOIN QBASE.PersonenAdressen ON PersonenAdressen.PersonID = PersonenBase.ID LEFT OUTER JOIN QBASE.FirmenBase ON Ressourcen.KreditorFirmaID = FirmenBase.ID LEFT OUTER JOIN QBASE.FirmenAdressen ON FirmenAdressen.FirmaID = FirmenBase.ID LEFT OUTER JOIN QBASE.AdressenBase ON AdressenBase.ID = FirmenAdressen.ID OR AdressenBase.ID = PersonenAdressen.ID WHERE AdressenBase.TechDatenGeloescht = 0 AND AdressenBase.IstHauptanschrift = 1) AS {uniqPSKred} ON {uniqPSKred}.resID = {uniq}.ID ";
                        // The address alias is derived from uniq as well, so several resource
                        // types never share an alias.
                        string uniqPSKredAdr = uniq + "#KredAdr";
                        // A second join reads the full AdressenBase row by AdrID. Each JOIN list
                        // below orders its entries so that every join refers only to aliases
                        // introduced before it.
                        string subqueryPersonKredAdr = $"LEFT OUTER JOIN QBASE.AdressenBase as {uniqPSKredAdr} ON {uniqPSKred}.AdrID = {uniqPSKredAdr}.ID ";
                        // ihr Kreditor
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor",
                            UseStichtag = true,
                            Titel = "Kreditor " + res.Bezeichnung,
                            UniqueSelectName = uniq + "#Kred",
                            SQLField = uniqPSKred + ".Name",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKred }
                        })
                        { Parameter = new object[] { res.ID, 1000 } });
                        // Street with house number: RTRIM(ISNULL(Strasse+'
                        // ','')+ISNULL(HausNr,'')). For example, street "Weg" with no number gives
                        // "Weg " and then "Weg". Both NULL gives an empty string.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor Straße mit Haus-Nr.",
                            UseStichtag = true,
                            Titel = "Straße mit Haus-Nr. (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSKredAdr + "#mHN",
                            Kategorie = grpname,
                            SQLField = $"RTRIM(ISNULL({uniqPSKredAdr}.AnschriftStrasse+' ', '') + ISNULL({uniqPSKredAdr}.AnschriftHausNr, ''))",
                            JOIN = new[] { subquery, subqueryPersonKred, subqueryPersonKredAdr }
                        })
                        { Parameter = new object[] { res.ID, 1010 } });
                        // Street alone, code 1020. Its unique name uses the address alias with
                        // "#oHN".
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor Straße ohne Haus-Nr.",
                            UseStichtag = true,
                            Titel = "Straße ohne Haus-Nr. (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSKredAdr + "#oHN",
                            SQLField = uniqPSKredAdr + ".AnschriftStrasse",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKred, subqueryPersonKredAdr }
                        })
                        { Parameter = new object[] { res.ID, 1020 } });
                        // House number alone, code 1030.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor Hausnummer",
                            UseStichtag = true,
                            Titel = "Hausnummer (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSKredAdr + "#HNr",
                            SQLField = uniqPSKredAdr + ".AnschriftHausNr",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKred, subqueryPersonKredAdr }
                        })
                        { Parameter = new object[] { res.ID, 1030 } });
                        // AnschriftZustellzusatz uses the suffix "#Str2" in its unique name.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor Zustellzusatz",
                            UseStichtag = true,
                            Titel = "Zustellzusatz (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSKredAdr + "#Str2",
                            SQLField = uniqPSKredAdr + ".AnschriftZustellzusatz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKred, subqueryPersonKredAdr }
                        })
                        { Parameter = new object[] { res.ID, 1040 } });
                        // Postcode, code 1050.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor Postleitzahl",
                            UseStichtag = true,
                            Titel = "Plz (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSKredAdr + "#Plz",
                            SQLField = uniqPSKredAdr + ".AnschriftPlz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKred, subqueryPersonKredAdr }
                        })
                        { Parameter = new object[] { res.ID, 1050 } });
                        // Town, code 1060.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor Ort",
                            UseStichtag = true,
                            Titel = "Ort (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSKredAdr + "#Ort",
                            SQLField = uniqPSKredAdr + ".AnschriftOrt",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKred, subqueryPersonKredAdr }
                        })
                        { Parameter = new object[] { res.ID, 1060 } });
                        // Bundesland needs a fourth join to Common.Bundeslaender, aliased as the
                        // address alias plus "#Bdl", and reads its Name.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor Bundesland",
                            UseStichtag = true,
                            Titel = "Bundesland (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSKredAdr + "#Bl",
                            SQLField = uniqPSKredAdr + "#Bdl.Name",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKred, subqueryPersonKredAdr, $"LEFT OUTER JOIN Common.Bundeslaender as {uniqPSKredAdr}#Bdl on {uniqPSKredAdr}#Bdl.ID = {uniqPSKredAdr}.BundeslandID " }
                        })
                        { Parameter = new object[] { res.ID, 1070 } });
                        // The contact-person table lists persons with their undeleted main
                        // address, joined on {uniq}.KreditorAnsprechpartnerID. AdressenBase.*
                        // supplies the address and communication columns. Contact columns need
                        // only this join, not the creditor table.
                        string uniqPersonKredAP = uniq + "#KredAP";
                        // The alias stems from uniq, keeping contacts of different resource types
                        // apart.
                        string subqueryPersonKredAP = $"LEFT OUTER JOIN (SELECT PersonenAdressen.PersonID,PersonenBase.NameNachname,PersonenBase.NameVorname,PersonenBase.NameAnrede,PersonenBase.NameTitel,AdressenBase.* FROM QBASE.PersonenBase JOIN QBASE.PersonenAdressen ON PersonenBase.ID = PersonenAdressen.PersonID JOIN QBASE.AdressenBase ON AdressenBase.ID = PersonenAdressen.ID WHERE AdressenBase.TechdatenGeloescht = 0 AND AdressenBase.IstHauptanschrift = 1) as {uniqPersonKredAP} ON {uniqPersonKredAP}.PersonID = {uniq}.KreditorAnsprechpartnerID ";
                        // Each present part gets a leading space and LTRIM removes the first one.
                        // For example, Anrede and Titel NULL with Vorname "V" and Nachname "N"
                        // gives " V N" and then "V N".
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Anrede Titel Vorname Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APatvn",
                            SQLField = $"LTRIM(ISNULL({uniqPersonKredAP}.NameAnrede,'')+ISNULL(' '+{uniqPersonKredAP}.NameTitel,'')+ISNULL(' '+{uniqPersonKredAP}.NameVorname,'')+ISNULL(' '+{uniqPersonKredAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1500 } });
                        // ISNULL(Nachname,'') + ISNULL(', '+Vorname,''). A missing Vorname leaves
                        // only the surname. A missing Nachname with Vorname "V" gives ", V".
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Nachname, Vorname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APnv",
                            SQLField = $"ISNULL({uniqPersonKredAP}.NameNachname,'')+ISNULL(', '+{uniqPersonKredAP}.NameVorname,'')",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1510 } });
                        // RTRIM form. Vorname NULL with Nachname "N" gives "N", and both NULL
                        // gives an empty string.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Vorname Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APvn",
                            SQLField = $"RTRIM(ISNULL({uniqPersonKredAP}.NameVorname+' ','')+ISNULL({uniqPersonKredAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1520 } });
                        // Salutation plus surname, code 1530. A missing salutation leaves just the
                        // surname.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Anrede Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APan",
                            SQLField = $"RTRIM(ISNULL({uniqPersonKredAP}.NameAnrede+' ','')+ISNULL({uniqPersonKredAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1530 } });
                        // Same LTRIM pattern as the full form, without the title.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Anrede Vorname Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APavn",
                            SQLField = $"LTRIM(ISNULL({uniqPersonKredAP}.NameAnrede,'')+ISNULL(' '+{uniqPersonKredAP}.NameVorname,'')+ISNULL(' '+{uniqPersonKredAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1540 } });
                        // From here on, single name parts are read straight from the contact
                        // table, codes 1550 to 1580.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Anrede",
                            UseStichtag = true,
                            Titel = "AP Anrede (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APa",
                            SQLField = uniqPersonKredAP + ".NameAnrede",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1550 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Vorname",
                            UseStichtag = true,
                            Titel = "AP Vorname (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APv",
                            SQLField = uniqPersonKredAP + ".NameVorname",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1560 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Nachname",
                            UseStichtag = true,
                            Titel = "AP Nachname (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APn",
                            SQLField = uniqPersonKredAP + ".NameNachname",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1570 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Titel",
                            UseStichtag = true,
                            Titel = "AP Titel (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APt",
                            SQLField = uniqPersonKredAP + ".NameTitel",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1580 } });
                        // Same street pattern as for the creditor address, applied to the contact
                        // person's own main address.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Straße mit Haus-Nr.",
                            UseStichtag = true,
                            Titel = "AP Straße mit Haus-Nr. (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APmH",
                            SQLField = $"RTRIM(ISNULL({uniqPersonKredAP}.AnschriftStrasse+' ','')+ISNULL({uniqPersonKredAP}.AnschriftHausNr,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1600 } });
                        // Contact street without number, code 1610.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Straße ohne Haus-Nr.",
                            UseStichtag = true,
                            Titel = "AP Straße ohne Haus-Nr. (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APoH",
                            SQLField = uniqPersonKredAP + ".AnschriftStrasse",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1610 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Hausnummer",
                            UseStichtag = true,
                            Titel = "AP Hausnummer (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APHn",
                            SQLField = uniqPersonKredAP + ".AnschriftHausNr",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1620 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Zustellzusatz",
                            UseStichtag = true,
                            Titel = "AP Zustellzusatz (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APStr2",
                            SQLField = uniqPersonKredAP + ".AnschriftZustellzusatz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1630 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Postleitzahl",
                            UseStichtag = true,
                            Titel = "AP Postleitzahl (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APPlz",
                            SQLField = uniqPersonKredAP + ".AnschriftPlz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1640 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Ort",
                            UseStichtag = true,
                            Titel = "AP Ort (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APOrt",
                            SQLField = uniqPersonKredAP + ".AnschriftOrt",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1650 } });
                        // The contact's Bundesland uses its own Bundeslaender join, aliased as the
                        // contact alias plus "#Bdl".
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Bundesland",
                            UseStichtag = true,
                            Titel = "AP Bundesland (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APBl",
                            SQLField = uniqPersonKredAP + "#Bdl.Name",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP, $"LEFT OUTER JOIN Common.Bundeslaender as {uniqPersonKredAP}#Bdl on {uniqPersonKredAP}#Bdl.ID = {uniqPersonKredAP}.BundeslandID " }
                        })
                        { Parameter = new object[] { res.ID, 1660 } });
                        // The communication columns are read directly from the contact table, with
                        // codes 1670 to 1730 in steps of 10.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Telefon 1",
                            UseStichtag = true,
                            Titel = "AP Telefon (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APTel1",
                            SQLField = uniqPersonKredAP + ".KommunikationTelefon1",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1670 } });
                        // Second phone number, code 1680.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Telefon 2",
                            UseStichtag = true,
                            Titel = "AP Telefon 2 (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APTel2",
                            SQLField = uniqPersonKredAP + ".KommunikationTelefon2",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1680 } });
                        // First mobile number, code 1690.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Mobil 1",
                            UseStichtag = true,
                            Titel = "AP Mobiltelefon (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APMbl1",
                            SQLField = uniqPersonKredAP + ".KommunikationMobil1",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1690 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Mobil 2",
                            UseStichtag = true,
                            Titel = "AP Mobiltelefon 2 (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APMbl2",
                            SQLField = uniqPersonKredAP + ".KommunikationMobil2",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1700 } });
                        // Fax, code 1710.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP Telefax",
                            UseStichtag = true,
                            Titel = "AP Telefax (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APFax",
                            SQLField = uniqPersonKredAP + ".KommunikationTelefax",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1710 } });
                        // E-mail columns, codes 1720 and 1730.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP E-Mail 1",
                            UseStichtag = true,
                            Titel = "AP E-Mail (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APEm1",
                            SQLField = uniqPersonKredAP + ".KommunikationEMail1",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1720 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Kreditor AP E-Mail 2",
                            UseStichtag = true,
                            Titel = "AP E-Mail 2 (Kreditor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonKredAP + "#APEm2",
                            SQLField = uniqPersonKredAP + ".KommunikationEMail2",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonKredAP }
                        })
                        { Parameter = new object[] { res.ID, 1730 } });
                        // The debtor block mirrors the creditor block. It uses DebitorPersonID and
                        // DebitorFirmaID, codes 2000–2070 for name and address, and 2500–2730 for
                        // the contact person.
                        string uniqPSDeb = uniq + "#Deb";
                        // Same name and main-address rule as the creditor table. It is joined on
                        // resID = {uniq}.ID under the alias uniq + "#Deb".
                        string subqueryPersonDeb = $"LEFT OUTER JOIN (SELECT Ressourcen.ID AS resID,AdressenBase.ID AS AdrID,Case WHEN FirmenBase.Anzeigename IS NULL OR LTRIM(FirmenBase.Anzeigename) = '' THEN ISNULL(PersonenBase.NameNachname+', '+PersonenBase.NameVorname,ISNULL(PersonenBase.NameNachname,PersonenBase.NameVorname)) ELSE FirmenBase.Anzeigename END AS Name FROM QBASE.Ressourcen LEFT OUTER JOIN QBASE.PersonenBase ON Ressourcen.DebitorPersonID=PersonenBase.ID LEFT OUTER JOIN QBASE.PersonenAdressen ON PersonenAdressen.PersonID=PersonenBase.ID LEFT OUTER JOIN QBASE.FirmenBase ON Ressourcen.DebitorFirmaID=FirmenBase.ID LEFT OUTER JOIN QBASE.FirmenAdressen ON FirmenAdressen.FirmaID=FirmenBase.ID LEFT OUTER JOIN QBASE.AdressenBase ON AdressenBase.ID=FirmenAdressen.ID OR AdressenBase.ID=PersonenAdressen.ID WHERE AdressenBase.TechDatenGeloescht=0 AND AdressenBase.IstHauptanschrift=1) AS {uniqPSDeb} ON {uniqPSDeb}.resID = {uniq}.ID ";
                        // Debtor address alias, derived from uniq like the creditor one.
                        string uniqPSDebAdr = uniq + "#DebAdr";
                        // Reads the debtor's AdressenBase row by AdrID for the address columns.
                        string subqueryPersonDebAdr = $"LEFT OUTER JOIN QBASE.AdressenBase as {uniqPSDebAdr} ON {uniqPSDeb}.AdrID = {uniqPSDebAdr}.ID ";
                        // ihr Debitor
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor",
                            UseStichtag = true,
                            Titel = "Debitor " + res.Bezeichnung,
                            UniqueSelectName = uniq + "#Deb",
                            SQLField = uniqPSDeb + ".Name",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDeb }
                        })
                        { Parameter = new object[] { res.ID, 2000 } });
                        // Street with number for the debtor, using the same RTRIM and ISNULL
                        // pattern.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor Straße mit Haus-Nr.",
                            UseStichtag = true,
                            Titel = "Straße mit Haus-Nr. (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSDebAdr + "#mHN",
                            Kategorie = grpname,
                            SQLField = $"RTRIM(ISNULL({uniqPSDebAdr}.AnschriftStrasse+' ','')+ISNULL({uniqPSDebAdr}.AnschriftHausNr,''))",
                            JOIN = new[] { subquery, subqueryPersonDeb, subqueryPersonDebAdr }
                        })
                        { Parameter = new object[] { res.ID, 2010 } });
                        // Debtor street without number, code 2020.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor Straße ohne Haus-Nr.",
                            UseStichtag = true,
                            Titel = "Straße ohne Haus-Nr. (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSDebAdr + "#oHN",
                            SQLField = uniqPSDebAdr + ".AnschriftStrasse",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDeb, subqueryPersonDebAdr }
                        })
                        { Parameter = new object[] { res.ID, 2020 } });
                        // Debtor house number, code 2030.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor Hausnummer",
                            UseStichtag = true,
                            Titel = "Hausnummer (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSDebAdr + "#HNr",
                            SQLField = uniqPSDebAdr + ".AnschriftHausNr",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDeb, subqueryPersonDebAdr }
                        })
                        { Parameter = new object[] { res.ID, 2030 } });
                        // Debtor delivery addition, code 2040.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor Zustellzusatz",
                            UseStichtag = true,
                            Titel = "Zustellzusatz (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSDebAdr + "#Str2",
                            SQLField = uniqPSDebAdr + ".AnschriftZustellzusatz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDeb, subqueryPersonDebAdr }
                        })
                        { Parameter = new object[] { res.ID, 2040 } });
                        // Debtor postcode, code 2050.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor Postleitzahl",
                            UseStichtag = true,
                            Titel = "Plz (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSDebAdr + "#Plz",
                            SQLField = uniqPSDebAdr + ".AnschriftPlz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDeb, subqueryPersonDebAdr }
                        })
                        { Parameter = new object[] { res.ID, 2050 } });
                        // Debtor town, code 2060.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor Ort",
                            UseStichtag = true,
                            Titel = "Ort (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSDebAdr + "#Ort",
                            SQLField = uniqPSDebAdr + ".AnschriftOrt",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDeb, subqueryPersonDebAdr }
                        })
                        { Parameter = new object[] { res.ID, 2060 } });
                        // Debtor Bundesland via its own Bundeslaender join aliased as the debtor
                        // address alias plus "#Bdl".
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor Bundesland",
                            UseStichtag = true,
                            Titel = "Bundesland (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPSDebAdr + "#Bl",
                            SQLField = uniqPSDebAdr + "#Bdl.Name",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDeb, subqueryPersonDebAdr, $"LEFT OUTER JOIN Common.Bundeslaender as {uniqPSDebAdr}#Bdl on {uniqPSDebAdr}#Bdl.ID = {uniqPSDebAdr}.BundeslandID " }
                        })
                        { Parameter = new object[] { res.ID, 2070 } });
                        // Debtor contact alias, uniq + "#DebAP".
                        string uniqPersonDebAP = uniq + "#DebAP";
                        // Joined on {uniq}.DebitorAnsprechpartnerID with the same person and
                        // main-address selection as the creditor contact.
                        string subqueryPersonDebAP = $"LEFT OUTER JOIN (SELECT PersonenAdressen.PersonID,PersonenBase.NameNachname,PersonenBase.NameVorname,PersonenBase.NameAnrede,PersonenBase.NameTitel,AdressenBase.* FROM QBASE.PersonenBase JOIN QBASE.PersonenAdressen ON PersonenBase.ID = PersonenAdressen.PersonID JOIN QBASE.AdressenBase ON AdressenBase.ID = PersonenAdressen.ID WHERE AdressenBase.TechdatenGeloescht = 0 AND AdressenBase.IstHauptanschrift = 1) as {uniqPersonDebAP} ON {uniqPersonDebAP}.PersonID = {uniq}.DebitorAnsprechpartnerID ";
                        // Full contact name by the LTRIM pattern, code 2500.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Anrede Titel Vorname Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APatvn",
                            SQLField = $"LTRIM(ISNULL({uniqPersonDebAP}.NameAnrede,'')+ISNULL(' '+{uniqPersonDebAP}.NameTitel,'')+ISNULL(' '+{uniqPersonDebAP}.NameVorname,'')+ISNULL(' '+{uniqPersonDebAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2500 } });
                        // Surname-comma-forename form, with the same NULL behaviour as the
                        // creditor variant.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Nachname, Vorname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APnv",
                            SQLField = $"ISNULL({uniqPersonDebAP}.NameNachname,'')+ISNULL(', '+{uniqPersonDebAP}.NameVorname,'')",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2510 } });
                        // Forename and surname, trimmed on the right.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Vorname Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APvn",
                            SQLField = $"RTRIM(ISNULL({uniqPersonDebAP}.NameVorname+' ','')+ISNULL({uniqPersonDebAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2520 } });
                        // Salutation and surname, code 2530.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Anrede Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APan",
                            SQLField = $"RTRIM(ISNULL({uniqPersonDebAP}.NameAnrede+' ','')+ISNULL({uniqPersonDebAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2530 } });
                        // Salutation, forename and surname, code 2540.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Anrede Vorname Nachname",
                            UseStichtag = true,
                            Titel = "Ansprechpartner (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APavn",
                            SQLField = $"LTRIM(ISNULL({uniqPersonDebAP}.NameAnrede,'')+ISNULL(' '+{uniqPersonDebAP}.NameVorname,'')+ISNULL(' '+{uniqPersonDebAP}.NameNachname,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2540 } });
                        // Debtor contact name parts, codes 2550 to 2580.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Anrede",
                            UseStichtag = true,
                            Titel = "AP Anrede (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APa",
                            SQLField = uniqPersonDebAP + ".NameAnrede",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2550 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Vorname",
                            UseStichtag = true,
                            Titel = "AP Vorname (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APv",
                            SQLField = uniqPersonDebAP + ".NameVorname",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2560 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Nachname",
                            UseStichtag = true,
                            Titel = "AP Nachname (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APn",
                            SQLField = uniqPersonDebAP + ".NameNachname",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2570 } });
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Titel",
                            UseStichtag = true,
                            Titel = "AP Titel (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APt",
                            SQLField = uniqPersonDebAP + ".NameTitel",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2580 } });
                        // Debtor contact street with number, code 2600.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Straße mit Haus-Nr.",
                            UseStichtag = true,
                            Titel = "AP Straße mit Haus-Nr. (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APmH",
                            SQLField = $"RTRIM(ISNULL({uniqPersonDebAP}.AnschriftStrasse+' ','')+ISNULL({uniqPersonDebAP}.AnschriftHausNr,''))",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2600 } });
                        // Debtor contact street without number, code 2610.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Straße ohne Haus-Nr.",
                            UseStichtag = true,
                            Titel = "AP Straße ohne Haus-Nr. (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APoH",
                            SQLField = uniqPersonDebAP + ".AnschriftStrasse",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2610 } });
                        // Debtor contact house number, code 2620.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Hausnummer",
                            UseStichtag = true,
                            Titel = "AP Hausnummer (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APHn",
                            SQLField = uniqPersonDebAP + ".AnschriftHausNr",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2620 } });
                        // Debtor contact delivery addition, code 2630.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Zustellzusatz",
                            UseStichtag = true,
                            Titel = "AP Zustellzusatz (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APStr2",
                            SQLField = uniqPersonDebAP + ".AnschriftZustellzusatz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2630 } });
                        // Debtor contact postcode, code 2640.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Postleitzahl",
                            UseStichtag = true,
                            Titel = "AP Postleitzahl (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APPlz",
                            SQLField = uniqPersonDebAP + ".AnschriftPlz",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2640 } });
                        // Debtor contact town, code 2650.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Ort",
                            UseStichtag = true,
                            Titel = "AP Ort (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APOrt",
                            SQLField = uniqPersonDebAP + ".AnschriftOrt",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2650 } });
                        // Debtor contact Bundesland via the contact alias plus "#Bdl".
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Bundesland",
                            UseStichtag = true,
                            Titel = "AP Bundesland (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APBl",
                            SQLField = uniqPersonDebAP + "#Bdl.Name",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP, $"LEFT OUTER JOIN Common.Bundeslaender as {uniqPersonDebAP}#Bdl on {uniqPersonDebAP}#Bdl.ID = {uniqPersonDebAP}.BundeslandID " }
                        })
                        { Parameter = new object[] { res.ID, 2660 } });
                        // Debtor contact communication columns follow, codes 2670 to 2730.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Telefon 1",
                            UseStichtag = true,
                            Titel = "AP Telefon (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APTel1",
                            SQLField = uniqPersonDebAP + ".KommunikationTelefon1",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2670 } });
                        // Second phone, code 2680.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Telefon 2",
                            UseStichtag = true,
                            Titel = "AP Telefon 2 (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APTel2",
                            SQLField = uniqPersonDebAP + ".KommunikationTelefon2",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2680 } });
                        // First mobile, code 2690.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Mobil 1",
                            UseStichtag = true,
                            Titel = "AP Mobiltelefon (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APMbl1",
                            SQLField = uniqPersonDebAP + ".KommunikationMobil1",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2690 } });
                        // Second mobile, code 2700.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Mobil 2",
                            UseStichtag = true,
                            Titel = "AP Mobiltelefon 2 (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APMbl2",
                            SQLField = uniqPersonDebAP + ".KommunikationMobil2",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2700 } });
                        // Fax, code 2710.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP Telefax",
                            UseStichtag = true,
                            Titel = "AP Telefax (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APFax",
                            SQLField = uniqPersonDebAP + ".KommunikationTelefax",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2710 } });
                        // First e-mail, code 2720.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP E-Mail 1",
                            UseStichtag = true,
                            Titel = "AP E-Mail (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APEm1",
                            SQLField = uniqPersonDebAP + ".KommunikationEMail1",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2720 } });
                        // Second e-mail, code 2730, is the last entry per resource type. After
                        // this the loop moves to the next type, and the method returns Result.
                        Result.Add(new(Ressourcen, new CustomDataAttribute()
                        {
                            SortOrder = sortOrder += 1,
                            Name = "Debitor AP E-Mail 2",
                            UseStichtag = true,
                            Titel = "AP E-Mail 2 (Debitor " + res.Bezeichnung + ")",
                            UniqueSelectName = uniqPersonDebAP + "#APEm2",
                            SQLField = uniqPersonDebAP + ".KommunikationEMail2",
                            Kategorie = grpname,
                            JOIN = new[] { subquery, subqueryPersonDebAP }
                        })
                        { Parameter = new object[] { res.ID, 2730 } });
                    }
                }
            }
            #endregion
            // ----------------------------------------------------------------

            return Result;
        }

    }
}
