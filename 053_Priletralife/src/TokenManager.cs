/*
 * Resolves placeholder data for the Raldero tokenizer. It builds a Tokenizer seeded with the
 * current person, registration, order and user ids, and it answers the tokenizer's callbacks for
 * group lists, typed tokens and compatibility dictionaries. String-keyed requests end in
 * GetGruppen, which merges stored group assignments with dynamic groups for a registration,
 * membership or person. Typed requests go either to the in-memory list of user inputs or to
 * GetEigeneSeite, which reads one field of a custom page through raw SQL. Page configurations and
 * page models sit in the process-wide MemoryCache with a sliding expiration, filled on first use
 * by FromCache; Reset clears Tokenizer.MerkmaleCache and the input list but not that cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Configurator;
using Priletra.life.Documents;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using System.Runtime.Caching;
using Priletra.life.Configurator.Tools;

namespace Priletra.life;
/// <summary>
/// All members are static, so the callbacks, the input list and the cache are shared across the
/// whole process.
/// </summary>
public class TokenManager
{
    /// <summary>
    /// Null until FromCache first runs and calls InitializeCache.
    /// </summary>
    private static MemoryCache Cache = null;
    private static CacheItemPolicy CachePolicy = null;

    /// <summary>
    /// Read by GetEingabePlatzhalter and emptied by ClearInputTokens.
    /// </summary>
    internal static List<TokenArgumentViewModel> EingabeListe = [];

    /* Create Tokenizer. */

    public static Tokenizer GetNewTokenizer()
    {
        // Each context id except the user id is read with null propagation, so a missing active
        // participant, registration or order gives a null id instead of throwing.
        return new Tokenizer(
                        PersonId: MainModule.TeilnehmerOperations?.Active?.ID,
                        TeilnahmeId: MainModule.TeilnehmerOperations?.GetActiveRegistration()?.ID,
                        AuftragId: AuftragContainer.AktivAuftrag?.ID,
                        BenutzerId: MainModule.ActUser.UserId
               );
    }

    /// <summary>
    /// The key chooses which context ids feed GetGruppen; an unknown key throws
    /// NotImplementedException.
    /// </summary>
    public static object? TokenDataRequested(Raldero.Tokens.Tokenizer Tokenizer, string DataType)
    {
        // For "Tn.Gruppen" both ids are passed, but GetGruppen checks the registration id first,
        // so the person id only matters when the context has no registration id.
        return DataType switch
        {
            "SD.Gruppen" => GetGruppen(
                pPersonId: Tokenizer.ContextIds.GetIntValue(ReferenceType.Person)),
            "Tn.Gruppen" => GetGruppen(
                pTeilnahmeId: Tokenizer.ContextIds.GetIntValue(ReferenceType.Teilnahme),
                pPersonId: Tokenizer.ContextIds.GetIntValue(ReferenceType.Person)),
            "Mg.Gruppen" => GetGruppen(
                pMitgliedschaftId: Tokenizer.ContextIds.GetIntValue(ReferenceType.Mitgliedschaft)),
            _ => throw new NotImplementedException($"Der Datentyp '{DataType}' wurde nicht implementiert.")
        };
    }

    /// <summary>
    /// Dispatches on the runtime type of the source token; DataType only appears in the error
    /// message for unsupported tokens.
    /// </summary>
    public static TokenBase? TokenDataByTypeRequested(Raldero.Tokens.Tokenizer Tokenizer, Type DataType, TokenBase SourceToken)
    {
        return SourceToken switch
        {
            EingabeToken => GetEingabePlatzhalter((EingabeToken)SourceToken, Tokenizer.ContextIds),
            SeitenToken => GetEigeneSeite((SeitenToken)SourceToken, Tokenizer),

            _ => throw new NotImplementedException($"Request data for type {DataType} is not implemented.")
        };
    }

    public static Dictionary<string, string> TokenUpgradeDictionaryRequested(Tokenizer Sender, int DictionaryVersion)
    {
        // Running the async service call on the thread pool lets this synchronous callback wait
        // for it without resuming on the caller's context.
        var task = Task.Run(async () =>
        {
            var client = Identity.IdentityManager.GetSpecialDataClient();
            return await client.GetTokenCompatibilityDictionaryAsync("Priletra.life", App.Info.Version.ToString(), DictionaryVersion); ;
        });

        // Blocks until the service answers; a failure surfaces wrapped in an AggregateException.
        return task.Result;
    }

    public static void Reset()
    {
        // Drops the tokenizer's static cache and the user inputs; the page cache used by FromCache
        // is left as it is.
        Tokenizer.MerkmaleCache = null;
        ClearInputTokens();
    }

    #region TokenDataRequested

    /// <summary>
    /// Same filter as the registration branch of GetGruppen, returned as full rows: non-deleted,
    /// non-dynamic categories tied to this registration, plus person-wide rows (no registration) of
    /// the registration's participant. The query runs only when enumerated, so db must stay open
    /// until then.
    /// </summary>
    internal static IQueryable<data.EntityClasses.TeilnehmerfilterReg> GetGruppenByTeilnahmeIdQuery(data.QlDataContext db, int TeilnahmeId)
    {
        return
            from s in db.TeilnehmerfilterReg
            where s.Kategorie.TechDaten.Geloescht == false &&
                  s.Kategorie.IstDynamischerFilter == false &&
                  (
                      s.TeilnahmeverlaufID == TeilnahmeId
                      ||
                      (
                          s.TeilnahmeverlaufID == null
                          && db.Teilnahmeverlauf.Any(tv => tv.ID == TeilnahmeId && (s.PersonID == tv.TeilnehmerID))
                      )
                  )
            select s;
    }

    /// <summary>
    /// Same filter as the person branch of GetGruppen: the person's rows that are person-wide or
    /// belong to a non-deleted registration whose order is absent or not deleted, with the category
    /// neither deleted nor archived. Deferred like the query above.
    /// </summary>
    internal static IQueryable<data.EntityClasses.TeilnehmerfilterReg> GetGruppenByPersonIdQuery(data.QlDataContext db, int personId)
    {
        return
                    from s in db.TeilnehmerfilterReg
                    where s.Kategorie.TechDaten.Geloescht == false &&
                          s.Kategorie.IstDynamischerFilter == false &&
                          (
                              s.PersonID == personId
                              &&
                              (
                                  s.TeilnahmeverlaufID == null
                                  ||
                                  (
                                      s.Teilnahmeverlauf.TechDaten.Geloescht == false &&
                                      (
                                          s.Teilnahmeverlauf.AuftragID == null
                                          ||
                                          (
                                              s.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false
                                          )
                                      )
                                  )
                              )

                          ) &&
                          (
                              s.Kategorie.TechDaten.Geloescht == false &&
                              s.Kategorie.TechDaten.Archiviert == false
                          )
                    select s;
    }

    /// <summary>
    /// Exactly one branch runs, chosen in the order registration id, membership id, person id; with
    /// none set the result is empty. Each branch joins stored category names with dynamic group
    /// names from DynGruppen and sorts them ascending; Concat keeps duplicates.
    /// </summary>
    private static string[]? GetGruppen(
        int? pTeilnahmeId = null,
        int? pPersonId = null,
        int? pMitgliedschaftId = null)
    {
        using data.QlDataContext db = ConnectionManager.NewDataContext("GetGruppen");
        if (pTeilnahmeId.HasValue)
        {
            var query =
                from s in db.TeilnehmerfilterReg
                where s.Kategorie.TechDaten.Geloescht == false &&
                      s.Kategorie.IstDynamischerFilter == false &&
                      (
                          s.TeilnahmeverlaufID == pTeilnahmeId
                          ||
                          (
                              s.TeilnahmeverlaufID == null
                              && db.Teilnahmeverlauf.Any(tv => tv.ID == pTeilnahmeId && (s.PersonID == tv.TeilnehmerID))
                          )
                      )
                select new { PersonID = s.PersonID, Bezeichnung = s.Kategorie.Bezeichnung };

            // Materialised once so the rows can supply both a fallback person id and the names.
            var TnPid = query?.ToArray();

            // Without a passed person id, the first row's person is used; registration 7 whose
            // rows belong to person 42 yields 42.
            pPersonId ??= TnPid.FirstOrDefault()?.PersonID;

            GruppenArt? gruppenArt = null;

            // The first table containing the person sets the group kind given to DynGruppen:
            // participant, then employee, then case; with no match it stays null.
            if (db.Teilnehmer.Any(x => x.ID == pPersonId.Value))
            {
                gruppenArt = GruppenArt.Teilnehmer;
            }
            else if (db.Mitarbeiter.Any(x => x.ID == pPersonId.Value))
            {
                gruppenArt = GruppenArt.Mitarbeiter;
            }
            else if (db.Fälle.Any(x => x.ID == pPersonId.Value))
            {
                gruppenArt = GruppenArt.Fälle;
            }

            // Without any stored group the branch returns empty and does not consult DynGruppen.
            if (TnPid.Any() == false)
            {
                return [];
            }

            // Stored names B and A plus dynamic name C give [A, B, C].
            return [.. TnPid.Select(x => x.Bezeichnung).Concat(DynGruppen.GetGruppenByIDs(personID: pPersonId, teilnahmeID: pTeilnahmeId, checkAlways: false, gruppenArt).Select(x => x.Bezeichnung)).OrderBy(x => x)];
        }

        if (pMitgliedschaftId.HasValue)
        {
            // Only rows of this membership's member person count, and only while neither the
            // membership nor that person is deleted or archived.
            var query =
                from s in db.TeilnehmerfilterReg
                where s.Kategorie.TechDaten.Geloescht == false &&
                      s.Kategorie.IstDynamischerFilter == false &&
                      db.Mitgliedschaften.Any(mg => mg.ID == pMitgliedschaftId.Value
                                                    && (s.PersonID == mg.MitgliedPersonID)
                                                    && mg.TechDaten.Geloescht == false
                                                    && mg.TechDaten.Archiviert == false
                                                    && mg.MitgliedPerson.TechDaten.Geloescht == false
                                                    && mg.MitgliedPerson.TechDaten.Archiviert == false)
                select new { PersonID = s.PersonID, Bezeichnung = s.Kategorie.Bezeichnung };

            var MgPid = query?
                .ToArray();

            // The person id is always replaced by the first row's person; with no rows it becomes
            // null, but the empty check below returns first.
            pPersonId = MgPid.FirstOrDefault()?.PersonID;

            if (MgPid.Any() == false)
            {
                return [];
            }
            // Dynamic groups here are always requested as GruppenArt.Mitglied.
            return [.. MgPid.Select(x => x.Bezeichnung).Concat(DynGruppen.GetGruppenByIDs(personID: pPersonId, checkAlways: false, GruppenArt: GruppenArt.Mitglied).Select(x => x.Bezeichnung)).OrderBy(x => x)];
        }

        if (pPersonId.HasValue)
        {
            // Rows tied to a registration count only while it is not deleted and its order is
            // absent or not deleted; the category must also not be archived.
            var query =
                from s in db.TeilnehmerfilterReg
                where s.Kategorie.TechDaten.Geloescht == false &&
                      s.Kategorie.IstDynamischerFilter == false &&
                      s.PersonID == pPersonId.Value
                      &&
                      (
                          s.TeilnahmeverlaufID == null
                          ||
                          (
                              s.Teilnahmeverlauf.TechDaten.Geloescht == false &&
                              (
                                  s.Teilnahmeverlauf.AuftragID == null
                                  ||
                                  (
                                      s.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false
                                  )
                              )
                          )
                      ) &&
                      (
                          s.Kategorie.TechDaten.Geloescht == false &&
                          s.Kategorie.TechDaten.Archiviert == false
                      )
                select s.Kategorie.Bezeichnung;


            var ps = query.ToArray();

            // Same lookup order as the registration branch, with members checked between employees
            // and cases.
            GruppenArt? gruppenArt = null;

            if (db.Teilnehmer.Any(x => x.ID == pPersonId.Value))
            {
                gruppenArt = GruppenArt.Teilnehmer;
            }
            else if (db.Mitarbeiter.Any(x => x.ID == pPersonId.Value))
            {
                gruppenArt = GruppenArt.Mitarbeiter;
            }
            else if (db.Mitglieder.Any(x => x.ID == pPersonId.Value))
            {
                gruppenArt = GruppenArt.Mitglied;
            }
            else if (db.Fälle.Any(x => x.ID == pPersonId.Value))
            {
                gruppenArt = GruppenArt.Fälle;
            }

            // Unlike the other branches, dynamic groups are added even when the person has no
            // stored group rows.
            return [.. ps.Concat(DynGruppen.GetGruppenByIDs(personID: pPersonId, checkAlways: false, GruppenArt: gruppenArt).Select(x => x.Bezeichnung)).OrderBy(x => x)];
        }

        return [];
    }

    #endregion

    #region TokenDataByTypeRequested

    /// <summary>
    /// Parameter[0] names the page and field; optional Parameter[1] names a date column that picks
    /// the row valid at the tokenizer's reference date. The page is found, its data category is
    /// mapped to a key id, one row is read with SQL, and its columns are written into a copy of the
    /// field's tool, which then builds the token.
    /// </summary>
    internal static TokenBase GetEigeneSeite(SeitenToken SourceToken, Tokenizer Tokenizer)
    {
        var AuftragID = Tokenizer.ContextIds.GetIntValue(ReferenceType.Auftrag);
        var pTeilnahmeId = Tokenizer.ContextIds.GetIntValue(ReferenceType.Teilnahme);
        var pPersonId = Tokenizer.ContextIds.GetIntValue(ReferenceType.Person);
        var pMitgliedschaftId = Tokenizer.ContextIds.GetIntValue(ReferenceType.Mitgliedschaft);
        var ReferenceDate = Tokenizer.ReferenceDate;

        if (SourceToken.Parameter.Length == 0)
            throw new ArgumentException("Der Parameter beim Seiten-Platzhalter fehlt. Dieser gibt an, aus welcher Seite und welchem Feld die Daten ermittelt werden sollen.");

        var nPath = SourceToken.Parameter[0] ?? string.Empty;
        // Doubling ']' keeps the column name valid inside the [..] brackets it is later placed in.
        var DateFieldName = SourceToken.Parameter.Length > 1 ? SourceToken.Parameter[1]?.Replace("]", "]]") : null;

        // '>' takes precedence: "Kunde>Adresse.Ort" gives page "Kunde" and "Adresse.Ort", while
        // "Kunde.Adresse.Ort" gives three parts that are rejoined below.
        var splPath = nPath.Contains(">") ? nPath.Split('>') : nPath.Split('.');

        if (splPath.Length < 2)
            throw new ArgumentException("Der Pfad beim Seiten-Platzhalter muss über mindestens einen Punkt ('.'; alternativ: '>') verfügen.");

        var sPageName = splPath.First().ToLower();
        // Later parts are joined with dots, trimmed of spaces and stray dots, and lowercased;
        // "Kunde.Ort." yields field "ort".
        var FieldNavString = string.Join(".", splPath.Skip(1)).Trim().Trim('.').Trim().ToLower();

        using data.QlDataContext db = ConnectionManager.NewDataContext("GetEigeneSeite");
        // Load page definition.
        data.EntityClasses.PageConfiguration CustomPageConfig = FromCache(CacheKey: $"{sPageName}Config",
                            DefaultValue: () =>
                                    db.PageConfiguration.Where(x => (x.MandantID == null || x.MandantID == Identity.IdentityManager.ClientId)
                                                                    && x.TechDaten.Geloescht == false
                                                                    && (x.PageInternalName.ToLower() == sPageName || x.PageTitle.ToLower() == sPageName)).FirstOrDefault());


        // With a date column the query filters and sorts by it.
        var GetReferenceDateRowFromTable = !string.IsNullOrWhiteSpace(DateFieldName);

        if (CustomPageConfig == null)
            throw new Exception($"Die Seite \"{sPageName}\" wurde nicht gefunden. Prüfen Sie die Schreibweise des Namens. Verwenden Sie die Eigenschaft \"Seitenname\" der Seite für Platzhalter. Evtl. wurde die Seite zwischenzeitlich auch gelöscht.");

        // Only pages in state Live or LiveLocked may be read.
        if (CustomPageConfig.State != CustomPageStates.Live && CustomPageConfig.State != CustomPageStates.LiveLocked)
            throw new Exception($"Die Seite \"{sPageName}\" ist aktuell nicht veröffentlicht. Deshalb kann der gewünschte Wert nicht abgerufen werden.");

        // Table pages hold several rows per key, so they need the date column to choose one.
        if (GetReferenceDateRowFromTable == false && CustomPageConfig.PageLayout == (int)PageLayouts.Tabelle)
            throw new Exception($"Die Seite \"{CustomPageConfig.PageTitle}\" ist eine Tabelle. Daher wird ein Parameter für die Stichtag-Spalte und ein Stichtag benötigt.");

        int? id = null;
        // Maps the page's data category to the value bound as @ForeignValue; categories not listed
        // leave id null and reach the exception below.
        switch (CustomPageConfig.DataCategory)
        {
            case (int)DataCategories.Auftrag:
                // A missing order id is taken from the context registration's order.
                if (AuftragID == null && pTeilnahmeId != null)
                    AuftragID = db.Teilnahmeverlauf.Where(x => x.ID == pTeilnahmeId.Value).Select(x => x.AuftragID).FirstOrDefault();

                id = AuftragID;
                break;

            case (int)DataCategories.Fall:
            case (int)DataCategories.Mitarbeiter:
            case (int)DataCategories.Teilnehmer:
                // The person id falls back first to the registration's participant, then to the
                // membership's member.
                if (pPersonId == null && pTeilnahmeId != null)
                    pPersonId = db.Teilnahmeverlauf.Where(x => x.ID == pTeilnahmeId.Value).Select(x => x.TeilnehmerID).FirstOrDefault();

                if (pPersonId == null && pMitgliedschaftId != null)
                    pPersonId = db.Mitgliedschaften.Where(x => x.ID == pMitgliedschaftId.Value).Select(x => x.MitgliedPersonID).FirstOrDefault();

                id = pPersonId;
                break;

            case (int)DataCategories.TeilnehmerMitAuftrag:
            case (int)DataCategories.FälleMitAuftrag:
                id = pTeilnahmeId;
                break;

            case (int)DataCategories.Mitglied:
                id = pMitgliedschaftId;
                break;

            case (int)DataCategories.Mandant:
                id = Identity.IdentityManager.ClientId;
                break;

            // Global pages have no key; 0 only passes the null check, and the Global queries below
            // do not filter by @ForeignValue.
            case (int)DataCategories.Global:
                id = 0;
                break;

            case (int)DataCategories.PersonenListeProfil:
                throw new Exception("Seiten vom Typ \"Personenliste\" werden nicht vom Platzhalter #Seite() unterstützt.");

            case (int)DataCategories.Ressourcenart:
                throw new Exception("Seiten vom Typ \"Ressourcenart\" werden nicht vom Platzhalter #Seite() unterstützt.");
            case (int)DataCategories.EigeneSeite:
                throw new Exception("Seiten vom Typ \"Eigene Seite\" werden nicht vom Platzhalter #Seite() unterstützt.");

        }

        if (id == null)
        {
            throw new Exception($"Die Seite \"{CustomPageConfig.PageTitle}\" kann in diesem Kontext nicht abgefragt werden, da die nötige Id für die Datenherkunft \"{CustomPageConfig.DataCategory}\" fehlt.");
        }

        // The model is cached per page name and shared between calls.
        var PageModel = FromCache(CacheKey: $"{sPageName}PageModel", DefaultValue: () => CustomPageModel.Load(CustomPageConfig, null, false));

        string TableName = PageModel!.TableID;
        string? TableNameParent;
        string ForeignKeyName = PageModel.GetForeignKeyFieldName();
        string LoadDataCommand;

        var FieldList = PageModel.GetSqlFieldList();
        // First tries the field's internal name, ignoring case, then any field whose SQL field
        // list contains the path.
        var DataTool = CustomPageModel.FindToolByInternalFieldName(PageModel, FieldNavString, IgnoreCase: true);

        if (DataTool == null)
        {
            // With no match FirstOrDefault yields a default pair whose Key is null, which leads to
            // the exception.
            DataTool = FieldList.FirstOrDefault(x => x.Value.Contains(FieldNavString, StringComparer.OrdinalIgnoreCase)).Key;
            if (DataTool == null)
                throw new ArgumentException($"Der Pfad \"{FieldNavString}\" ist für die Seite \"{PageModel.PageTitle}\" nicht gültig.");
        }

        // Row values go into a fresh copy so the tool inside the cached page model keeps its
        // state.
        var Tool = DataTool.CreateInstance(DataTool.FieldName, DataTool.Parent);
        Tool.CopyFrom(DataTool, true);

        // Columns follow SqlMapping order after ID; mapping [Strasse, Ort] gives
        // "ID,[Strasse],[Ort]", read as reader columns 1 and 2.
        var ColumString = string.Join(",", Tool.SqlMapping.Select(m => $"[{m.SqlFieldName}]"));

        if (DataTool.Parent is TableTool parentTable)
        {
            // Sub-table rows live in a table named "<page table>.<sub-table id>" and point to
            // their page row through PrimaryId.
            TableNameParent = PageModel.TableID + "." + parentTable.TableId;

            if (PageModel.DataCategory == DataCategories.Global)
            {
                LoadDataCommand = $"SELECT TOP(1) ID FROM CUSTOM.[{TableName}] WHERE TechDatenGeloescht=0";
            }
            else
            {
                LoadDataCommand = $"SELECT TOP(1) ID FROM CUSTOM.[{TableName}] WHERE [{ForeignKeyName}] = @ForeignValue AND TechDatenGeloescht=0";
            }
            // The first statement becomes a subquery that finds one page row; the outer select
            // then takes a non-deleted sub-table row whose PrimaryId equals it, optionally
            // restricted by the date column.
            LoadDataCommand = $"SELECT TOP(1) ID,{ColumString} FROM CUSTOM.[{TableNameParent}] WHERE {(GetReferenceDateRowFromTable ? $"[{DateFieldName}] <= @Stichtag AND " : "")}[PrimaryId] = ({LoadDataCommand}) AND TechDatenGeloescht=0";
        }
        else
        {
            if (PageModel.DataCategory == DataCategories.Global)
            {
                LoadDataCommand = $"SELECT TOP(1) ID,{ColumString} FROM CUSTOM.[{TableName}] WHERE {(GetReferenceDateRowFromTable ? $"[{DateFieldName}] <= @Stichtag AND " : "")}TechDatenGeloescht=0";
            }
            else
            {
                LoadDataCommand = $"SELECT TOP(1) ID,{ColumString} FROM CUSTOM.[{TableName}] WHERE {(GetReferenceDateRowFromTable ? $"[{DateFieldName}] <= @Stichtag AND " : "")}[{ForeignKeyName}] = @ForeignValue AND TechDatenGeloescht=0";
            }
        }

        // Together with the <= @Stichtag filter this picks the latest row on or before the
        // reference date: rows on days 1, 10 and 20 with reference day 15 yield the day-10 row.
        if (GetReferenceDateRowFromTable)
            LoadDataCommand += $" ORDER BY [{DateFieldName}] DESC";

        data.QlDataContext.ExecuteFunction(db, (data.QlDataContext context) =>
        {
            var rCommand = context.Database.GetDbConnection().CreateCommand();
            rCommand.CommandText = LoadDataCommand;
            // Added for every query, including Global ones that do not use it.
            rCommand.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@ForeignValue", id));
            // Only the date part is bound, so the time of the reference date is dropped.
            if (GetReferenceDateRowFromTable)
                rCommand.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Stichtag", ReferenceDate.Date));

            context.Database.OpenConnection();
            using (var rReader = rCommand.ExecuteReader())
            {
                // Only the first row is read; with no row the tool keeps the values CopyFrom gave
                // it.
                if (rReader.HasRows)
                {
                    rReader.Read();

                    // Starts at 1 because column 0 is ID.
                    int i = 1;
                    foreach (SqlFieldDescription field in Tool.SqlMapping)
                    {
                        object? RowValue = null;

                        if (!rReader.IsDBNull(i))
                        {
                            // Both provider-specific types such as SqlInt32 and plain CLR types
                            // are matched; binary and character-stream columns leave the value
                            // null, and any other type throws.
                            Type dataType = rReader.GetProviderSpecificFieldType(i);
                            if (dataType == typeof(SqlBoolean) || dataType == typeof(bool))
                            {
                                RowValue = rReader.GetBoolean(i);
                            }
                            else if (dataType == typeof(SqlBinary))
                            {
                            }
                            else if (dataType == typeof(SqlByte))
                            {
                                RowValue = rReader.GetByte(i);
                            }
                            else if (dataType == typeof(SqlDateTime) || dataType == typeof(DateTime))
                            {
                                RowValue = rReader.GetDateTime(i);
                            }
                            else if (dataType == typeof(SqlDouble) || dataType == typeof(double))
                            {
                                RowValue = rReader.GetDouble(i);
                            }
                            else if (dataType == typeof(SqlChars))
                            {
                            }
                            else if (dataType == typeof(SqlSingle) || dataType == typeof(float))
                            {
                                RowValue = rReader.GetFloat(i);
                            }
                            else if (dataType == typeof(SqlGuid) || dataType == typeof(Guid))
                            {
                                RowValue = rReader.GetGuid(i);
                            }
                            else if (dataType == typeof(SqlInt32) || dataType == typeof(int))
                            {
                                RowValue = rReader.GetInt32(i);
                            }
                            else if (dataType == typeof(SqlInt64) || dataType == typeof(long))
                            {
                                RowValue = rReader.GetInt64(i);
                            }
                            else if (dataType == typeof(SqlString) || dataType == typeof(string))
                            {
                                RowValue = rReader.GetString(i);
                            }
                            else
                            {
                                throw new NotSupportedException($"Der SQL-Datentyp \"{dataType}\" wird nicht unterstützt. Bitte melden Sie diesen Fehler dem Support damit er in einem kommenden Update berücksichtigt werden kann.");
                            }
                        }
                        // Set mapped control-property.
                        Tool.GetType().GetProperty(field.MappedToolPropertyName)!.SetValue(Tool, RowValue);
                        // i must stay in step with the SqlMapping order used to build ColumString.
                        i += 1;
                    }
                }

                rReader.Close();
            }
            context.Database.CloseConnection();

            return Tool;
        });

        // The cast requires the tool to implement ISupportsTokenTool; the value of the token it
        // creates becomes the placeholder result.
        return ((ISupportsTokenTool)Tool).CreateToken(Tokenizer).GetValue() as TokenBase;
    }

    /// <summary>
    /// Returns the entry stored under CacheKey, or on a miss runs DefaultValue and stores its
    /// result with the shared sliding-expiration policy.
    /// </summary>
    private static TResult FromCache<TResult>(string CacheKey, Func<TResult> DefaultValue)
    {
        if (Cache == null)
            InitializeCache();

        // Get returns null on a miss, which the cast passes through for reference types.
        var Result = (TResult)Cache.Get(CacheKey);

        if (Result == null)
        {   // Cache wasn't filled yet.
            Log.Debug(CacheKey + " not in cache");
            // The factory runs only on a miss, so its database query runs once per key until the
            // entry expires.
            Result = DefaultValue.Invoke();
            var item = new CacheItem(CacheKey, Result);
            // Stored under the plain key in MemoryCache.Default, which the whole process shares.
            Cache.Set(item, CachePolicy);
        }
        else
        {
            Log.Debug(CacheKey + " from cache");
        }

        return Result;
    }

    private static TokenBase GetEingabePlatzhalter(EingabeToken SourceToken, ContextIdDictionary ContextId)
    {
        // SingleOrDefault throws if two entries match the field name and a context id; no match
        // gives null.
        var GetEntry =
            EingabeListe.
            SingleOrDefault(x =>
                            x.FieldName == SourceToken.FeldName
                            &&
                            ContextId.ContainsId(x.InputTokenContextId));

        if (GetEntry == null)
        {
            // A missing input yields a visible text token rather than an exception.
            return new TextToken("- keine Eingabe für \"" + SourceToken.FeldName + "\" erfolgt -");
        }

        // Value must fit the declared type; for TextListe, "a, b ,c" becomes the text tokens a, b
        // and c.
        return SourceToken.DatenTyp switch
        {
            EingabeTokenTyp.Text or EingabeTokenTyp.Zahl or EingabeTokenTyp.Währung => new TextToken(GetEntry.Value?.ToString()),
            EingabeTokenTyp.Datum or EingabeTokenTyp.DatumZeit => new DatumToken((DateTime?)GetEntry.Value, SourceToken.Format),
            EingabeTokenTyp.TextListe => new ListToken<TextToken>(GetEntry.Value.ToString()?.Split(',').Select(x => new TextToken(x.Trim())).ToArray()),
            EingabeTokenTyp.TrueFalse => new BoolToken((bool?)GetEntry.Value, SourceToken.BoolParameters),
            _ => throw new NotImplementedException()
        };
    }

    #endregion

    internal static void ClearInputTokens()
    {
        EingabeListe.Clear();
    }

    private static void InitializeCache()
    {
        Cache = MemoryCache.Default;
        // TimeSpan(0, 0, 0, s) is s seconds; with CommonCacheTime 300 an entry is dropped after
        // five minutes without access.
        CachePolicy = new CacheItemPolicy
        {
            Priority = CacheItemPriority.Default,
            SlidingExpiration = new TimeSpan(0, 0, 0, App.Settings.CommonCacheTime)
        };
    }
}
