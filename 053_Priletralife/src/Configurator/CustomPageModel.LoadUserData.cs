/*
 * Loads a custom page's stored rows from the CUSTOM schema for the page table and each table
 * tool's table, then prepares them for display. For each table it builds a SELECT keyed either by
 * a single foreign value or by a list of IDs, fills a DataTable through LoadData, batch-loads
 * display texts for lookup-style tool columns and, in delegated page mode, copies person master
 * data and reference numbers into suffixed "#SD" columns. Each finished table is handed to
 * LoadTableAdapters on the UI dispatcher, and the optional completion callback receives Data or
 * the caught exception. The whole run holds IdLock and writes the shared TnIds field that later
 * queries read.
 */
using System.Collections;
using System.Security;
using System.Xml.Serialization;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Definition.Help;
using Priletra.life.Configurator.Printing;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Infrastructure;
using Priletra.life.Resolver;
using Priletra.life.Types.Global;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;

namespace Priletra.life.Configurator;

public partial class CustomPageModel : Raldero.Components.UI.ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
{
    /// <summary>
    /// Raised on the UI thread after each table of the page has been loaded (table name, rows).
    /// </summary>
    public event Action<string, DataTable> LoadTableAdapters;

    #region Load/Save UserData
    /// <summary>
    /// Returns Data on success. On failure it returns the exception when no callback is given, and
    /// null when the exception was passed to the callback instead. IsInLlContext selects
    /// non-blocking BeginInvoke over blocking Invoke for every dispatch to the UI thread.
    /// </summary>
    internal object? LoadUserData(Action<object?>? CompletedAction = null, bool IsInLlContext = false)
    {
        Log.Info("CustomPageModel::LoadUserData() START");
        // The context is created before the lock is taken and is disposed when the method returns,
        // so every query and LoadData call below shares it.
        using var dataContext = ConnectionManager.NewDataContext();
        // IdLock is held for the entire load, including the blocking Invoke calls, so other code
        // locking on it cannot change this.TnIds or the current IDs between the switch below and
        // the queries that read them.
        lock (IdLock)
            try
            {
                // All table filling happens inside this disposable scope. It closes before
                // ResetChangeTracker and the completion callback run.
                using (BeginViewConditionUpdate())
                {
                    // The page's own table is always first, followed by one entry per TableTool in
                    // tool order. The loop below relies on this order, because only the first
                    // entry can be the root table.
                    string[] TableIds = new[] { TableID }.Concat(Tools.OfType<TableTool>().Select(x => x.TableId)).ToArray();

                    // tnIds or tnvIds filter mode
                    DataTable? Table = null;
                    // Set only for the person categories. It decides whether ForeignID values are
                    // person IDs or participation IDs that need IdMapping to find the person.
                    bool TnvIdsIsPersonIds = false;
                    // The filtered person IDs. The reference-number query further down filters on
                    // this local list, not on this.TnIds.
                    var TnIds = TeilnehmerFilter.GetFilteredTnIDs().ToList();
                    // Starts empty and is filled only for the order categories. It maps each
                    // participation (TnvId) to its person (TnId).
                    IEnumerable<(int TnId, int TnvId)> IdMapping = Array.Empty<(int, int)>();

                    // delegated page view mode
                    if (IsInDelegatedPageMode)
                    {
                        // Categories not listed leave this.TnIds as it was before the call.
                        switch (DataCategory)
                        {
                            // For person-based categories the filtered person IDs become the key
                            // list, and rows are later matched to persons directly.
                            case DataCategories.Teilnehmer:
                            case DataCategories.Mitarbeiter:
                            case DataCategories.Mitglied:
                            case DataCategories.Fall:
                                this.TnIds = TnIds;
                                TnvIdsIsPersonIds = true;
                                break;
                            // For order-based categories the key list holds filtered participation
                            // IDs. Each one is mapped to its person so that reference numbers,
                            // which are stored per person, can still be found.
                            case DataCategories.TeilnehmerMitAuftrag:
                            case DataCategories.FälleMitAuftrag:
                                this.TnIds = TeilnehmerFilter.GetFilteredTvIDs().ToList();
                                // With an empty ID list the mapping query is skipped and IdMapping
                                // stays empty.
                                if (this.TnIds.Any())
                                {
                                    // The anonymous projection is materialized with ToArray before
                                    // it is turned into value tuples, because an expression tree
                                    // cannot contain a tuple literal. TeilnehmerID.Value assumes
                                    // every matched participation has a person.
                                    var idMapping = dataContext.Teilnahmeverlauf.AsNoTracking().Where(x => this.TnIds.Contains(x.ID)).Select(y => new { TnId = y.TeilnehmerID.Value, TnvId = y.ID }).ToArray().Select(z => (z.TnId, z.TnvId));
                                    IdMapping = idMapping.ToArray();
                                }

                                // IdMapping gets its own array, so the later Single lookups do not
                                // run the query again.
                                break;
                        }
                    }

                    // Each table name gets its own query, display-text pass, optional master-data
                    // pass and LoadTableAdapters notification.
                    foreach (var TableName in TableIds)
                    {
                        // True only for the first table and only outside the Global category. For
                        // example, with Teilnehmer and tables ["P", "P.T"], P is root and P.T is
                        // not.
                        var RootOrNonSpecifiedTable = TableName == TableIds.First() && DataCategory != DataCategories.Global;
                        // In the Global category every table counts as root-like for field-list
                        // purposes, while RootOrNonSpecifiedTable stays false for all of them.
                        var IsRootOrNonSpecifiedTable = RootOrNonSpecifiedTable || DataCategory == DataCategories.Global;
                        // Takes the part after the last dot. For example, "P.T" gives "T", and a
                        // name without a dot is returned unchanged.
                        var SubTableId = TableName.Split('.').Last();

                        Tools.OfType<TableTool>().Where(x => x.TableId == SubTableId)
                            .OfType<IPredefinedLookupTableTool>().Any();

                        // create sql command: prefix primary id if table is non-specified
                        var SqlFieldList = IsRootOrNonSpecifiedTable ? GetSqlFieldList() : GetSqlFieldList(TableName);

                        // The root table is filtered on the page's foreign-key column. Every other
                        // table is filtered on PrimaryID, with CurrentID as the value.
                        var keyFieldName = RootOrNonSpecifiedTable ? GetForeignKeyFieldName() : "PrimaryID";

                        // A null CurrentID becomes 0, which the single-value filter would look up
                        // as key 0.
                        var ForeignValue = RootOrNonSpecifiedTable && !IsInDelegatedPageMode ? GetForeignKeyValue(PersonId, TnId, AuftragId) : CurrentID ?? 0;
                        // && binds tighter than ||, so this means (table layout AND an order
                        // category AND UsePreviousData) OR delegated mode. Delegated mode
                        // therefore always filters by the ID list, never by ForeignValue.
                        var usePreviousData = PageLayout == PageLayouts.Tabelle && DataCategory is DataCategories.TeilnehmerMitAuftrag or DataCategories.FälleMitAuftrag && UsePreviousData || IsInDelegatedPageMode;

                        // Names starting with '@' are left out of the selected columns. An empty
                        // list leaves only ID in the SELECT.
                        var fieldListRaw = string.Join(",", SqlFieldList.SelectMany(x => x.Value).Where(x => !x.StartsWith("@")));

                        // Global loads all rows with no key filter. List mode splits the
                        // ;-separated @ForeignKeyList with SQL Server's STRING_SPLIT, so "12;15"
                        // matches keys 12 and 15. Otherwise the key must equal @ForeignValue.
                        var whereCondition = DataCategory == DataCategories.Global ? $"1=1" : $" [{keyFieldName}] {(usePreviousData ? "IN (SELECT value FROM STRING_SPLIT(@ForeignKeyList, N';'))" : "=@ForeignValue")}";
                        // In delegated mode the key column is selected first so each row can be
                        // tied to a person or participation. Rows flagged TechDatenGeloescht are
                        // never loaded. LoadData receives this command, the parameters and Table
                        // by reference, and is expected to leave Table filled before the
                        // display-text pass reads its columns.
                        var LoadDataCommand = $@"SELECT {(IsInDelegatedPageMode ? $"[{keyFieldName}], " : "")}ID{(String.IsNullOrEmpty(fieldListRaw) ? "" : ", ")}{fieldListRaw} 
                                                         FROM CUSTOM.[{TableName}] 
                                                         WHERE {whereCondition} AND TechDatenGeloescht=0";

                        // load data
                        dataContext.ExecuteFunction(x => LoadData(x, this, ref Table, TableName, IsRootOrNonSpecifiedTable, SqlFieldList, ForeignValue, this.TnIds.ToArray(), LoadDataCommand));

                        // preload display text for lookup tables
                        Dictionary<Type, List<ToolValue>> TablesToLoad = new();
                        // One list per tool type. Every tool of a type later shares the single
                        // cache built for that type.
                        Dictionary<Type, List<ToolBase>> TableTools = new();
                        // Only columns whose tool has UseDisplayText set are collected. Their
                        // stored values are IDs that must be translated into readable text.
                        foreach (var dataColumn in Table.Columns.Where(x => x.Tool.UseDisplayText))
                        {
                            // Tools are grouped by their exact runtime type, so each lookup source
                            // below is queried once per table.
                            var tool = dataColumn.Tool;
                            var type = tool.GetType();
                            // The first column of a given type creates both lists. Later columns
                            // of the same type only add to them.
                            if (!TablesToLoad.ContainsKey(type))
                            {
                                TablesToLoad.Add(type, new List<ToolValue>());
                                TableTools.Add(type, new List<ToolBase>());
                            }

                            TableTools[type].Add(tool);
                            // Rows with a null stored value are skipped. Duplicate IDs are also
                            // removed later with Distinct before querying.
                            foreach (DataRow dataRow in Table.Rows)
                            {
                                // here the target value doesn't yet contain the text => the storetable needs to be always listed in the xml specs
                                if (dataRow[dataColumn.ColumnName]?.DataBaseValue != null && !TablesToLoad[type].Contains<object>(dataRow[dataColumn.ColumnName].DataBaseValue))
                                    TablesToLoad[type].Add(dataRow[dataColumn.ColumnName]);
                            }
                        }

                        // Each branch queries one source with the collected IDs in a single batch
                        // and maps each ID to text. Deleted entries get a German "deleted" marker
                        // instead of their name. A tool type with no branch gets an empty cache,
                        // so its cells keep null text.
                        foreach (var type in TablesToLoad.Keys)
                        {
                            // Keys are boxed IDs. Their type must match the boxed DataBaseValue
                            // exactly (int, long or string per branch), because a boxed int never
                            // equals a boxed long in the ContainsKey lookup below.
                            var title_DisplayTextCache = new Dictionary<object, object>();

                            // The stored values are unboxed as int. A value of any other boxed
                            // type throws InvalidCastException, which ends the load through the
                            // catch block.
                            if (type == typeof(BenutzerTool))
                            {
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    // Users are resolved from PersonenBase, and their names stay
                                    // NameType values that are formatted per tool later on.
                                    var values = dataContext.PersonenBase.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Name, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Name : "- Benutzer gelöscht -");
                                }
                            }
                            else if (type == typeof(BerufsfeldTool))
                            {
                                // Berufsfelder is an in-memory list, so this branch runs no query
                                // against the data context.
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToArray();
                                if (IDs.Any())
                                {
                                    // values are directly taken from config xml file (since there's no database)
                                    var entities = Berufsfelder.Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Bezeichnung, x.TechDaten });
                                    foreach (var val in entities.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Bezeichnung : "- Berufsfeld gelöscht -");
                                }
                            }
                            else if (type == typeof(KompetenzTool))
                            {
                                // The Kompetenz, Kontakt, Auftrag, Mitarbeiter and Teilnehmer
                                // branches below follow the same pattern, each with its own entity
                                // set and deletion marker.
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.Kompetenzen.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Bezeichnung, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Bezeichnung : "- Kompetenz gelöscht -");
                                }
                            }
                            else if (type == typeof(KontaktTool))
                            {
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.Kontakte.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Anzeigename, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Anzeigename : "- Kontakt gelöscht -");
                                }
                            }
                            else if (type == typeof(AuftragTool))
                            {
                                // Orders show their Anzeigename. Mitarbeiter and Teilnehmer
                                // further down show Name, which is formatted through NameFormat
                                // when it is a NameType.
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.Auftraege.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Anzeigename, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Anzeigename : "- Auftrag gelöscht -");
                                }
                            }
                            else if (type == typeof(MitarbeiterTool))
                            {
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.Mitarbeiter.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Name, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Name : "- Mitarbeiter gelöscht -");
                                }
                            }
                            else if (type == typeof(TeilnehmerTool))
                            {
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.Teilnehmer.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Name, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Name : "- Tn gelöscht -");
                                }
                            }
                            else if (type == typeof(ProduktTool))
                            {
                                // The same int-ID pattern applies here, but products are resolved
                                // one by one.
                                var IDs = TablesToLoad[type].Select(x => (int)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    // Products are resolved as valid at the page's reference date.
                                    // An ID with no valid product at that date gets no cache
                                    // entry, so its cell text stays null.
                                    var referenceDate = GetReferenceDate();
                                    // GetValidProduct is called once per distinct ID, not in a
                                    // single batched query.
                                    var values = IDs.Select(x => Priletra.life.Managers.Produkte.ProdukteManager.GetValidProduct(x, referenceDate)).Where(x => x != null).ToArray().Select(x => new { x.ID, x.Bezeichnung, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Bezeichnung : "- Produkt gelöscht -");
                                }
                            }
                            else if (type == typeof(WirtschaftszweigTool))
                            {
                                // These IDs are strings, and the text is "Kurztitel (Code)". This
                                // source has no deletion marker.
                                var IDs = TablesToLoad[type].Select(x => (string)x.DataBaseValue).Distinct().ToArray();
                                if (IDs.Any())
                                {
                                    // values are directly taken from config xml file (since there's no database)
                                    var entities = Wirtschaftszweige.Where(x => IDs.Contains(x.Key)).Select(x => new { ID = x.Key, Bezeichnung = $"{x.Value.Kurztitel} ({x.Value.Code})" });
                                    foreach (var val in entities.ToArray())
                                        title_DisplayTextCache.Add(val.ID, val.Bezeichnung);
                                }
                            }
                            else if (type == typeof(ProfilingSelectionTool))
                            {
                                // The Profiling, Sozialanalyse and Praktikum sources use long IDs,
                                // so their stored values must be boxed longs.
                                var IDs = TablesToLoad[type].Select(x => (long)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.ProfilingTnFormulare.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Bezeichnung, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Bezeichnung : "- Formular gelöscht -");
                                }
                            }
                            else if (type == typeof(SozialanalyseSelectionTool))
                            {
                                var IDs = TablesToLoad[type].Select(x => (long)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.SozialanalyseTnProfile.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Bezeichnung, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Bezeichnung : "- Analyse gelöscht -");
                                }
                            }
                            else if (type == typeof(PraktikumToken))
                            {
                                // This branch matches a token type rather than a tool type, but it
                                // still depends on such columns being collected above through
                                // their Tool.
                                var IDs = TablesToLoad[type].Select(x => (long)x.DataBaseValue).Distinct().ToList();
                                if (IDs.Any())
                                {
                                    var values = dataContext.Praktika.AsNoTracking().Where(x => IDs.Contains(x.ID)).Select(x => new { x.ID, x.Bezeichnung, x.TechDaten });
                                    foreach (var val in values.ToArray())
                                        title_DisplayTextCache.Add(val.ID, !val.TechDaten.Geloescht ? val.Bezeichnung : "- Tätigkeit gelöscht -");
                                }
                            }

                            // save values to all table tools once
                            foreach (var tool in TableTools[type])
                                tool.DisplayTextCache = title_DisplayTextCache;
                        }

                        // initialize display text
                        foreach (DataRow row in Table.Rows)
                            foreach (var tool in TableTools.Values.SelectMany(x => x))
                            {
                                // Every row is paired with every display-text tool, so the cost
                                // grows as rows × tools.
                                var res = row[tool];
                                // The cell's stored ID is the lookup key into the tool's shared
                                // cache.
                                var id = res.DataBaseValue;
                                string? sz = null; // null is better than "Keiner" so transaction info can be used as a tag
                                // An ID missing from the cache, for example a source row that was
                                // not found, leaves the text null. NameType values use the tool's
                                // own NameFormat, which requires the tool to implement
                                // IToolSupportsNameFormatting, and everything else uses ToString.
                                if (id != null && tool.DisplayTextCache.ContainsKey(id))
                                    sz = tool.DisplayTextCache[id] is NameType ? ((NameType)tool.DisplayTextCache[id]).ToString(((IToolSupportsNameFormatting)tool).NameFormat) : tool.DisplayTextCache[id]?.ToString();
                                // The text is written back to the cell value itself, so later
                                // readers of the row see it without another lookup.
                                res.DisplayText = sz;
                            }

                        // reference numbers
                        (int ID, NameType? Name, Geschlecht? Geschlecht, DateTime? Geburtsdatum, string? Anzeigename, Teilnahmestatus? Status)[]? PersonStammdaten = null;
                        // Delegated mode adds person data and reference numbers as extra columns.
                        // The column names are suffixed "#SD", and reference columns are "<type
                        // ID>#Ref#SD".
                        if (IsInDelegatedPageMode)
                        {
                            // person stammdaten
                            if (TnvIdsIsPersonIds)
                            {
                                // The tuple's ID here is a person ID. Anzeigename and Status are
                                // null because they exist only per participation.
                                if (this.TnIds.Any())
                                {
                                    var values = dataContext.PersonenBase.AsNoTracking().Where(x => this.TnIds.Contains(x.ID))
                                        .Select(x => new { x.ID, x.Name, x.Geschlecht, x.Geburtsdatum });
                                    // Materialized first, then turned into tuples, because tuple
                                    // literals are not allowed in the query expression.
                                    PersonStammdaten = values.ToArray().Select(x => (x.ID, x.Name, (Geschlecht?)x.Geschlecht, x.Geburtsdatum, (string?)null, (Teilnahmestatus?)null)).ToArray();
                                }
                            }
                            else
                            {
                                // The tuple's ID here is the participation ID, matching ForeignID
                                // in order categories. Name, gender and birth date come from the
                                // linked person, and Anzeigename comes from the linked order.
                                if (this.TnIds.Any())
                                {
                                    var values = dataContext.Teilnahmeverlauf.AsNoTracking().Where(x => this.TnIds.Contains(x.ID))
                                        .Select(x => new { TnvID = x.ID, x.Teilnehmer.Name, x.Teilnehmer.Geschlecht, x.Teilnehmer.Geburtsdatum, x.Auftrag.Anzeigename, x.Status });
                                    PersonStammdaten = values.ToArray().Select(x => (x.TnvID, x.Name, (Geschlecht?)x.Geschlecht, x.Geburtsdatum, x.Anzeigename, (Teilnahmestatus?)x.Status)).ToArray();
                                }
                            }

                            // reference types + numbers
                            var RefTypes = ReferenzNrArten.Where(x => x.ShowInDisplayDataSet).Select(x => (long)x.ID).ToList();
                            // Only reference types flagged ShowInDisplayDataSet are loaded, and
                            // only non-deleted numbers with a value for persons in the local
                            // filter list.
                            var ReferenceNo = dataContext.Referenznummern.AsNoTracking().Where(x => RefTypes.Contains(x.ArtID)
                                                                                                             && x.PersonID != null && TnIds.Contains(x.PersonID.Value)
                                                                                                             && x.TechDaten.Geloescht == false && x.Wert != null).Select(x => new { x.ID, x.ArtID, x.PersonID, x.Wert }).ToArray();

                            // display person data and reference numbers in separated and prefixed columns
                            foreach (DataRow row in Table.Rows)
                            {
                                // ForeignID must hold a boxed int. It is a person ID or a
                                // participation ID, depending on TnvIdsIsPersonIds.
                                var forignID = (int)row["ForeignID"].DataBaseValue;
                                var StammDaten = PersonStammdaten?.SingleOrDefault(x => x.ID == forignID);

                                if (StammDaten != null)
                                {
                                    // The whole master-data tuple is stored, along with a sequence
                                    // that has one entry per shown reference type and null where
                                    // the person has no number of that type.
                                    row["ForeignDataObject"].DataBaseValue = StammDaten;
                                    row["ForeignDataObjectReferenceValues"].DataBaseValue =
                                        ReferenzNrArten.Where(x => x.ShowInDisplayDataSet)
                                            .Select(x => ReferenceNo.FirstOrDefault(y => y.ArtID == x.ID && y.PersonID == forignID));
                                    // The full name is always written using the
                                    // salutation-title-first-last format. Last and first names are
                                    // written only when present.
                                    row["Name#SD"].DataBaseValue = StammDaten.Value.Name.ToString(NameType.NameFormat.AnredeTitelVornameNachname);
                                    if (StammDaten.Value.Name.Nachname != null)
                                        row["Nachname#SD"].DataBaseValue = StammDaten.Value.Name.Nachname;
                                    if (StammDaten.Value.Name.Vorname != null)
                                        row["Vorname#SD"].DataBaseValue = StammDaten.Value.Name.Vorname;
                                    // Gender becomes one letter, or "-" for NA. Any other value
                                    // stores DBNull.
                                    if (StammDaten.Value.Geschlecht != null)
                                        row["Geschlecht#SD"].DataBaseValue = StammDaten.Value.Geschlecht switch
                                        {
                                            Geschlecht.M => "m", Geschlecht.W => "w",
                                            Geschlecht.D => "d", Geschlecht.NA => "-",
                                            _ => DBNull.Value
                                        };
                                    if (StammDaten.Value.Geburtsdatum != null)
                                        row["Geburtsdatum#SD"].DataBaseValue = StammDaten.Value.Geburtsdatum;

                                    // Only order categories carry an order display name and a
                                    // participation status. Status is shown as the enum's display
                                    // name.
                                    if (DataCategory is DataCategories.FälleMitAuftrag or DataCategories.TeilnehmerMitAuftrag)
                                    {
                                        if (StammDaten.Value.Anzeigename != null)
                                            row["Anzeigename#SD"].DataBaseValue = StammDaten.Value.Anzeigename;
                                        if (StammDaten.Value.Status != null)
                                            row["Status#SD"].DataBaseValue = StammDaten.Value.Status != null ? EnumHelper<Teilnahmestatus>.GetDisplayName(StammDaten.Value.Status.Value) : null;
                                    }

                                    // Reference numbers are stored per person, so participation
                                    // IDs are first translated through IdMapping. Single requires
                                    // exactly one mapping entry for the ID, and otherwise throws
                                    // into the catch block.
                                    foreach (var refType in ReferenzNrArten.Where(x => x.ShowInDisplayDataSet))
                                    {
                                        // In person mode ForeignID already is the person ID.
                                        var personId = TnvIdsIsPersonIds ? forignID : IdMapping.Single(x => x.TnvId == forignID).TnId;
                                        var refnr = ReferenceNo.FirstOrDefault(x => x.ArtID == refType.ID && x.PersonID == personId);
                                        if (refnr?.Wert != null)
                                            row[refType.ID + "#Ref#SD"].DataBaseValue = refnr.Wert;
                                    }
                                }
                            }
                        }

                        // BeginInvoke queues the notification and continues with the next table.
                        // Invoke blocks until the handlers have run on the UI thread.
                        if (IsInLlContext)
                            App.Dispatcher.BeginInvoke(() =>
                            LoadTableAdapters?.Invoke(TableName, Table)
                            );
                        else
                            App.Dispatcher.Invoke(() => LoadTableAdapters?.Invoke(TableName, Table));
                    }
                }

                // Runs once, after all tables are loaded and outside the view-condition scope, and
                // before the callback or the caller sees Data.
                ResetChangeTracker();

                // The callback runs on the UI thread with the same blocking choice as the table
                // notifications.
                if (CompletedAction != null)
                    if (IsInLlContext)
                        App.Dispatcher.BeginInvoke(() => CompletedAction(Data));
                    else
                        App.Dispatcher.Invoke(() => CompletedAction(Data));
                Log.Info("CustomPageModel::LoadUserData() END");
                // The value returned is the same Data object that was passed to the callback.
                return Data;
            }
            catch (Exception ex)
            {
                // The exception goes to the callback when one was given. Otherwise it is returned
                // to the caller as the result.
                if (CompletedAction != null)
                    if (IsInLlContext)
                        App.Dispatcher.BeginInvoke(() => CompletedAction(ex));
                    else
                        App.Dispatcher.Invoke(() => CompletedAction(ex));
                else
                    return ex;

                // Reached only after the exception has been passed to the callback, so callers see
                // null together with the callback receiving the exception.
                return null;
            }
    }
    #endregion Load/Save UserData
}
