/*
 * Turns the client's resource types into selectable report columns for the participant list. For
 * each type it builds one OUTER APPLY fragment that finds a participant's booking on the key date.
 * It then adds column descriptors to the caller's plist: fixed booking columns, custom field
 * columns, and creditor and debtor columns with their addresses and contact persons. Each
 * descriptor carries a SQL expression, its join fragments in the order they must appear, a unique
 * select name, and a sort order from one counter shared by all types. The fragments expect the
 * consuming query to define the aliases ps and tv and to bind @Stichtag and @StichtagNext.
 */
using Priletra.Components;
using Priletra.life.Applicative.Security;
using Priletra.life.data;
using Priletra.life.ValueConverter;
using Priletra.life.bnw;
using Priletra.life.Components;
using Priletra.life.dsr.Core;
using Priletra.life.jwe;
using Priletra.Navigator;
using Priletra.Ql.Infrastructure.Menu;
using Priletra.Resources;
using Priletra.Setup.Helper;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using DevExpress.Schedule;
using DevExpress.XtraSpellChecker;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.Scheduling;
using DevExpress.XtraRichEdit.API.Native;
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.life.TaskMultiProcedures;
using seltania.controlsWPF.Printing;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Priletra.life
{
    using Raldero.Components.Converters;
    using Raldero.Infrastructure.Extensions;
    using Raldero.Types;
    using Raldero.Types.Enums;

    public partial class TeilnehmerListen : BasePage
    {
        #region Attached Property DataFields

        /// <summary>
        /// Builds the report columns for resource bookings. Each resource type of the client gets
        /// its own block of columns, and each block is placed in its own category named
        /// "Ressourcenbuchung: " plus the type's label. resprop carries the fixed booking, creditor
        /// and debtor columns, and resffprop carries the custom field columns. When either is null,
        /// only that group is left out.
        /// </summary>
        private void GetResourceFields(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, int MandantID, System.Reflection.PropertyInfo resprop, System.Reflection.PropertyInfo resffprop)
        {
            // The data context is disposed when the column list has been built. Only the field
            // metadata is read through it, and the report SQL strings are executed later.
            using (QlDataContext dc = ConnectionManager.NewDataContext("GetResourceFields"))
            {
                // Loads every resource type with its custom fields and groups them by type ID and
                // label. The source rows are outer-joined, so a type without fields still comes
                // back as one row with a null FilterfeldID. Such rows are dropped from Merkmale,
                // and the type still gets its fixed columns but no custom field columns.
                var ff = LoadRessourceArtMerkmal.LoadSafe(MandantID, dc).GroupBy(feld => new { ID = feld.RessourcenArtID, Bezeichnung = feld.Bezeichnung }, feld => new { FilterfeldID = feld.FilterfeldID, Bezeichnung = feld.FilterfeldBezeichnung, Kurzname = feld.FilterfeldKurzname, Datentyp = feld.FilterfeldDatentyp, DatentypIsLink = feld.FilterfeldDatentypIsLink, Feldname = feld.FilterfeldFeldname }).Select(Merkmale => new { Merkmale.Key.ID, Merkmale.Key.Bezeichnung, Merkmale = Merkmale.Where(x => x.FilterfeldID.HasValue).Select(x => new { FilterfeldID = x.FilterfeldID, Feldname = x.Feldname, Bezeichnung = x.Bezeichnung, Kurzname = x.Kurzname, Datentyp = x.Datentyp, DatentypIsLink = x.DatentypIsLink }).ToArray() }).ToArray();

                // Column sort order starts at 10_000 and goes up by one for every column, across
                // all types. This places all resource columns after columns with lower sort
                // values, and keeps them in the order they are added here.
                int sortindex = 10_000;

                // Types are visited in the order ff holds them, and sortindex keeps running across
                // them, so this order decides the SortOrder of every column. When the client has
                // no resource types, ff is empty and nothing is added to plist. In that case the
                // method only opens and disposes the data context. Worked count for a type with
                // resprop set and no custom fields: 11 booking columns, 8 creditor and 23 creditor
                // contact columns, then 8 debtor and 23 debtor contact columns. That makes 73 in
                // all, so the first such type takes SortOrder 10_001 to 10_073 and the next type
                // starts at 10_074.
                foreach (var art in ff)
                {
                    // The alias "res" plus the type ID is unique for each type. Every
                    // UniqueSelectName and every join alias below is built from it, so several
                    // types can be chosen at once without clashing.
                    var f = $"res{art.ID}";
                    // A single OUTER APPLY per resource type finds the booking for each
                    // participant row. TOP(1) keeps one booking when several overlap the key date,
                    // so the row count never grows. The ordering by QuelleArt ranks a booking on
                    // the participant (QuelleArt 0, matched via ps.ID) before one on the event
                    // (QuelleArt 4, matched via tv.ID), and the earlier start wins among equals.
                    // The period test keeps bookings with ZeitraumRealVon < @StichtagNext and
                    // ZeitraumRealBis >= @Stichtag, which means any booking that touches the key
                    // date.
                    string joinSub = "OUTER APPLY (" +
                       "SELECT TOP(1) " +
                       "resz.ID,reszw.QuelleID,resa.ID AS ArtID,resa.Beschreibung AS ArtBeschreibung,resz.Bezeichnung AS Ressource,resz.BeschreibungKurz AS KurzBeschreibung,resz.BeschreibungLang AS LangBeschreibung,resz.KreditorFirmaID,resz.KreditorPersonID,resz.KreditorAnsprechpartnerID,resz.DebitorFirmaID,resz.DebitorPersonID,resz.DebitorAnsprechpartnerID," +
                       "reszw.ZeitraumRealVon,reszw.ZeitraumRealBis,reszw.ServerHinweis,reszw.Anzahl,reszw.Bemerkungen,reszw.ServerStatus,reszw.Status " +
                       "FROM QBASE.RessourcenZuweisung as reszw " +
                       "JOIN QBASE.Ressourcen as resz ON reszw.RessourceID = resz.ID " +
                       "JOIN QBASE.Ressourcenarten as resa ON resz.RessourcenartID = resa.ID " +
                    $"WHERE resa.TechDatenGeloescht = 0 AND resa.TechDatenArchiviert = 0 AND " +
                    $"resa.ID = {art.ID} " +
                        "AND reszw.ZeitraumRealVon < @StichtagNext AND reszw.ZeitraumRealBis >= @Stichtag AND resz.TechDatenGeloescht = 0 AND " +
                    "((reszw.QuelleArt=0 AND reszw.QuelleID = ps.ID) OR " +
                    " (reszw.QuelleArt=4 AND reszw.QuelleID = tv.ID)) AND " +
                        "reszw.TechDatenGeloescht = 0 " +
                        " ORDER BY reszw.QuelleArt, reszw.ZeitraumRealVon" +
                        $") AS {f} ";

                    // The category groups all columns of one resource type under its label in the
                    // selection list.
                    var category = "Ressourcenbuchung: " + art.Bezeichnung;

                    // When this block is left out, sortindex is not advanced either, so the
                    // SortOrder numbers of later columns move down and leave no gaps. With resprop
                    // set, the first type's booking columns take 10_001 to 10_011, because
                    // ++sortindex raises the counter before each use.
                    if (resprop != null)
                    {
                        // Each column repeats the "TV" join before joinSub. joinSub refers to
                        // tv.ID, so the event join has to be present first. Parameter holds the
                        // type ID and a fixed slot number (10, 20, ...) that identifies the column
                        // within its type.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Beschreibung der Ressourcenart", UseStichtag = true, Titel = art.Bezeichnung, UniqueSelectName = $"{f}#Art", SQLField = $"{f}.ArtBeschreibung", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 10 } });
                        // Titles repeat across types, so every type has its own column titled
                        // "Bezeichnung". The res{ID} prefix in UniqueSelectName and the per-type
                        // category keep these columns apart. Only the first column of the type
                        // carries the type's label as its title.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Bezeichnung der Ressource", UseStichtag = true, Titel = "Bezeichnung", UniqueSelectName = $"{f}#Bez", SQLField = $"{f}.Ressource", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 20 } });
                        // This column and the next both have the title "Beschreibung". They differ
                        // in Name, in the #Kurz and #Lang suffixes, and in the source field:
                        // BeschreibungKurz or BeschreibungLang, which joinSub exposes as
                        // KurzBeschreibung and LangBeschreibung.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kurzbeschreibung der Ressource", UseStichtag = true, Titel = "Beschreibung", UniqueSelectName = $"{f}#Kurz", SQLField = $"{f}.KurzBeschreibung", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 30 } });
                        // The long description is passed through as plain text, with no converter
                        // and no value type.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Beschreibung der Ressource", UseStichtag = true, Titel = "Beschreibung", UniqueSelectName = $"{f}#Lang", SQLField = $"{f}.LangBeschreibung", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 40 } });
                        // The start of the matched booking is typed DateTime?, so a participant
                        // with no booking of this type gets an empty value. "{0:d}" is the
                        // standard .NET short date format. Because of the period test in joinSub,
                        // a start that is shown always lies before @StichtagNext.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Zeitraum, Beginn", UseStichtag = true, Titel = "Von", StringFormat = "{0:d}", ColumnValueType = typeof(DateTime?), UniqueSelectName = $"{f}#Von", SQLField = $"{f}.ZeitraumRealVon", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 50 } });
                        // The period test makes sure that an end that is shown is on or after
                        // @Stichtag. The test runs in SQL on the full value, so the time part of
                        // ZeitraumRealBis counts even though only the date is displayed.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Zeitraum, Ende", UseStichtag = true, Titel = "Bis", StringFormat = "{0:d}", ColumnValueType = typeof(DateTime?), UniqueSelectName = $"{f}#Bis", SQLField = $"{f}.ZeitraumRealBis", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 60 } });
                        // Anzahl is typed double?, so the column carries a numeric value type. It
                        // is null when no booking matched.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Anzahl", UseStichtag = true, Titel = "Anzahl", ColumnValueType = typeof(double?), UniqueSelectName = $"{f}#Anzahl", SQLField = $"{f}.Anzahl", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 70 } });
                        // ServerHinweis is shown as plain text, with no converter and no value
                        // type.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Prüfungshinweis", UseStichtag = true, Titel = "Prüfungshinweis", UniqueSelectName = $"{f}#SH", SQLField = $"{f}.ServerHinweis", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 80 } });
                        // Status is typed with the RessourcenZuweisungStatus enum, so the column
                        // carries the enum type instead of a bare number.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Status der Zuweisung", UseStichtag = true, Titel = "Zuweisung", ColumnValueType = typeof(RessourcenZuweisungStatus), UniqueSelectName = $"{f}#Stat", SQLField = $"{f}.Status", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 90 } });
                        // ServerStatus uses RessourcenCheckStates, an enum separate from the one
                        // for the assignment status. The two status columns therefore carry
                        // different value types, and slots 90 and 100 keep them apart.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Status der Kollisionsprüfung", UseStichtag = true, Titel = "Kollisionsprüfung", ColumnValueType = typeof(RessourcenCheckStates), UniqueSelectName = $"{f}#Srv", SQLField = $"{f}.ServerStatus", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 100 } });
                        // This is the last fixed booking column. With resprop set, the eleven
                        // columns so far end at SortOrder 10_011 for the first type, and the
                        // custom field columns continue from there.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Bemerkungen", UseStichtag = true, Titel = "Bemerkungen", UniqueSelectName = $"{f}#Bem", SQLField = $"{f}.Bemerkungen", Kategorie = category, JOIN = new[] { "TV", joinSub } }) { Parameter = new object[] { art.ID, 110 } });
                    }

                    // Custom field columns are bound to resffprop, not to resprop, so a caller can
                    // offer them without the fixed columns, or the fixed columns without them.
                    // When resffprop is null, the loop is skipped and no field advances sortindex.
                    if (resffprop != null)
                    {
                        // Merkmale is empty for a type without custom fields, because rows with a
                        // null FilterfeldID were filtered out when ff was built. The loop then
                        // adds nothing.
                        foreach (var m in art.Merkmale)
                        {
                            // The field ID makes n unique within the type. For type 7 and field
                            // 42, n is "res7#FF42", and split types append "von" or "bis", giving
                            // "res7#FF42von" and "res7#FF42bis". The title rule below works in
                            // order. It uses Kurzname when that is not blank, otherwise
                            // Bezeichnung when it is shorter than 50 characters, otherwise
                            // Feldname. When Feldname is null, it uses Bezeichnung passed through
                            // TrimString(50). For example, a blank Kurzname and a 30-character
                            // Bezeichnung give that Bezeichnung as the title. A null
                            // DatentypIsLink counts as not a link, so the type switch runs for it.
                            var n = $"{f}#FF{m.FilterfeldID}";
                            // The custom field value comes from the resource's own entry when one
                            // exists (ord 1) and otherwise from the field's default value (ord 2).
                            // TOP(1) ORDER BY ord picks the entry over the default. The COLLATE
                            // lets the two UNION ALL branches agree on one collation. When the
                            // booking is missing, {f}.ID is null, no entry matches, and only the
                            // default is returned.
                            var cda = new CustomDataAttribute { SortOrder = ++sortindex, Name = m.Bezeichnung, UseStichtag = true, Titel = !string.IsNullOrWhiteSpace(m.Kurzname) ? m.Kurzname : ((m.Bezeichnung.Length >= 50) ? (m.Feldname ?? m.Bezeichnung.TrimString(50)) : m.Bezeichnung), ToolTip = m.Bezeichnung, UniqueSelectName = n, Kategorie = category, SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderRessourcenEinträge as ffre WHERE ffre.RessourceID = {f}.ID AND ffre.RessourcenartEintragFilterfeldID = {m.FilterfeldID} AND ffre.RessourcenartEintragRessourcenartID = {f}.ArtID UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {m.FilterfeldID}) as _ ORDER BY ord)", JOIN = new[] { "TV", joinSub } };
                            // Link-type fields skip the type switch, so they stay as plain text
                            // columns with no converter. Unknown data types also fall through and
                            // are shown as text.
                            if (m.DatentypIsLink != true) switch (m.Datentyp)
                                {
                                    // For the Boolean type the inverted null converter is used, so
                                    // the check state comes from whether a value is present rather
                                    // than from parsing it.
                                    case (int)FilterfeldDatentyp.Boolean:
                                        // The SQL expression falls back to
                                        // Filterfelder.StandardWert. So for this type, a non-null
                                        // default makes the value present for every resource that
                                        // has no entry of its own.
                                        cda.Converter = NullToBooleanConverter.InstanceInvert;
                                        cda.ColumnValueType = typeof(bool?);
                                        break;
                                    // For Boolean_Ja the stored text itself is converted to a
                                    // bool.
                                    case (int)FilterfeldDatentyp.Boolean_Ja:
                                        // Here the content of the text decides the result, unlike
                                        // the Boolean case above. Both an own entry and a default
                                        // value pass through StringToBoolConverter.
                                        cda.Converter = StringToBoolConverter.Instance;
                                        cda.ColumnValueType = typeof(bool?);
                                        break;
                                    // The three date types share StringToDateConverter and differ
                                    // only in StringFormat. "{0:d}" is the standard .NET short
                                    // date, "{0:t}" the short time, and "{0:g}" the short date
                                    // together with the short time. All three end with break and
                                    // so reach the shared Add after the switch, which gives them a
                                    // two-item Parameter.
                                    case (int)FilterfeldDatentyp.Datum:
                                        cda.Converter = StringToDateConverter.Instance;
                                        cda.StringFormat = "{0:d}";
                                        cda.ColumnValueType = typeof(DateTime?);
                                        break;
                                    // Zeit still produces a full DateTime? value. The "{0:t}"
                                    // format hides the date part in the display only.
                                    case (int)FilterfeldDatentyp.Zeit:
                                        cda.Converter = StringToDateConverter.Instance;
                                        cda.StringFormat = "{0:t}";
                                        cda.ColumnValueType = typeof(DateTime?);
                                        break;
                                    // DatumZeit shows date and time together, using the general
                                    // short format.
                                    case (int)FilterfeldDatentyp.DatumZeit:
                                        cda.Converter = StringToDateConverter.Instance;
                                        cda.StringFormat = "{0:g}";
                                        cda.ColumnValueType = typeof(DateTime?);
                                        break;
                                    // A date range is stored as one text value and is split into
                                    // two columns that share the same SQL expression. The
                                    // converter parameter "von" or "bis" picks which half is
                                    // shown. The "Von" column is added first with slot 1, then the
                                    // reused cda becomes the "Bis" column with slot 2. The
                                    // suffixes "von" and "bis" keep the two UniqueSelectNames
                                    // apart.
                                    case (int)FilterfeldDatentyp.Zeitraum:
                                        // From here cda is turned into the "Bis" column. Name,
                                        // Titel and ToolTip still hold the values set when cda was
                                        // created. So for Bezeichnung "Einsatz" with no Kurzname,
                                        // the name becomes "Einsatz Bis", and the separately built
                                        // partner column is named "Einsatz Von".
                                        cda.Name += " Bis";
                                        cda.Titel += " Bis";
                                        cda.ToolTip += " Bis";
                                        // With n = "res7#FF42" this gives "res7#FF42bis". The Von
                                        // column gets "res7#FF42von", so neither half uses the
                                        // plain n.
                                        cda.UniqueSelectName += "bis";
                                        // Both halves use StringToZeitraumConverter and read the
                                        // same SQL expression. Only ConverterParameter tells them
                                        // apart: "bis" here and "von" for the partner column.
                                        cda.Converter = StringToZeitraumConverter.Instance;
                                        cda.ConverterParameter = "bis";
                                        cda.StringFormat = "{0:d}";
                                        cda.ColumnValueType = typeof(DateTime?);
                                        // The Von attribute is built from scratch and repeats the
                                        // title rule, the SQL expression and the JOIN list of cda.
                                        // These copies must stay identical to cda's, or the two
                                        // halves would read different values. Only cda took a
                                        // number from sortindex, so a split field advances the
                                        // counter once, however many columns it yields.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, new CustomDataAttribute { Name = m.Bezeichnung + " Von", UseStichtag = true, Titel = (!string.IsNullOrWhiteSpace(m.Kurzname) ? m.Kurzname : ((m.Bezeichnung.Length >= 50) ? (m.Feldname ?? m.Bezeichnung.TrimString(50)) : m.Bezeichnung)) + " Von", ToolTip = m.Bezeichnung + " Von", UniqueSelectName = n + "von", Kategorie = category, SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderRessourcenEinträge as ffre WHERE ffre.RessourceID = {f}.ID AND ffre.RessourcenartEintragFilterfeldID = {m.FilterfeldID} AND ffre.RessourcenartEintragRessourcenartID = {f}.ArtID UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {m.FilterfeldID}) as _ ORDER BY ord)", JOIN = new[] { "TV", joinSub }, Converter = StringToZeitraumConverter.Instance, ConverterParameter = "von", StringFormat = "{0:d}", ColumnValueType = typeof(DateTime?) }) { Parameter = new object[] { art.ID, m.FilterfeldID, 1 } });
                                        // Von is added before Bis, so the start column of the
                                        // range comes first in plist. Both entries carry the same
                                        // type ID and field ID, so only the third Parameter item
                                        // tells them apart.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, cda) { Parameter = new object[] { art.ID, m.FilterfeldID, 2 } });
                                        // continue skips the shared Add at the end of the loop
                                        // body, because both columns of the range have already
                                        // been added.
                                        continue;
                                    // Same split as the date range, but the values are shown with
                                    // the general date-time format "{0:g}".
                                    case (int)FilterfeldDatentyp.Zeitintervall_Datetime:
                                        // This case repeats the Zeitraum steps in the same order:
                                        // cda is renamed to the Bis column, the Von column is
                                        // added, then cda is added. Only the display format
                                        // differs.
                                        cda.Name += " Bis";
                                        cda.Titel += " Bis";
                                        cda.ToolTip += " Bis";
                                        cda.UniqueSelectName += "bis";
                                        cda.Converter = StringToZeitraumConverter.Instance;
                                        cda.ConverterParameter = "bis";
                                        // The general format shows both the date and the short
                                        // time of the range end. The Von column below uses it as
                                        // well.
                                        cda.StringFormat = "{0:g}";
                                        cda.ColumnValueType = typeof(DateTime?);
                                        // This Von column, "res7#FF42von" for type 7 and field 42,
                                        // must keep the same SQL expression and JOIN list as cda.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, new CustomDataAttribute { Name = m.Bezeichnung + " Von", UseStichtag = true, Titel = (!string.IsNullOrWhiteSpace(m.Kurzname) ? m.Kurzname : ((m.Bezeichnung.Length >= 50) ? (m.Feldname ?? m.Bezeichnung.TrimString(50)) : m.Bezeichnung)) + " Von", ToolTip = m.Bezeichnung + " Von", UniqueSelectName = n + "von", Kategorie = category, SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderRessourcenEinträge as ffre WHERE ffre.RessourceID = {f}.ID AND ffre.RessourcenartEintragFilterfeldID = {m.FilterfeldID} AND ffre.RessourcenartEintragRessourcenartID = {f}.ArtID UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {m.FilterfeldID}) as _ ORDER BY ord)", JOIN = new[] { "TV", joinSub }, Converter = StringToZeitraumConverter.Instance, ConverterParameter = "von", StringFormat = "{0:g}", ColumnValueType = typeof(DateTime?) }) { Parameter = new object[] { art.ID, m.FilterfeldID, 1 } });
                                        // cda, now the Bis column, is added second, with slot 2.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, cda) { Parameter = new object[] { art.ID, m.FilterfeldID, 2 } });
                                        // continue again skips the shared Add. Without it, cda
                                        // would be added a second time with a two-item Parameter.
                                        continue;
                                    // Same split again for a time-only range. The "_zeit"
                                    // converter parameters and the "{0:t}" format show only the
                                    // time part.
                                    case (int)FilterfeldDatentyp.Zeitintervall_Time:
                                        // cda is renamed the same way as for the date range. The
                                        // differences are in the converter parameters and in the
                                        // time format.
                                        cda.Name += " Bis";
                                        cda.Titel += " Bis";
                                        cda.ToolTip += " Bis";
                                        cda.UniqueSelectName += "bis";
                                        cda.Converter = StringToZeitraumConverter.Instance;
                                        // "bis_zeit" here and "von_zeit" for the partner column
                                        // are the time variants of the "bis" and "von" parameters
                                        // used for date ranges.
                                        cda.ConverterParameter = "bis_zeit";
                                        cda.StringFormat = "{0:t}";
                                        cda.ColumnValueType = typeof(DateTime?);
                                        // The Von column pairs "von_zeit" with "{0:t}", so both
                                        // halves of the range show only times.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, new CustomDataAttribute { Name = m.Bezeichnung + " Von", UseStichtag = true, Titel = (!string.IsNullOrWhiteSpace(m.Kurzname) ? m.Kurzname : ((m.Bezeichnung.Length >= 50) ? (m.Feldname ?? m.Bezeichnung.TrimString(50)) : m.Bezeichnung)) + " Von", ToolTip = m.Bezeichnung + " Von", UniqueSelectName = n + "von", Kategorie = category, SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderRessourcenEinträge as ffre WHERE ffre.RessourceID = {f}.ID AND ffre.RessourcenartEintragFilterfeldID = {m.FilterfeldID} AND ffre.RessourcenartEintragRessourcenartID = {f}.ArtID UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {m.FilterfeldID}) as _ ORDER BY ord)", JOIN = new[] { "TV", joinSub }, Converter = StringToZeitraumConverter.Instance, ConverterParameter = "von_zeit", StringFormat = "{0:t}", ColumnValueType = typeof(DateTime?) }) { Parameter = new object[] { art.ID, m.FilterfeldID, 1 } });
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, cda) { Parameter = new object[] { art.ID, m.FilterfeldID, 2 } });
                                        // As in the other split cases, both columns are already in
                                        // plist, so the shared Add must not run.
                                        continue;
                                    // This type yields three columns from the same stored value.
                                    // The first is the date from the "von" half, shown with
                                    // "{0:d}", under the plain field name with slot 1. The second
                                    // is the start time, shown through "von_zeit" under the "Von"
                                    // name with slot 2. The third is the end time, shown through
                                    // "bis_zeit" under the "Bis" name with slot 3.
                                    case (int)FilterfeldDatentyp.Zeitintervall_Time_Date:
                                        // Unlike the other split types, cda is not renamed here.
                                        // It keeps the plain name, title and UniqueSelectName n,
                                        // and becomes the date column of the group.
                                        cda.Converter = StringToZeitraumConverter.Instance;
                                        cda.ConverterParameter = "von";
                                        cda.StringFormat = "{0:d}";
                                        cda.ColumnValueType = typeof(DateTime?);
                                        // cda is added inside the case. The continue below stops
                                        // the shared Add from adding it a second time.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, cda) { Parameter = new object[] { art.ID, m.FilterfeldID, 1 } });
                                        // The start time column reuses the "von" naming, so for
                                        // field 42 of type 7 its UniqueSelectName is
                                        // "res7#FF42von", with slot 2.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, new CustomDataAttribute { Name = m.Bezeichnung + " Von", UseStichtag = true, Titel = (!string.IsNullOrWhiteSpace(m.Kurzname) ? m.Kurzname : ((m.Bezeichnung.Length >= 50) ? (m.Feldname ?? m.Bezeichnung.TrimString(50)) : m.Bezeichnung)) + " Von", ToolTip = m.Bezeichnung + " Von", UniqueSelectName = n + "von", Kategorie = category, SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderRessourcenEinträge as ffre WHERE ffre.RessourceID = {f}.ID AND ffre.RessourcenartEintragFilterfeldID = {m.FilterfeldID} AND ffre.RessourcenartEintragRessourcenartID = {f}.ArtID UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {m.FilterfeldID}) as _ ORDER BY ord)", JOIN = new[] { "TV", joinSub }, Converter = StringToZeitraumConverter.Instance, ConverterParameter = "von_zeit", StringFormat = "{0:t}", ColumnValueType = typeof(DateTime?) }) { Parameter = new object[] { art.ID, m.FilterfeldID, 2 } });
                                        // The end time column gets "res7#FF42bis" and slot 3. No
                                        // column of this type shows the end date, only the end
                                        // time.
                                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, new CustomDataAttribute { Name = m.Bezeichnung + " Bis", UseStichtag = true, Titel = (!string.IsNullOrWhiteSpace(m.Kurzname) ? m.Kurzname : ((m.Bezeichnung.Length >= 50) ? (m.Feldname ?? m.Bezeichnung.TrimString(50)) : m.Bezeichnung)) + " Bis", ToolTip = m.Bezeichnung + " Bis", UniqueSelectName = n + "bis", Kategorie = category, SQLField = $"(SELECT TOP(1) Eintrag FROM (SELECT Eintrag, 1 AS ord FROM FILTER.FilterfelderRessourcenEinträge as ffre WHERE ffre.RessourceID = {f}.ID AND ffre.RessourcenartEintragFilterfeldID = {m.FilterfeldID} AND ffre.RessourcenartEintragRessourcenartID = {f}.ArtID UNION ALL SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord FROM FILTER.Filterfelder WHERE ID = {m.FilterfeldID}) as _ ORDER BY ord)", JOIN = new[] { "TV", joinSub }, Converter = StringToZeitraumConverter.Instance, ConverterParameter = "bis_zeit", StringFormat = "{0:t}", ColumnValueType = typeof(DateTime?) }) { Parameter = new object[] { art.ID, m.FilterfeldID, 3 } });
                                        continue;
                                    // Integer and floating-point fields are parsed from text so
                                    // that they get numeric column types.
                                    case (int)FilterfeldDatentyp.Ganzzahl:
                                        // Ganzzahl gets int? through StringToIntConverter. Both
                                        // number types end with break and so reach the shared Add,
                                        // which gives them a two-item Parameter.
                                        cda.Converter = StringToIntConverter.Instance;
                                        cda.ColumnValueType = typeof(int?);
                                        break;
                                    // Fließkommazahl uses StringToDoubleConverter and double?, the
                                    // same value type as the fixed Anzahl column.
                                    case (int)FilterfeldDatentyp.Fließkommazahl:
                                        cda.Converter = StringToDoubleConverter.Instance;
                                        cda.ColumnValueType = typeof(double?);
                                        break;
                                }
                            // Single-column field types get a Parameter of only two items, the
                            // type ID and the field ID. Split types add a third item that
                            // identifies the part.
                            plist.Add(new TeilnehmerListenPropertyCheck(Page, resffprop, cda) { Parameter = new object[] { art.ID, m.FilterfeldID } });
                        }
                    }



                    // The creditor and debtor columns depend on resprop, just like the fixed
                    // booking columns.
                    if (resprop != null)
                    {
                        // krefield names the creditor subquery and kreadfield its address join;
                        // for type 7 they are "res7#Kred" and "res7#KredAdr". A '#' is allowed
                        // inside a T-SQL regular identifier after the first character, so these
                        // aliases need no brackets. The UniqueSelectName of the Kreditor column is
                        // the same string as krefield.
                        var krefield = f + "#Kred";
                        // kreadfield also prefixes the UniqueSelectName of every creditor address
                        // column and the state alias "res7#KredAdr#Bdl".
                        var kreadfield = f + "#KredAdr";

                        // The creditor can be a company or a person. The company's display name is
                        // used when it is not empty. Otherwise the person's name is built as
                        // "Nachname, Vorname", or from whichever of the two parts is present. For
                        // example, Nachname "Meier" with Vorname null gives "Meier". Only the
                        // non-deleted main address is kept for the address link.
                        string joinSubKred = $"LEFT OUTER JOIN (" +
                       "SELECT Ressourcen.ID AS resID,AdressenBase.ID AS AdrID," +
                       "Case WHEN FirmenBase.Anzeigename IS NULL OR LTRIM(FirmenBase.Anzeigename) = '' THEN " +
                       "ISNULL(PersonenBase.NameNachname+', '+PersonenBase.NameVorname, ISNULL(PersonenBase.NameNachname, PersonenBase.NameVorname)) " +
                       "ELSE FirmenBase.Anzeigename END AS Name " +
                       "FROM QBASE.Ressourcen " +
                       "LEFT OUTER JOIN QBASE.PersonenBase ON Ressourcen.KreditorPersonID = PersonenBase.ID " +
                       "LEFT OUTER JOIN QBASE.PersonenAdressen ON PersonenAdressen.PersonID = PersonenBase.ID " +
                       "LEFT OUTER JOIN QBASE.FirmenBase ON Ressourcen.KreditorFirmaID = FirmenBase.ID " +
                       "LEFT OUTER JOIN QBASE.FirmenAdressen ON FirmenAdressen.FirmaID = FirmenBase.ID " +
                       "LEFT OUTER JOIN QBASE.AdressenBase ON AdressenBase.ID = FirmenAdressen.ID OR AdressenBase.ID = PersonenAdressen.ID " +
                       "WHERE AdressenBase.TechDatenGeloescht = 0 AND AdressenBase.IstHauptanschrift = 1" +
                       $") AS {krefield} ON {krefield}.resID = {f}.ID ";

                        // The address columns join AdressenBase a second time under their own
                        // alias, using the AdrID from the creditor subquery. This is why
                        // joinSubKred must come before joinSubKredAdress in every JOIN list.
                        string joinSubKredAdress = $"LEFT OUTER JOIN QBASE.AdressenBase as {kreadfield} ON {krefield}.AdrID = {kreadfield}.ID ";

                        // Creditor columns list joinSub first, because the creditor joins refer to
                        // {f}.ID. They do not repeat "TV", so they rely on joinSub's event
                        // reference already being joined by other means. Slots from 1000 upward
                        // separate them from the booking columns.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor", UseStichtag = true, Titel = $"Kreditor {art.Bezeichnung}", UniqueSelectName = $"{f}#Kred", SQLField = $"{krefield}.Name", Kategorie = category, JOIN = new[] { joinSub, joinSubKred } }) { Parameter = new object[] { art.ID, 1000 } });
                        // The house number is appended after a space, and RTRIM removes the
                        // trailing space when the number is null. For example, "Hauptstr" and null
                        // give "Hauptstr", while "Hauptstr" and "5" give "Hauptstr 5". When the
                        // street is null, only the number remains.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor Straße mit Haus-Nr.", UseStichtag = true, Titel = $"Straße mit Haus-Nr. (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreadfield}#mHN", Kategorie = category, SQLField = $"RTRIM(ISNULL({kreadfield}.AnschriftStrasse+' ', '') + ISNULL({kreadfield}.AnschriftHausNr, ''))", JOIN = new[] { joinSub, joinSubKred, joinSubKredAdress } }) { Parameter = new object[] { art.ID, 1010 } });
                        // The remaining creditor address columns each read one field from the
                        // kreadfield join. Each one lists joinSub, joinSubKred and
                        // joinSubKredAdress in that order, so every alias it uses is defined even
                        // when it is the only column chosen.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor Straße ohne Haus-Nr.", UseStichtag = true, Titel = $"Straße ohne Haus-Nr. (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreadfield}#oHN", SQLField = $"{kreadfield}.AnschriftStrasse", Kategorie = category, JOIN = new[] { joinSub, joinSubKred, joinSubKredAdress } }) { Parameter = new object[] { art.ID, 1020 } });
                        // This is the house number on its own, the same field that the column with
                        // slot 1010 appends to the street.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor Hausnummer", UseStichtag = true, Titel = $"Hausnummer (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreadfield}#HNr", SQLField = $"{kreadfield}.AnschriftHausNr", Kategorie = category, JOIN = new[] { joinSub, joinSubKred, joinSubKredAdress } }) { Parameter = new object[] { art.ID, 1030 } });
                        // Zustellzusatz uses the UniqueSelectName suffix #Str2, not a suffix taken
                        // from the field name.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor Zustellzusatz", UseStichtag = true, Titel = $"Zustellzusatz (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreadfield}#Str2", SQLField = $"{kreadfield}.AnschriftZustellzusatz", Kategorie = category, JOIN = new[] { joinSub, joinSubKred, joinSubKredAdress } }) { Parameter = new object[] { art.ID, 1040 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor Postleitzahl", UseStichtag = true, Titel = $"Plz (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreadfield}#Plz", SQLField = $"{kreadfield}.AnschriftPlz", Kategorie = category, JOIN = new[] { joinSub, joinSubKred, joinSubKredAdress } }) { Parameter = new object[] { art.ID, 1050 } });
                        // Slot 1060 is followed by 1070 for the federal state. That is the only
                        // creditor address column that needs a fourth join.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor Ort", UseStichtag = true, Titel = $"Ort (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreadfield}#Ort", SQLField = $"{kreadfield}.AnschriftOrt", Kategorie = category, JOIN = new[] { joinSub, joinSubKred, joinSubKredAdress } }) { Parameter = new object[] { art.ID, 1060 } });
                        // The federal state name needs one more join to Common.Bundeslaender with
                        // an alias derived from the address alias, so the creditor and debtor
                        // lookups do not collide.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor Bundesland", UseStichtag = true, Titel = $"Bundesland (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreadfield}#Bl", SQLField = $"{kreadfield}#Bdl.Name", Kategorie = category, JOIN = new[] { joinSub, joinSubKred, joinSubKredAdress, $"LEFT OUTER JOIN Common.Bundeslaender as {kreadfield}#Bdl on {kreadfield}#Bdl.ID = {kreadfield}.BundeslandID " } }) { Parameter = new object[] { art.ID, 1070 } });

                        // The contact person alias is separate from the creditor alias, so both
                        // groups can be selected together.
                        var kreapfield = f + "#KredAP";

                        // The contact person is matched by KreditorAnsprechpartnerID to a person
                        // that has a non-deleted main address. A contact person without such an
                        // address yields nulls in every column of this group.
                        string joinSubKredAP = $"LEFT OUTER JOIN (" +
                       $"SELECT PersonenAdressen.PersonID,PersonenBase.NameNachname,PersonenBase.NameVorname,PersonenBase.NameAnrede,PersonenBase.NameTitel,AdressenBase.* " +
                       "FROM QBASE.PersonenBase " +
                       "JOIN QBASE.PersonenAdressen ON PersonenBase.ID = PersonenAdressen.PersonID " +
                       "JOIN QBASE.AdressenBase ON AdressenBase.ID = PersonenAdressen.ID " +
                       "WHERE AdressenBase.TechdatenGeloescht = 0 AND AdressenBase.IstHauptanschrift = 1" +
                       $") as {kreapfield} ON {kreapfield}.PersonID = {f}.KreditorAnsprechpartnerID ";

                        // Each part is prefixed with a space only when it is present, and LTRIM
                        // removes the leading space that is left when the salutation is missing.
                        // For example, null, "Dr.", "Anna", "Berg" gives "Dr. Anna Berg".
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Anrede Titel Vorname Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APatvn", SQLField = $"LTRIM(ISNULL({kreapfield}.NameAnrede,'')+ISNULL(' '+{kreapfield}.NameTitel,'')+ISNULL(' '+{kreapfield}.NameVorname,'')+ISNULL(' '+{kreapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1500 } });
                        // The ", Vorname" part is added only when the first name is present. When
                        // the last name is null, the result starts with ", ".
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Nachname, Vorname", UseStichtag = true, Titel = $"Ansprechpartner (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APnv", SQLField = $"ISNULL({kreapfield}.NameNachname,'')+ISNULL(', '+{kreapfield}.NameVorname,'')", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1510 } });
                        // RTRIM drops the trailing space when the last name is null, so "Anna"
                        // with null gives "Anna". With a null first name, only the last name
                        // remains.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Vorname Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APvn", SQLField = $"RTRIM(ISNULL({kreapfield}.NameVorname+' ','')+ISNULL({kreapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1520 } });
                        // RTRIM drops the trailing space left by the salutation when the last name
                        // is null.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Anrede Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APan", SQLField = $"RTRIM(ISNULL({kreapfield}.NameAnrede+' ','')+ISNULL({kreapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1530 } });
                        // This matches the column with slot 1500 but leaves out the title. "Frau",
                        // null and "Berg" give "Frau Berg", because each missing part also drops
                        // the space in front of it.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Anrede Vorname Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APavn", SQLField = $"LTRIM(ISNULL({kreapfield}.NameAnrede,'')+ISNULL(' '+{kreapfield}.NameVorname,'')+ISNULL(' '+{kreapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1540 } });
                        // From here on, each contact person column reads a single field of the
                        // joined person or of its main address, with no string building.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Anrede", UseStichtag = true, Titel = $"AP Anrede (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APa", SQLField = $"{kreapfield}.NameAnrede", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1550 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Vorname", UseStichtag = true, Titel = $"AP Vorname (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APv", SQLField = $"{kreapfield}.NameVorname", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1560 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Nachname", UseStichtag = true, Titel = $"AP Nachname (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APn", SQLField = $"{kreapfield}.NameNachname", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1570 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Titel", UseStichtag = true, Titel = $"AP Titel (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APt", SQLField = $"{kreapfield}.NameTitel", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1580 } });
                        // The street rule is the same as for the column with slot 1010, but the
                        // values come from the contact person's main address, which the kreapfield
                        // subquery exposes through AdressenBase.* next to the names.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Straße mit Haus-Nr.", UseStichtag = true, Titel = $"AP Straße mit Haus-Nr. (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APmH", SQLField = $"RTRIM(ISNULL({kreapfield}.AnschriftStrasse+' ','')+ISNULL({kreapfield}.AnschriftHausNr,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1600 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor AP Straße ohne Haus-Nr.", UseStichtag = true, Titel = $"AP Straße ohne Haus-Nr. (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APoH", SQLField = $"{kreapfield}.AnschriftStrasse", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1610 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor AP Hausnummer", UseStichtag = true, Titel = $"AP Hausnummer (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APHn", SQLField = $"{kreapfield}.AnschriftHausNr", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1620 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor AP Zustellzusatz", UseStichtag = true, Titel = $"AP Zustellzusatz (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APStr2", SQLField = $"{kreapfield}.AnschriftZustellzusatz", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1630 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor AP Postleitzahl", UseStichtag = true, Titel = $"AP Postleitzahl (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APPlz", SQLField = $"{kreapfield}.AnschriftPlz", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1640 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor AP Ort", UseStichtag = true, Titel = $"AP Ort (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APOrt", SQLField = $"{kreapfield}.AnschriftOrt", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1650 } });
                        // The federal state join hangs off the contact person's address. Its alias
                        // is "res7#KredAP#Bdl" for type 7, so it cannot clash with
                        // "res7#KredAdr#Bdl" of the creditor address.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Kreditor AP Bundesland", UseStichtag = true, Titel = $"AP Bundesland (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APBl", SQLField = $"{kreapfield}#Bdl.Name", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP, $"LEFT OUTER JOIN Common.Bundeslaender as {kreapfield}#Bdl on {kreapfield}#Bdl.ID = {kreapfield}.BundeslandID " } }) { Parameter = new object[] { art.ID, 1660 } });
                        // Telephone, mobile, fax and e-mail values come from the address row
                        // selected through AdressenBase.*, so they belong to the contact person's
                        // main address.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Telefon 1", UseStichtag = true, Titel = $"AP Telefon (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APTel1", SQLField = $"{kreapfield}.KommunikationTelefon1", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1670 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Telefon 2", UseStichtag = true, Titel = $"AP Telefon 2 (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APTel2", SQLField = $"{kreapfield}.KommunikationTelefon2", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1680 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Mobil 1", UseStichtag = true, Titel = $"AP Mobiltelefon (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APMbl1", SQLField = $"{kreapfield}.KommunikationMobil1", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1690 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Mobil 2", UseStichtag = true, Titel = $"AP Mobiltelefon 2 (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APMbl2", SQLField = $"{kreapfield}.KommunikationMobil2", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1700 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP Telefax", UseStichtag = true, Titel = $"AP Telefax (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APFax", SQLField = $"{kreapfield}.KommunikationTelefax", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1710 } });
                        // Slots 1720 and 1730 close the creditor contact range. The debtor columns
                        // that follow start again at 2000.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP E-Mail 1", UseStichtag = true, Titel = $"AP E-Mail (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APEm1", SQLField = $"{kreapfield}.KommunikationEMail1", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1720 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Kreditor AP E-Mail 2", UseStichtag = true, Titel = $"AP E-Mail 2 (Kreditor {art.Bezeichnung})", UniqueSelectName = $"{kreapfield}#APEm2", SQLField = $"{kreapfield}.KommunikationEMail2", Kategorie = category, JOIN = new[] { joinSub, joinSubKredAP } }) { Parameter = new object[] { art.ID, 1730 } });

                        // The debtor block mirrors the creditor block. It uses the Debitor foreign
                        // keys, its own aliases, and slots from 2000 upward.
                        var defield = f + "#Deb";
                        // For type 7 the debtor aliases are "res7#Deb" and "res7#DebAdr". They
                        // differ from the creditor aliases, so creditor and debtor columns can be
                        // chosen for the same query.
                        var deadfield = f + "#DebAdr";

                        // The same name rule as for the creditor applies: the company display name
                        // is used, and otherwise the person's name.
                        string joinSubDeb = $"LEFT OUTER JOIN (" +
                       "SELECT Ressourcen.ID AS resID,AdressenBase.ID AS AdrID," +
                       "Case WHEN FirmenBase.Anzeigename IS NULL OR LTRIM(FirmenBase.Anzeigename)='' THEN " +
                       "ISNULL(PersonenBase.NameNachname+', '+PersonenBase.NameVorname,ISNULL(PersonenBase.NameNachname,PersonenBase.NameVorname)) " +
                       "ELSE FirmenBase.Anzeigename END AS Name " +
                       "FROM QBASE.Ressourcen " +
                       "LEFT OUTER JOIN QBASE.PersonenBase ON Ressourcen.DebitorPersonID = PersonenBase.ID " +
                       "LEFT OUTER JOIN QBASE.PersonenAdressen ON PersonenAdressen.PersonID = PersonenBase.ID " +
                       "LEFT OUTER JOIN QBASE.FirmenBase ON Ressourcen.DebitorFirmaID = FirmenBase.ID " +
                       "LEFT OUTER JOIN QBASE.FirmenAdressen ON FirmenAdressen.FirmaID = FirmenBase.ID " +
                       "LEFT OUTER JOIN QBASE.AdressenBase ON AdressenBase.ID = FirmenAdressen.ID OR AdressenBase.ID = PersonenAdressen.ID " +
                       "WHERE AdressenBase.TechDatenGeloescht=0 AND AdressenBase.IstHauptanschrift=1" +
                       $") AS {defield} ON {defield}.resID = {f}.ID ";

                        // joinSubDeb must precede this join in the list, because it reads
                        // {defield}.AdrID.
                        string joinSubDebAdress = $"LEFT OUTER JOIN QBASE.AdressenBase as {deadfield} ON {defield}.AdrID = {deadfield}.ID ";

                        // The debtor name column lists only joinSub and joinSubDeb, because the
                        // name needs no address fields. Its UniqueSelectName is the same string as
                        // defield.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor", UseStichtag = true, Titel = $"Debitor {art.Bezeichnung}", UniqueSelectName = $"{f}#Deb", SQLField = $"{defield}.Name", Kategorie = category, JOIN = new[] { joinSub, joinSubDeb } }) { Parameter = new object[] { art.ID, 2000 } });
                        // The RTRIM rule is the same as for column 1010, applied to the debtor
                        // address. When both street and number are null, the result is an empty
                        // string, not null.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor Straße mit Haus-Nr.", UseStichtag = true, Titel = $"Straße mit Haus-Nr. (Debitor {art.Bezeichnung})", UniqueSelectName = $"{deadfield}#mHN", Kategorie = category, SQLField = $"RTRIM(ISNULL({deadfield}.AnschriftStrasse+' ','')+ISNULL({deadfield}.AnschriftHausNr,''))", JOIN = new[] { joinSub, joinSubDeb, joinSubDebAdress } }) { Parameter = new object[] { art.ID, 2010 } });
                        // Each debtor address column lists joinSub, joinSubDeb and
                        // joinSubDebAdress in that order, for the same reason as the creditor
                        // address columns.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor Straße ohne Haus-Nr.", UseStichtag = true, Titel = $"Straße ohne Haus-Nr. (Debitor {art.Bezeichnung})", UniqueSelectName = $"{deadfield}#oHN", SQLField = $"{deadfield}.AnschriftStrasse", Kategorie = category, JOIN = new[] { joinSub, joinSubDeb, joinSubDebAdress } }) { Parameter = new object[] { art.ID, 2020 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor Hausnummer", UseStichtag = true, Titel = $"Hausnummer (Debitor {art.Bezeichnung})", UniqueSelectName = $"{deadfield}#HNr", SQLField = $"{deadfield}.AnschriftHausNr", Kategorie = category, JOIN = new[] { joinSub, joinSubDeb, joinSubDebAdress } }) { Parameter = new object[] { art.ID, 2030 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor Zustellzusatz", UseStichtag = true, Titel = $"Zustellzusatz (Debitor {art.Bezeichnung})", UniqueSelectName = $"{deadfield}#Str2", SQLField = $"{deadfield}.AnschriftZustellzusatz", Kategorie = category, JOIN = new[] { joinSub, joinSubDeb, joinSubDebAdress } }) { Parameter = new object[] { art.ID, 2040 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor Postleitzahl", UseStichtag = true, Titel = $"Plz (Debitor {art.Bezeichnung})", UniqueSelectName = $"{deadfield}#Plz", SQLField = $"{deadfield}.AnschriftPlz", Kategorie = category, JOIN = new[] { joinSub, joinSubDeb, joinSubDebAdress } }) { Parameter = new object[] { art.ID, 2050 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor Ort", UseStichtag = true, Titel = $"Ort (Debitor {art.Bezeichnung})", UniqueSelectName = $"{deadfield}#Ort", SQLField = $"{deadfield}.AnschriftOrt", Kategorie = category, JOIN = new[] { joinSub, joinSubDeb, joinSubDebAdress } }) { Parameter = new object[] { art.ID, 2060 } });
                        // Here the state alias is "res7#DebAdr#Bdl", joined on BundeslandID of the
                        // debtor address.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor Bundesland", UseStichtag = true, Titel = $"Bundesland (Debitor {art.Bezeichnung})", UniqueSelectName = $"{deadfield}#Bl", SQLField = $"{deadfield}#Bdl.Name", Kategorie = category, JOIN = new[] { joinSub, joinSubDeb, joinSubDebAdress, $"LEFT OUTER JOIN Common.Bundeslaender as {deadfield}#Bdl on {deadfield}#Bdl.ID = {deadfield}.BundeslandID " } }) { Parameter = new object[] { art.ID, 2070 } });

                        // For type 7 this alias is "res7#DebAP", separate from "res7#Deb", so the
                        // debtor name and the debtor contact columns use different joins.
                        var debapfield = f + "#DebAP";

                        // The debtor contact person is matched by DebitorAnsprechpartnerID, and
                        // only one with a non-deleted main address is found.
                        string joinSubDebAP = $"LEFT OUTER JOIN (" +
                       $"SELECT PersonenAdressen.PersonID,PersonenBase.NameNachname,PersonenBase.NameVorname,PersonenBase.NameAnrede,PersonenBase.NameTitel,AdressenBase.* " +
                       "FROM QBASE.PersonenBase " +
                       "JOIN QBASE.PersonenAdressen ON PersonenBase.ID = PersonenAdressen.PersonID " +
                       "JOIN QBASE.AdressenBase ON AdressenBase.ID = PersonenAdressen.ID " +
                       "WHERE AdressenBase.TechdatenGeloescht = 0 AND AdressenBase.IstHauptanschrift = 1" +
                       $") as {debapfield} ON {debapfield}.PersonID = {f}.DebitorAnsprechpartnerID ";

                        // The debtor contact person columns use slots from 2500 upward, in the
                        // same order as the creditor's 1500 range.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Anrede Titel Vorname Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APatvn", SQLField = $"LTRIM(ISNULL({debapfield}.NameAnrede,'')+ISNULL(' '+{debapfield}.NameTitel,'')+ISNULL(' '+{debapfield}.NameVorname,'')+ISNULL(' '+{debapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2500 } });
                        // When both parts are null, the result is an empty string, not null,
                        // because each ISNULL falls back to ''.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Nachname, Vorname", UseStichtag = true, Titel = $"Ansprechpartner (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APnv", SQLField = $"ISNULL({debapfield}.NameNachname,'')+ISNULL(', '+{debapfield}.NameVorname,'')", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2510 } });
                        // "Anna" and "Berg" give "Anna Berg". The debtor contact columns use the
                        // same expressions as the creditor contact columns with slots 1500 to
                        // 1730, only with the debapfield alias.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Vorname Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APvn", SQLField = $"RTRIM(ISNULL({debapfield}.NameVorname+' ','')+ISNULL({debapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2520 } });
                        // "Herr" and "Berg" give "Herr Berg". With a null salutation,
                        // ISNULL(NULL+' ','') adds nothing and only "Berg" remains.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Anrede Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APan", SQLField = $"RTRIM(ISNULL({debapfield}.NameAnrede+' ','')+ISNULL({debapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2530 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Anrede Vorname Nachname", UseStichtag = true, Titel = $"Ansprechpartner (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APavn", SQLField = $"LTRIM(ISNULL({debapfield}.NameAnrede,'')+ISNULL(' '+{debapfield}.NameVorname,'')+ISNULL(' '+{debapfield}.NameNachname,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2540 } });
                        // Single-field columns follow. Each lists the two joins joinSub and
                        // joinSubDebAP.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Anrede", UseStichtag = true, Titel = $"AP Anrede (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APa", SQLField = $"{debapfield}.NameAnrede", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2550 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Vorname", UseStichtag = true, Titel = $"AP Vorname (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APv", SQLField = $"{debapfield}.NameVorname", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2560 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Nachname", UseStichtag = true, Titel = $"AP Nachname (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APn", SQLField = $"{debapfield}.NameNachname", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2570 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Titel", UseStichtag = true, Titel = $"AP Titel (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APt", SQLField = $"{debapfield}.NameTitel", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2580 } });
                        // Street and house number come from the main address of the debtor contact
                        // person.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Straße mit Haus-Nr.", UseStichtag = true, Titel = $"AP Straße mit Haus-Nr. (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APmH", SQLField = $"RTRIM(ISNULL({debapfield}.AnschriftStrasse+' ','')+ISNULL({debapfield}.AnschriftHausNr,''))", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2600 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Straße ohne Haus-Nr.", UseStichtag = true, Titel = $"AP Straße ohne Haus-Nr. (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APoH", SQLField = $"{debapfield}.AnschriftStrasse", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2610 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Hausnummer", UseStichtag = true, Titel = $"AP Hausnummer (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APHn", SQLField = $"{debapfield}.AnschriftHausNr", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2620 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Zustellzusatz", UseStichtag = true, Titel = $"AP Zustellzusatz (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APStr2", SQLField = $"{debapfield}.AnschriftZustellzusatz", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2630 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Postleitzahl", UseStichtag = true, Titel = $"AP Postleitzahl (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APPlz", SQLField = $"{debapfield}.AnschriftPlz", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2640 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Ort", UseStichtag = true, Titel = $"AP Ort (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APOrt", SQLField = $"{debapfield}.AnschriftOrt", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2650 } });
                        // As for the creditor contact, the state needs a third join, aliased
                        // "res7#DebAP#Bdl" for type 7.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = "Debitor AP Bundesland", UseStichtag = true, Titel = $"AP Bundesland (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APBl", SQLField = $"{debapfield}#Bdl.Name", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP, $"LEFT OUTER JOIN Common.Bundeslaender as {debapfield}#Bdl on {debapfield}#Bdl.ID = {debapfield}.BundeslandID " } }) { Parameter = new object[] { art.ID, 2660 } });
                        // The communication fields come from the address row, the same as for the
                        // creditor contact.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Telefon 1", UseStichtag = true, Titel = $"AP Telefon (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APTel1", SQLField = $"{debapfield}.KommunikationTelefon1", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2670 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Telefon 2", UseStichtag = true, Titel = $"AP Telefon 2 (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APTel2", SQLField = $"{debapfield}.KommunikationTelefon2", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2680 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Mobil 1", UseStichtag = true, Titel = $"AP Mobiltelefon (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APMbl1", SQLField = $"{debapfield}.KommunikationMobil1", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2690 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Mobil 2", UseStichtag = true, Titel = $"AP Mobiltelefon 2 (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APMbl2", SQLField = $"{debapfield}.KommunikationMobil2", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2700 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP Telefax", UseStichtag = true, Titel = $"AP Telefax (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APFax", SQLField = $"{debapfield}.KommunikationTelefax", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2710 } });
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP E-Mail 1", UseStichtag = true, Titel = $"AP E-Mail (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APEm1", SQLField = $"{debapfield}.KommunikationEMail1", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2720 } });
                        // Slot 2730 is the last column of a type. The next type's columns continue
                        // with the same sortindex.
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, resprop, new CustomDataAttribute { SortOrder = ++sortindex, Name = $"Debitor AP E-Mail 2", UseStichtag = true, Titel = $"AP E-Mail 2 (Debitor {art.Bezeichnung})", UniqueSelectName = $"{debapfield}#APEm2", SQLField = $"{debapfield}.KommunikationEMail2", Kategorie = category, JOIN = new[] { joinSub, joinSubDebAP } }) { Parameter = new object[] { art.ID, 2730 } });
                    }
                }
            }
        }

        #endregion
    }
}
