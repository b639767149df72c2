using System.Collections;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Versioning;
using Priletra.life.Infrastructure.Logging;
using Priletra.Types.Helper;
using Priletra.Types.Helper.Models;
using Priletra.Tokenizer;
using Raldero.Tokens;
using Raldero.Tokens.Extensions;
using Raldero.Tokens.TokenModel;
using evrilix.Reporting;
using evrilix.Reporting.DataProviders;
using static Raldero.Reporting.Resources.HostStrings;

namespace Raldero.Reporting.DataProviders.TokenDataProvider;

[SupportedOSPlatform("windows")]
internal class TokenTable : BaseTable<TokenRow, TokenColumn>
{
    /// <summary>
    /// Overridden ToString Method.
    /// </summary>
    /// <returns>Returns <see cref="TableName"/> or the default implementation, when <see cref="TableName"/> is null.</returns>
    public override string ToString()
    {
        return TableName ?? base.ToString();
    }

    /// <summary>
    /// Returns the Data Provider.
    /// </summary>
    internal TokenDataProvider Provider => (TokenDataProvider)base.Provider;    
    internal TokenTable Parent;
    internal readonly TokenBase RootTableTokenData;
    internal Guid TokenKey;
    internal Type TokenType;


    /// <inheritdoc />
    public TokenTable(TokenDataProvider provider, string name, string originalName,
        TokenBase token) :
        this(provider, null, name, originalName, token.GetType())
    {
        RootTableTokenData = token;
    }
    internal Dictionary<string, PropertySettings> CachedProperties = new();

    /// <inheritdoc />
    public TokenTable(TokenDataProvider provider, TokenTable parent, string name, string originalName, Type tokenType) : base(provider, name, originalName)
    {
        Parent = parent;
        TokenType = tokenType;
        InitUserIdentifiers();
    }

    /// <inheritdoc />
    public TokenTable(TokenDataProvider provider, string name, string originalName) : base(provider, name, originalName)
    {
        Log?.Debug(evrilix.Reporting.LogCategory.Data, $"Create Table: {name}");
        InitUserIdentifiers();
    }
    

    /// <summary>
    /// Returns the UsedIdentifiers for the <see cref="TokenTable"/>.
    /// </summary>
    internal ReadOnlyCollection<string> UsedIdentifiers { get; private set; }

    /// <summary>
    /// Returns the rows of the <see cref="TokenTable"/>.
    /// </summary>
    public new IEnumerable<TokenRow> Rows => base.Rows; 

    /// <summary>
    /// Returns all the rows.
    /// </summary>
    public IEnumerable<TokenRow> GetRows=> base.GetRows();

    public static TokenTable CreateTable(TokenDataProvider provider, TokenBase token,
        bool createDefaultPrimaryKey = true)
    {
        string tableName = token.PrimaryTokenname;
        string originalName = token.PrimaryTokenname;
        var newTable = new TokenTable(provider, tableName, originalName, token);
        if (createDefaultPrimaryKey) newTable.AddPrimaryKey();
        return newTable;
    }

    /// <summary>
    /// Creations the <see cref="TokenTable"/> for the <see cref="Type"/> specified in the tokenType parameter.
    /// </summary>
    /// <param name="provider">The <see cref="TokenDataProvider"/> to operate with.</param>
    /// <param name="tokenType">Type for which a <see cref="TokenTable"/> should be created.</param>
    /// <param name="tableName">Name of the Table.</param>
    /// <returns>A <see cref="TokenTable"/> for the Type specified by the tokenType parameter.</returns>
    public static TokenTable CreateTable(TokenDataProvider provider, Type tokenType, string tableName)
    {
        TokenTable table = new TokenTable(provider, tableName, tableName);
        table.AddPrimaryKey();
        CreateColumns(table, tokenType);
        return table;
    }

    /// <summary>
    /// Create <see cref="TokenColumn"/>s in the <see cref="TokenTable"/> specified by the current table for each property (<see cref="PropertyInfo"/>) in the <see cref="TokenType"/>  apply the custom criteria for <see cref="PropertySettings"/>.
    /// </summary>
    /// <param name="currentTable">The <see cref="TokenTable"/> to create the <see cref="TokenColumn"/>s for.</param>
    /// <param name="tokenType"><see cref="Type"/> of the <see cref="TokenBase"/> with the properties for which <see cref="TokenColumn"/>s should be created in <see cref="TokenTable"/>.</param>
    /// <remarks>
    /// <list type="bullet"><item>The corresponding <see cref="PropertySettings"/> are cached in the <see cref="TokenTable.CachedProperties"/> by <see cref="PropertyInfo.Name"/></item></list>
    /// </remarks>
    static void CreateColumns(TokenTable currentTable, Type tokenType)
    {
        // Only public instance properties are returned; non-public members never become columns.
        var props = tokenType.GetProperties();
        foreach (var propInfo in props)
        {
            var propSetting = PropertySettings.Get(propInfo);
            var typeSetting = propSetting.TypeSettings;
            if (typeSetting.IsPrimitiveToken)
            {
                // A primitive property becomes a column only when its settings say the owning
                // token type provides it.
                bool shouldProvideProperty = propSetting.GetProvideProperty(tokenType);
                if (shouldProvideProperty)
                {
                    /*
                     * Token   (TP_MANDANT)                             ValueStore Column
                     * DocRootToken
                     * │    ┌───────────────┬─────────────┬────────────┬────────────┬─────────┐
                     * ├────│ ID            │  ...        │  ID        │  Nummer    │ ....    │
                     * │    ├───────────────┼─────────────┼────────────┼────────────┼─────────┤
                     * │    │  81265        │             │  81265     │   10002    │         │
                     * │    └──────▲────────┴─────────────┴────────────┴────────────┴─────────┘
                     * ├─Haushalt │
                     * │    ┌─────┴─────────┬────────────┬─────────────┬────────────┬─────────┐
                     * ├────│ C_ENTITY_ID   │  ...       │  HaushaltId │  HaushaltNr│ ....    │
                     * │    ├───────────────┼────────────┼─────────────┼────────────┼─────────┤
                     * │    │  81265        │            │  81265      │   9878956  │         │
                     * │    └──────▲────────┴────────────┴─────────────┴────────────┴─────────┘
                     * ├─Person   │
                     * │    ┌─────┴─────────┬────────────┬─────────────┬────────────┬─────────┐
                     * ├────│ C_ENTITY_ID   │  ...       │  PersonId   │  PersonNr  │ ....    │
                     * │    ├───────────────┼────────────┼─────────────┼────────────┼─────────┤
                     * │    │  81265        │            │  81265      │   123440A  │         │
                     * │    └───────────────┴────────────┴─────────────┴──────▲─────┴─────────┘
                     * ├─Anlagekonten………│
                     * │    ┌───────────────┬────────────┬─────────────┬──────┼─────┬─────────┐
                     * ├────│ C_ENTITY_ID   │  ...       │  PersonId   │  Nr  │  .. │ ....    │
                     * │    ├───────────────┼────────────┼─────────────┼──────┼─────┼─────────┤
                     * │    │  67147        │            │  81265      │  423 │  ...│         │
                     * │    │  67148        │            │  81265      │ 1234 │
                     * │    └───────────────┴────────────┴─────────────┴──────────┴─────────┘
                     * ├─Person.Bankverbindung
                     * │    ┌───────────────┬────────────┬─────────────┬──────────┬─────────┐
                     * └────│ C_ENTITY_ID   │  ...       │  PersonId   │  IBAN    │ ....    │
                     *      ├───────────────┼────────────┼─────────────┼──────────┼─────────┤
                     *      │  87543        │            │  81265      │  ...     │         │
                     *      └───────────────┴────────────┴─────────────┴──────────┴─────────┘
                     */
                    var propertyName = propInfo.Name;
                    // The cache key is the plain property name, and GetColumnValue looks up
                    // columns by this same key; renaming one side breaks the lookup, and the
                    // column then gets null.
                    currentTable.AddToPropertyCache(propertyName, propSetting);

                    // Always true here, because the outer check already required IsPrimitiveToken,
                    // so the list-token branch below cannot run from this call.
                    if (typeSetting.IsPrimitiveToken)
                    {
                        currentTable.AddColumn(propertyName, typeSetting.PrimitiveType);
                    }
                    else if (typeSetting.IsListToken)
                    {
                        // List properties would get an extra string column named with "_Text", for
                        // example "Tags" becomes "Tags_Text", cached under the same
                        // PropertySettings as the list itself.
                        var newPropertyName = propertyName + "_Text";
                        currentTable.AddColumn(newPropertyName, typeof(string));
                        currentTable.AddToPropertyCache(newPropertyName, propSetting);
                    }
                }
            }
        }
    }
     
    /// <summary>
    /// Creates a <see cref="TokenTable"/> for a sub-table (<see cref="TokenBase" /> / <see cref="IToken" /> property), a <paramref name="parent"/> <see cref="TokenTable"/> and a <paramref name="tableName"/>.
    /// </summary>
    /// <param name="provider">The <see cref="TokenDataProvider"/> to operate with.</param>
    /// <param name="parent">The parent <see cref="TokenTable"/> for the new <see cref="TokenTable"/>.</param>
    /// <param name="tableName">The name of the table.</param>
    /// <param name="TokenType">The Type of the <see cref="IToken"/> property.</param>
    /// <param name="createDefaultPrimaryKey">indicates, whether the default primary key should be created.</param>
    /// <returns>The <see cref="TokenTable"/> with a navigation to its parent.</returns>
    public static TokenTable CreateTable(TokenDataProvider provider, TokenTable parent, string tableName, Type TokenType,
        bool createDefaultPrimaryKey = true)
    {
        string newTableName = tableName;
        string newOriginalName = tableName;
        var newTable = new TokenTable(provider, parent, newTableName, newOriginalName, TokenType);
        if (createDefaultPrimaryKey) newTable.AddPrimaryKey();
        return newTable;
    }
    
    /// <summary>
    /// Initialize the <see cref="UsedIdentifiers" />
    /// </summary>
    void InitUserIdentifiers()
    {
        // A table with no entry in the provider's map keeps UsedIdentifiers null.
        if (Provider.UsedIdentifiersPerTable.TryGetValue(TableName, out ReadOnlyCollection<string> values))
        {
            SetUsedIdentifiers(values);
        }
    }

    /// <inheritdoc />
    public override TokenRow CreateRow() => new TokenRow(this);

    /// <inheritdoc />
    [SupportedOSPlatform("windows")]
    protected override void InitializeRows(bool suppressDataLoading = false)
    {
        // The row list is replaced and the table is marked initialized before any loading, so a
        // call with suppressed loading still leaves an empty, initialized table.
        rows = new List<ITableRow>();
        IsInitialized =  true;
        if (suppressDataLoading) return;
        // Placeholders apply only in the designer when neither data preview nor designer preview
        // is active; GetColumnValue receives this flag as its suppress-loading argument, so
        // lazy-loaded properties are skipped then.
        bool showPlaceholders = Provider.IsInDesignMode && !Provider.IsDataPreviewEnabled && !Provider.DesignerIsInPreview;
        Dictionary<string, object> arguments = new Dictionary<string, object>();
        // Only the constructor that takes a root token sets RootTableTokenData, so a table without
        // it is treated as a sub-table and must have a Parent.
        bool isSubTable = RootTableTokenData == null;

        var newPreFilteredData = new List<(Guid, TokenBase)>();
        if (isSubTable)
        {
            Log?.Debug(LogCategory.Data, $"Processing Subtable {TableName}");
            if (Parent == null) throw new ArgumentException($"{nameof(Parent)} darf in Untertabellen nicht null sein.");

            // This strips the parent's name prefix to get the relative path. For example,
            // "Person.Bankverbindung" under parent "Person" becomes "Bankverbindung", and "A.B.C"
            // under "A" becomes "B.C".
            var currentTableShortPathVariableName = TableName.Replace(Parent.TableName + ".", String.Empty) ?? String.Empty;
            // The parent's rows must exist first, because each child row is derived from a parent
            // row's token data; this can recursively initialize the whole chain up to the root.
            Parent.EnsureInitialization();
            var tokenAttribute = TypeSettings.Get(Parent.TokenType);
            foreach (var parentRows in Parent.Rows.Where(x => x.TokenData != null))// every property that is a IToken inside the TokenEnvironment of TKContext
            {
                var listItems = new List<TokenBase>();
                // We generate a new PrimaryKey for Joining sub tables
                var primaryKey = parentRows.GetPrimaryKey() ?? Guid.NewGuid();

                // This reads the settings of the parent row's token data type.
                var tokenType = TypeSettings.Get(parentRows.TokenData.GetType());
                if (tokenType.IsListToken
                    || tokenType.ImplementsITokenList)
                {
                    foreach (var item in (IEnumerable)parentRows.TokenData)
                    {
                        listItems.Add((TokenBase)item);
                    }
                }
                else
                {
                    listItems.Add(parentRows.TokenData);
                }

                foreach (var item in listItems)
                {
                    // A new queue is built for each item, because GetColumnValue consumes the
                    // queue as it walks the path.
                    var pathQueue = new Queue<string>(currentTableShortPathVariableName.Split('.'));

                    var columnValue = Parent.GetColumnValue(
                        pathQueue.Dequeue(), 
                        pathQueue,
                        null,
                        item,
                        showPlaceholders) as TokenBase;
                    // A value that is not a TokenBase, or is missing, is stored as null and
                    // filtered out later, so it yields no row.
                    newPreFilteredData.Add((primaryKey, columnValue));
                    
                }
                
            }

            // Only a non-list parent gets a fresh TokenKey here. Single-row children read this key
            // as their foreign key, which links them to this table.
            if (!tokenAttribute.IsListToken
                && !tokenAttribute.ImplementsITokenList)
            {
                TokenKey = Guid.NewGuid();
            }

        }
        else
        {
            Log?.Debug(LogCategory.Data, $"Processing RootTable {TableName} with {RootTableTokenData}");
            // The root table's single row uses this new key as its primary key, and it becomes the
            // foreign key of non-list child tables.
            TokenKey = Guid.NewGuid();
            newPreFilteredData.Add((TokenKey, RootTableTokenData));
        }

        foreach (var item in newPreFilteredData.Where(x => x.Item2 != null))
        {
            var tokenAttribute = TypeSettings.Get(item.Item2.GetType());
            if (tokenAttribute.IsListToken
                || tokenAttribute.ImplementsITokenList)
            {
                // A list of primitive tokens has no properties to walk, so each element's own
                // value fills the columns directly.
                var hasListTokensDirectValue = tokenAttribute.IsListToken && TypeSettings.Get(tokenAttribute.ListTokenType).IsPrimitiveToken;
                foreach (TokenBase childRow in (IEnumerable)item.Item2)
                {
                    // The path cache is shared only within one row, so lookups of the same path
                    // prefix across that row's columns are resolved once.
                    var args = new Dictionary<string, object>();

                    // Each list element gets its own primary key, while the foreign key is the key
                    // paired with the list, which joins it to its parent row.
                    var row = NewRow(Guid.NewGuid(), item.Item1);
                    row.TokenData = childRow;
                    var columns = row.Columns
                        .Where(x => !x.IsForeignKey && !x.IsPrimaryKey)
                        .ToArray();
                    // Fill not primary key and not foreign key fields
                    foreach (var column in columns)
                    {
                        #region What is happening in the following code?
                        // 
                        //The TokenBase (TokenEnvironment) contains Navigation Properties.
                        //Like Person => PersonBank => Bankverbindung
                        //If we want to retrieve a data value we parse it using the DPE and need to
                        //iterate the Navigation properties and "resolve" the child objects first (hence recursive call).
                        //The new IToken (child object)  is then always addressed via the DataModel..
                        //until the "final" navigation property that holds the value is reached.
                        /*
                        * Token    
                        * DocRootToken
                        * │    ┌───────────────┬─────────────┬────────────┬────────────┬─────────┐
                        * ├────│ ID            │  ...        │  ID        │  Nummer    │ ....    │
                        * │    ├───────────────┼─────────────┼────────────┼────────────┼─────────┤
                        * │    │  81265        │             │  81265     │   10002    │         │
                        * │    └──────▲────────┴─────────────┴────────────┴────────────┴─────────┘
                        * ├─Haushalt │
                        * │    ┌─────┴─────────┬────────────┬─────────────┬────────────┬─────────┐
                        * ├────│ C_ENTITY_ID   │  ...       │  HaushaltId │  HaushaltNr│ ....    │
                        * │    ├───────────────┼────────────┼─────────────┼────────────┼─────────┤
                        * │    │  81265        │            │ Value  =81265│  9878956  │         │
                        * │    └──────▲────────┴────────────┴───────▲─────┴────────────┴─────────┘
                        * ├─Person   │                             │
                        * │    ┌─────┴─────────┬────────────┬──────┴──────┬────────────┬─────────┐
                        * ├────│ C_ENTITY_ID   │  ...       │  PersonId   │  PersonNr  │ ....    │
                        * │    ├───────────────┼────────────┼─────────────┼────────────┼─────────┤
                        * │    │  81265        │            │ Value  =81265│ Value    =123440A │         │
                        * │    └───────────▲───┴────────────┴───────▲─────┴───────▲────┴─────────┘
                        * ├─Anlagekonten…………│                     │             │
                        * │    ┌───────────┬─┴──────────┬──────┬────┴────────┬────┴─────┬─────────┐
                        * ├────│ C_ENTITY_ID   │  ...   │  PersonId   │  Nr  │  .. │ ....    │
                        * │    ├───────────────┼────────────┼─────────────┼──────┼─────┼─────────┤
                        * │    │  67147        │        │    81265    │  423 │  ...│         │
                        * │    │  67148        │        │    81265    │ 1234 │
                        * │    └───────────────┴────────────┴─────────────┴──────────┴─────────┘ 
                        * ├─Person.Bankverbindung
                        * │    ┌───────────────┬────────────┬─────────────┬──────────┬─────────┐
                        * └────│ C_ENTITY_ID   │  ...       │  PersonId   │  IBAN    │ ....    │
                        *      ├───────────────┼────────────┼─────────────┼──────────┼─────────┤
                        *      │  87543        │            │  81265      │  ...     │         │
                        *      └───────────────┴────────────┴─────────────┴──────────┴─────────┘
                         */

                        #endregion
                        if (!hasListTokensDirectValue)
                        {

                            var pathQueue = column.GetPathQueue();
                            column.Value = GetColumnValue(pathQueue.Dequeue(), 
                                pathQueue,
                                args,
                                childRow, 
                                showPlaceholders);
                        }
                        else
                        {
                            column.Value = ((PrimitiveTokenBase)childRow).GetPropertyValue();
                        }
                    }
                    // Loading is never suppressed at this point; this branch runs only when
                    // loading was already allowed.
                    SetRow(row, SuppressDataLoading: false);  
                }
            }
            else
            {
                var data = item.Item2;
                arguments.Clear();
                // With no Parent, the foreign key stays unset because the Guid is null.
                TokenRow singleRow = NewRow(item.Item1, Parent?.TokenKey);
                // The row's TokenData points at the item's own data, from which the column values
                // also come.
                singleRow.TokenData = data;
                var columns = singleRow.Columns
                    .Where(x => !x.IsForeignKey && !x.IsPrimaryKey)
                    .ToArray();
                // Fill not primary key and not foreign key fields
                foreach (var column in columns)
                {
                    #region What is happening in the following code?
                    // 
                    //The TokenBase (TokenEnvironment) contains Navigation Properties.
                    //Like Person => PersonBank => Bankverbindung
                    //If we want to retrieve a data value we parse it using the DPE and need to
                    //iterate the Navigation properties and "resolve" the child objects first (hence recursive call).
                    //The new IToken (child object) is then always addressed via the DataModel..
                    //until the "final" navigation property that holds the value is reached.
                    /*
                     * Token     
                     * DocRootToken
                     * │    ┌───────────────┬─────────────┬────────────┬────────────┬─────────┐
                     * ├────│ ID            │  ...        │  ID        │  Nummer    │ ....    │
                     * │    ├───────────────┼─────────────┼────────────┼────────────┼─────────┤
                     * │    │  81265        │             │  81265     │   10002    │         │
                     * │    └──────▲────────┴─────────────┴────────────┴────────────┴─────────┘
                     * ├─Haushalt │
                     * │    ┌─────┴─────────┬────────────┬─────────────┬────────────┬─────────┐
                     * ├────│ C_ENTITY_ID   │  ...       │  HaushaltId │  HaushaltNr│ ....    │
                     * │    ├───────────────┼────────────┼─────────────┼────────────┼─────────┤
                     * │    │  81265        │            │ Value  =81265│  9878956  │         │
                     * │    └──────▲────────┴────────────┴───────▲─────┴────────────┴─────────┘
                     * ├─Person   │                             │
                     * │    ┌─────┴─────────┬────────────┬──────┴──────┬────────────┬─────────┐
                     * ├────│ C_ENTITY_ID   │  ...       │  PersonId   │  PersonNr  │ ....    │
                     * │    ├───────────────┼────────────┼─────────────┼────────────┼─────────┤
                     * │    │  81265        │            │ Value  =81265│ Value    =123440A │         │
                     * │    └───────────▲───┴────────────┴───────▲─────┴───────▲────┴─────────┘
                     * ├─Anlagekonten…………│                     │             │
                     * │    ┌───────────┬─┴──────────┬──────┬────┴────────┬────┴─────┬─────────┐
                     * ├────│ C_ENTITY_ID   │  ...   │  PersonId   │  Nr  │  .. │ ....    │
                     * │    ├───────────────┼────────────┼─────────────┼──────┼─────┼─────────┤
                     * │    │  67147        │        │    81265    │  423 │  ...│         │
                     * │    │  67148        │        │    81265    │ 1234 │
                     * │    └───────────────┴────────────┴─────────────┴──────────┴─────────┘ 
                     * ├─Person.Bankverbindung
                     * │    ┌───────────────┬────────────┬─────────────┬──────────┬─────────┐
                     * └────│ C_ENTITY_ID   │  ...       │  PersonId   │  IBAN    │ ....    │
                     *      ├───────────────┼────────────┼─────────────┼──────────┼─────────┤
                     *      │  87543        │            │  81265      │  ...     │         │
                     *      └───────────────┴────────────┴─────────────┴──────────┴─────────┘
                     * 
                     * 
                     */
                    #endregion

                    var pathQueue = column.GetPathQueue();
                    column.Value = GetColumnValue(pathQueue.Dequeue(), 
                        pathQueue,
                        arguments, 
                        data,
                        showPlaceholders);
                }
                SetRow(singleRow, SuppressDataLoading: false);  
            }
        }
        
    }


    /// <summary>
    /// Method for retrieving the value of a <see cref="Provider"/> .
    /// </summary>
    /// <param name="currentPath">Current Path</param>
    /// <param name="pathQueue">Queue of paths navigation in property chain.</param>
    /// <param name="cachedData">Cache for data.</param>
    /// <param name="data">The <see cref="TokenBase"/> with data.</param>
    /// <param name="SuppressDataLoading">Indicates if the Database should be accessed.</param>
    /// <returns>An <see cref="object"/> with the value for the <paramref name="currentPath"/> in the <paramref name="data"/></returns>
    /// <remarks>
    /// <para>
    /// This method recursively calls itself to access nested objects in <see cref="TokenBase"/> objects following the <paramref name="pathQueue"/> and retrieving their data.<br/>
    /// Besides retrieving the asked array of values this method takes care of the <see cref="Priletra.Types.Helper.LazyLoadingAttribute"/> functionality.
    /// </para>
    /// <para>
    /// Step by Step the <paramref name="pathQueue"/> holds the corresponding path for one level in the hierarchy after the other, where the last entry holds the value. For example:<br/>
    /// Given a <paramref name="pathQueue"/> with the Count 1 the next/last item in the <see paramref="pathQueue"/> will be the name of the property holding the value to be retrieved.<br/>
    /// If the Count is higher than 1, the value will be found using the child objects first. The name of the next property to be retrieved inside the child object is the second element/item of the <paramref name="pathQueue"/>.
    /// This mechanism allows to have complex navigation paths in a tree structure in the format a.b.c.d.ThePropertyHoldingTheValue which can be handled by a single Queue of names/paths.
    /// </para>
    /// <para>
    ///  The name of a specific property should be found by ther corresponding <paramref name="currentPath"/>; a path ending in <c>_Anzahl</c> returns the number of items of a list instead of the list itself.<br/>
    ///  Calling objects nested multiple levels deep are accomplished by generic methods and <see cref="PropertySettings"/> (designed for <c>T/+<see cref="TokenBase"/></c>).
    /// </para>
    /// <example>The Value in the Column <c>Person_Bankverbindung_IBAN</c> generated by <see cref="CreateColumns"/> in table <c>Person_Bankverbindung</c>.
    /// <para>The table <c>Person_Bankverbindung</c> has a <see cref="TokenTable.Parent"/> in <see cref="TokenTable.TokenType"/> <c>TP_PERSON</c> with <see cref="TokenTable.TableName"/> <c>Person</c> and <see cref="CachedProperties"/> <c>@{Person.Bankverbindung
    /// = ValueStoreProperty;}</c>.</para>
    /// <para>
    /// <code language="C#">
    /// internal object GetColumnValue(currentPath: "IBAN", pathQueue: Queue["IBAN"], cachedData, data: Person.Bankverbindung, SuppressDataLoading)
    /// {
    ///     var value = GetValue(CachedProperties.TryGetValue("IBAN"), data, SuppressDataLoading);
    ///     cachedData.Add("IBAN", value);
    ///     return value;
    /// }
    /// </code>
    /// Note that the generated columns hold their values in the <c>TokenRow</c>.
    /// </para>
    /// </example>
    /// <example>
    /// The Value in the Column <c>Bankverbindung_Anzahl</c> in table <c>Person</c>.
    /// <para>The table <c>Person</c> has <see cref="CachedProperties"/> <c>@{Bankverbindung_Anzahl
    /// = ValueStoreProperty;}</c>.</para>
    /// <para>
    /// <code language="C#">
    /// internal object GetColumnValue(currentPath: "Bankverbindung_Anzahl", pathQueue: Queue[], cachedData, data: Person, SuppressDataLoading)
    /// {
    ///     var listItem = CachedProperties.TryGetValue("Bankverbindung_Anzahl");
    ///     if ((listItem.TypeSettings.ImplementsITokenList || listItem.TypeSettings.IsListToken)) //is a list and supports count
    /// {
    ///     value = GetCount(listItem,data, SuppressDataLoading);
    /// }
    /// else
    /// {
    ///     value = this.GetValue(listItem, data, SuppressDataLoading);
    /// }
    ///    cachedData.Add("Bankverbindung_Anzahl", value);
    ///    return value;
    /// }
    /// </code>
    /// Note that the generated columns hold their values in the <c>TokenRow</c>.
    /// </para>
    /// </example>
    /// </remarks>
    internal object GetColumnValue(string currentPath, Queue<string> pathQueue, Dictionary<string, object>? cachedData,  TokenBase data, bool SuppressDataLoading)
    {
        // This continues the walk down the property chain. The dequeued segment is appended to
        // currentPath, so cache and property keys are full dotted paths such as
        // "Person.Bankverbindung". A non-token value ends the walk early.
        object ReturnFunction(object value2)
        {
            if (pathQueue.Any() && value2 is TokenBase t)
            {
                return GetColumnValue(currentPath +"."+ pathQueue.Dequeue(),
                    pathQueue,
                    cachedData,
                    t,
                    SuppressDataLoading);
            }
            return value2;
        }

        object prop;
        // A cached entry, including a cached null, skips the property read, but the remaining path
        // is still walked from it.
        if (cachedData != null
            && cachedData.TryGetValue(currentPath, out prop))
        {
            return ReturnFunction(prop);
        }
        // Paths that were never registered in the property cache resolve to null instead of
        // throwing.
        if (!CachedProperties.TryGetValue(currentPath, out PropertySettings propSettings))
        {
            return null;
        }
        // The suffix selects counting only when the property is a list. Otherwise the plain value
        // is returned under that key.
        if (currentPath.EndsWith("_Anzahl"))
        {
            if (propSettings.TypeSettings.ImplementsITokenList || propSettings.TypeSettings.IsListToken)
            {
                prop = GetCount(propSettings, data, SuppressDataLoading);
            }
            else
            {
                prop = GetValue(propSettings, data, SuppressDataLoading, !pathQueue.Any());
            }
        }
        else
        {
            prop = GetValue(propSettings, data, SuppressDataLoading, !pathQueue.Any());
        }

        // A null that comes only from skipping lazy loading is not cached, so a later load can
        // still fill it.
        if (prop != null || !SuppressDataLoading)
        {
            // Add throws on a duplicate key, but the TryGetValue check above prevents that while
            // the dictionary is used by one caller at a time.
            cachedData?.Add(currentPath, prop);    
        }
        
        return ReturnFunction(prop);
    }
    
    private object GetValue(PropertySettings propSettings, TokenBase data, bool SuppressDataLoading, bool EndsPath)
    {
        // Lazy-loading properties are skipped only when loading is suppressed; in that case null
        // is returned and the property getter is never invoked.
        if (!(SuppressDataLoading && propSettings.IsLazyLoading))
        {
            var dataProp = propSettings.PropertyInfo.GetValue(data);
            if (dataProp == null)
            {
                return null;
            }

            var typeProps = propSettings.TypeSettings;
            // Reference-date tokens are unwrapped first, and the rest of the checks then use the
            // wrapped value's type settings.
            if (typeProps.IsReferenceDateToken)
            {
                dataProp= ((IReferenceDateToken)dataProp).GetValue();
                if (dataProp == null)
                {
                    return null;
                }

                typeProps = typeProps.ReferenceDateTokenSettings;
            }

            if (typeProps.IsPrimitiveToken)
            {
                return ((PrimitiveTokenBase)dataProp).GetPropertyValue();
            }

            // A parameterized token is read through its default value only where the path ends;
            // otherwise the walk goes on into its own properties.
            if (typeProps.ImplementsIParameterized && EndsPath)
            {
                return ((IStringParameter0)dataProp).GetValue();
            }

            return dataProp;
        }

        return null;
        
    }
    /// <summary>
    /// Returns 0 for a null list and for a skipped lazy property, so the count cannot tell "empty"
    /// from "not loaded".
    /// </summary>
    private int GetCount(PropertySettings propSettings, TokenBase data, bool SuppressDataLoading)
    {
        if (!(SuppressDataLoading && propSettings.IsLazyLoading))
        {
            var dataProp = propSettings.PropertyInfo.GetValue(data);
            if (dataProp == null)
            {
                return 0;
            }
            // The count comes from walking a non-generic enumerator from start to end, which costs
            // O(n) and runs the list's enumeration.
            var iEnumerator = (IEnumerator)
                typeof(IEnumerable).GetMethod("GetEnumerator").Invoke(dataProp, null);
            return GetCount(iEnumerator);
        }
        return 0;
    }

    /// <summary>
    /// Count the items in a <see cref="IEnumerator"/>.
    /// </summary>
    /// <param name="enumerator"><see cref="IEnumerator"/> in the data to be counted.</param>
    /// <returns><see cref="int"/> representing the items in the <paramref name="enumerator"/>.</returns>
    /// <remarks>
    /// An item is counted each time a <see cref="IEnumerator.MoveNext"/>  returns true. This is done until the enumerator is empty/<see cref="IEnumerator.MoveNext"/> retruns false.
    /// </remarks>
    private int GetCount(IEnumerator enumerator)
    {
        int counter = 0;
        while (enumerator.MoveNext())
        {
            counter++;
        }
        return counter;
    }

    /// <summary>
    /// Adds the <paramref name="tokenProp"/> to the internal contained <see cref="CachedProperties"/>.
    /// </summary>
    /// <param name="navPath">The Key for the value in the cache.</param>
    /// <param name="tokenProp">The <see cref="PropertySettings"/> for the cache.</param>
    public void AddToPropertyCache(string navPath, PropertySettings tokenProp)
    {
        // The first registration wins, and later settings for the same path are ignored silently.
        if (!CachedProperties.ContainsKey(navPath))
        {
            CachedProperties.Add(navPath, tokenProp);
        }
    }

    /// <summary>
    /// Sets the <see cref="UsedIdentifiers"/> and resets the <see cref="TokenTable.IsInitialized"/>.
    /// </summary>
    /// <param name="identifiers">The new <see cref="UsedIdentifiers"/>.</param>
    internal void SetUsedIdentifiers(ReadOnlyCollection<string> identifiers)
    {
        UsedIdentifiers = identifiers;
        // Changing the identifiers forces the next data access to rebuild the rows.
        IsInitialized = false;
    }

    /// <summary>
    /// Resets the <see cref="TokenTable.IsInitialized"/> so the next time the data is requested the <see cref="TokenTable"/> refreshes its data.
    /// </summary>
    public void NotifyDesignerPreview()
    {
        // Force reload of data in the next time ...
        IsInitialized = false;
    }
    
    /// <inheritdoc />
    public override TokenRow NewRow(Guid? PrimaryKey = null, Guid? ForeignKeyValue = null)
    {
        var newRow = CreateRow();
        // Columns are copied from the schema row in schema order. A key flag applies its value
        // only when that key value is given, otherwise the column keeps its default.
        foreach (var column in SchemaRow.AvailableColumns)
        {
            var newColumn = newRow.AddTokenColumn(column.ColumnName, column.DataType, column.OriginalName);
            if (column.IsForeignKey && ForeignKeyValue.HasValue)
            {
                newColumn.Value = ForeignKeyValue;
            }
            if (column.IsPrimaryKey && PrimaryKey.HasValue)
            {
                newColumn.Value = PrimaryKey;
            }
            newColumn.IsForeignKey = column.IsForeignKey;
            newColumn.IsPrimaryKey = column.IsPrimaryKey;
        }
        return newRow;
    }
    
    /// <summary>
    /// Creates a clone of the <see cref="TokenTable"/> to be able to contain additional data.
    /// </summary>
    /// <param name="newTableName">The name of the cloned table.</param>
    /// <param name="ParentTable">The parent <see cref="TokenTable"/> of the cloned table.</param>
    /// <returns>The cloned <see cref="TokenTable"/> with a copy of the schema.</returns>
    public TokenTable Clone(string newTableName, TokenTable ParentTable)
    {
        // The clone shares the provider and token type but gets a copied schema; it has no root
        // token, so it always loads as a sub-table of ParentTable.
        var newTable = new TokenTable(Provider, ParentTable, newTableName, newTableName, TokenType);
        newTable.SetSchemaRow(SchemaRow.Clone(newTable));
        return newTable;
    }

    void SetSchemaRow(TokenRow newSchemaRow)
    {
        schemaRow = newSchemaRow;
    }
}
