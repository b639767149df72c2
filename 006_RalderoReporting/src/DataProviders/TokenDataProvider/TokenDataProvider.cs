/*
 * Turns one token object into report tables and relations by reflecting over its runtime type. The
 * structure is built lazily: the first read of Tables or GetTable calls Initialize, which creates
 * the root table and lets CreateDataStructure walk the type tree. That walk adds a subtable for
 * every list-like type, linked to its parent through CreateRelation by a Guid foreign key. Reset
 * drops tables and relations so the next read rebuilds them. SetUsedIdentifiers later narrows each
 * table to what a template uses, and help texts are only collected if SetVariableDictionary was
 * called before the build.
 */
using evrilix.Reporting;
using evrilix.Reporting.DataProviders;
using Raldero.Tokens;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using Raldero.Tokens.TokenModel;
using Raldero.Infrastructure.Extensions;
using System;

// Do not change the namespace name because the name is used in the report definition.
namespace Raldero.Reporting.DataProviders.TokenDataProvider
{
    /// <summary>
    /// Provides Tokens for a report template
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class TokenDataProvider : IDataProvider, ICanHandleUsedIdentifiers, ISupportsLogger
    {
        /// <summary>
        /// Provides help for all tokens in a template in their raw syntax form
        /// </summary>
        public  Dictionary<string, string> VariableHelpDictionary { get; private set; }

        /// <summary>
        /// List of all identifiers per table which are used by the current template
        /// </summary>
        internal Dictionary<string, System.Collections.ObjectModel.ReadOnlyCollection<string>> UsedIdentifiersPerTable = new Dictionary<string, System.Collections.ObjectModel.ReadOnlyCollection<string>>();
        /// <summary>
        /// Support Parameters like (using i) or (flat 1) via Dot-Notation
        /// </summary>
        internal const string CountPostfix = "_Anzahl";
        /// <summary>
        /// Support Parameters like (join Å) or (join "") via Dot-Notation
        /// </summary>
        internal const string TextPostfix = "_Text";

        /// <summary>
        /// The token being mapped; its runtime type, not a declared type, drives the whole table
        /// structure.
        /// </summary>
        private readonly TokenBase Data;
        private bool designerIsInPreview = false;
        /// <summary>
        /// Set if Preview mode inside ListLabel Designer should be activated
        /// </summary>
        public bool IsInDesignMode;
        /// <summary>
        /// Flag to indicate if it is active
        /// </summary>
        public bool IsDataPreviewEnabled;

        /// <summary>
        /// Null until Initialize runs and again after Reset; this null state is what makes Tables
        /// and GetTable rebuild.
        /// </summary>
        private List<ITable> tables;
        /// <summary>
        /// Filled only by CreateRelation during Initialize; GetRelation and Relations replace null
        /// with an empty list but never start a build.
        /// </summary>
        private List<ITableRelation> relations;

        /// <summary>
        /// Constructor for mapping a token
        /// </summary>
        /// <param name="data">Token to be mapped</param>
        public TokenDataProvider(TokenBase data)
        {
            this.Data = data;
        }

        /// <summary>
        /// Resets the Data Provider
        /// </summary>
        public void Reset()
        {
            this.tables = null;
            this.relations = null;
            // The per-table identifiers belong to the tables being dropped, so they are cleared
            // too; VariableHelpDictionary keeps its entries.
            this.UsedIdentifiersPerTable.Clear();

            this.Log?.Debug(LogCategory.DataProvider, $"TokenProvider::Reset()");
        }
        /// <summary>
        /// Flag to indicate if all table data should be shown in the evrilix report designer
        /// so that all properties are available in the designer
        /// </summary>
        /// <remarks>
        /// This is not active by default
        /// </remarks>
        public bool DesignerIsInPreview
        {
            get => this.designerIsInPreview;
            set
            {
                // Only a real change notifies the tables, so assigning the current value again
                // does nothing.
                if (designerIsInPreview != value)
                {
                    designerIsInPreview = value;

                    // Reading Tables here builds the structure if it was not built yet, so setting
                    // this flag can trigger Initialize.
                    if (Tables != null)
                    {
                        foreach (TokenTable Table in Tables.OfType<TokenTable>())
                        {
                            Table.NotifyDesignerPreview();
                        }
                    }
                    Log?.Debug(LogCategory.DataProvider, "LL DESIGNER PREVIEW " + (value ? "START" : "END"));
                }
            }
        }

        /// <summary>
        /// Maps the data of the token into tables using introspection
        /// </summary>
        private void Initialize()
        {
            // The list must exist before CreateDataStructure runs, because every subtable is
            // appended to it; the root table is added first.
            this.tables = new List<ITable>();
            TableDictionary = new Dictionary<string, string>();
            RelationDictionary = new Dictionary<string, string>();
            var table = TokenTable.CreateTable(this, Data, true);
            this.tables.Add(table);

            // create structure
            CreateDataStructure(this.Data.GetType(), table, 0, null, table.TableName);
            TypeSettings typeSettings = TypeSettings.Get(this.Data.GetType());
            // Help for the root itself is keyed by the bare table name, without a path.
            this.VariableHelpDictionary?.AddIfNotExist(table.TableName, typeSettings.Description);

            ConfigureLlDictionaries();
        }

        /// <summary>
        /// Copies the name pairs in TableDictionary and RelationDictionary into LL's Tables and
        /// Relations; both were recreated empty at the start of Initialize.
        /// </summary>
        private void ConfigureLlDictionaries()
        {
            foreach (KeyValuePair<string, string> entry in TableDictionary)
            {
                LL.Dictionary.Tables.Add(entry.Key, entry.Value);
            }

            foreach (KeyValuePair<string, string> entry in RelationDictionary)
            {
                LL.Dictionary.Relations.Add(entry.Key, entry.Value);
            }
        }

        /// <summary>
        /// Maps a data type and all of its Properties recursively
        /// </summary>
        /// <remarks>
        /// For each ListToken, a separate sub table is created. 
        /// </remarks>
        /// <param name="dataType">Type of Token on current recursion level</param>
        /// <param name="currentTable">Current table on current recursion level</param>
        /// <param name="Level">Level of recursion</param>
        [SupportedOSPlatform("windows")]
        private void CreateDataStructure(Type dataType, TokenTable currentTable, int Level, string propName = null, string tablePath = null)
        {
            // Level is incremented on entry and passed on unchanged, so it only counts recursion
            // depth for the debug log.
            Level++;
            this.Log?.Debug(LogCategory.DataProvider, $"{Level}. Create Structure for {currentTable.OriginalName} -> {(propName ?? "[root]")} (Path: {(tablePath ?? "[root]")})");
            
            TypeSettings typeSettings = TypeSettings.Get(dataType) ;

            // A ListToken or ITokenList type opens a new table: the path grows by the property
            // name, the table is linked to the current one by a foreign key, and propName is reset
            // so columns inside it are named from its own root.
            bool createTable = typeSettings.IsListToken || typeSettings.ImplementsITokenList;
            if (createTable)
            {
                TokenTable ParentTable = currentTable;
                tablePath += "." + propName;
                currentTable = TokenTable.CreateTable(this, ParentTable, tablePath, dataType);
                Log?.Debug(LogCategory.DataProvider, "Create subtable " + currentTable.OriginalName);
                this.tables.Add(currentTable);
                CreateRelation(ParentTable, currentTable, propName);
                this.VariableHelpDictionary?.AddIfNotExist(tablePath, typeSettings.Description);
                propName = null;
            }
            // List types then recurse into their element type within the new table; ITokenList is
            // checked first, so a type that is both uses the first ITokenList argument, falling
            // back to the type itself if there is none.
            if (typeSettings.ImplementsITokenList)
            {
                Type iTokenListType = typeSettings.ITokenListArguments.Any() ? typeSettings.ITokenListArguments[0] : dataType;
                Log?.Debug(LogCategory.DataProvider, "Start handle ITokenList");
                CreateDataStructure(iTokenListType, currentTable, Level, propName: propName, tablePath: tablePath);
                return;
            }
            else if (typeSettings.IsListToken)
            {
                Log?.Debug(LogCategory.DataProvider, "Start handle ListToken");
                CreateDataStructure(typeSettings.ListTokenType, currentTable, Level, propName: propName, tablePath: tablePath);
                return;
            }
            else if (typeSettings.IsPrimitiveToken)
            {
                Log?.Debug(LogCategory.DataProvider, "Start handle PrimitiveToken");
                // A primitive reached directly, such as the element of a list of primitives,
                // becomes a single column named Wert.
                currentTable.AddColumn("Wert", typeSettings.PrimitiveType);
                return; 
            }
            else if (typeSettings.IsReferenceDateToken)
            {
                // Only a generic ReferenceDateToken around a primitive becomes one column, named
                // after the property; otherwise the code falls through and maps the properties of
                // the wrapped type.
                if (typeSettings.ReferenceDateTokenSettings.IsPrimitiveToken)
                {
                    Log?.Debug(LogCategory.DataProvider, "Start handle ReferenceDateToken");
                    currentTable.AddColumn(propName, typeSettings.ReferenceDateTokenSettings.PrimitiveType);

                    return;
                }
            }

            Log?.Debug(LogCategory.DataProvider, "Start handle Token");
            var references = typeSettings.IsReferenceDateToken ? typeSettings.ReferenceDateTokenSettings.Type.GetProperties() : dataType.GetProperties();
            foreach (PropertyInfo Prop in references)
            {
                PropertySettings propSettings = PropertySettings.Get(Prop);
                var propTypeSettings = propSettings.TypeSettings;
                // Visibility is decided per containing type; a property for which
                // GetProvideProperty returns false gets no column, cache entry or help text.
                var showOrHide = propSettings.GetProvideProperty(dataType);
                if (!showOrHide)
                {
                    continue;
                }
                // Nested token properties flatten into the current table with dotted names, e.g.
                // Address then Street gives Address.Street, until a list opens a new table.
                var localPropName = (propName == null ? "" : propName + ".") + Prop.Name;

                // The cache entry is added before the type check, so token and list properties are
                // cached too, not just those that become columns.
                currentTable.AddToPropertyCache(localPropName, propSettings);
                if (propTypeSettings.IsPrimitiveToken)
                {
                    
                    currentTable.AddColumn(localPropName, propTypeSettings.PrimitiveType);
                    VariableHelpDictionary?.AddIfNotExist(tablePath + "." + localPropName, propSettings.Description);
                }
                else
                {
                    // List properties also get derived columns in the current table: a ListToken
                    // gets a string column ending in _Text, and both ListToken and ITokenList get
                    // an int count column ending in _Anzahl, each cached with the list property's
                    // settings.
                    if (propTypeSettings.IsListToken)
                    {
                        var localPropNameText = localPropName + TextPostfix;
                        currentTable.AddColumn(localPropNameText, typeof(string));
                        currentTable.AddToPropertyCache(localPropNameText, propSettings);
                        VariableHelpDictionary?.AddIfNotExist(
                            tablePath + "." + localPropNameText,
                            propSettings.Description + "\nDas _Text-Feld beinhaltet eine Komma-separierte Auflistung der enthaltenen Werte aus der entsprechenden Auflistung.");
                    }
                    if (propTypeSettings.IsListToken || propTypeSettings.ImplementsITokenList)
                    {
                        var localPropNameCount = localPropName + CountPostfix;
                        currentTable.AddColumn(localPropNameCount, typeof(int));
                        currentTable.AddToPropertyCache(localPropNameCount, propSettings);
                        VariableHelpDictionary?.AddIfNotExist(
                            tablePath + "." + localPropNameCount,
                            propSettings.Description + "\nDas _Anzahl-Feld gibt an, wie viele Einträge in der entsprechenden Auflistung enthalten sind.");
                    }

                    // Recursing with the declared property type: a list type opens a subtable
                    // there, while a plain token type adds its own properties to this table under
                    // the dotted prefix.
                    CreateDataStructure(Prop.PropertyType, currentTable, Level, localPropName, tablePath);
                }
            }
        }

        /// <summary>
        /// Links a child table to its parent by adding a Guid foreign-key column to the child and
        /// pairing it with the parent's primary key. childColumnName must not be null, since its
        /// dots are replaced; e.g. parent Root and property path Address.Phones give column
        /// __Fk_Root_Address_Phones, and the relation is named Root, a hyphen, then the child table
        /// name.
        /// </summary>
        private void CreateRelation(TokenTable parentTable, TokenTable childTable, string childColumnName)
        {
            if (parentTable == null)
            {
                throw new ArgumentNullException(nameof(parentTable));
            }

            if (childTable == null)
            {
                throw new ArgumentNullException(nameof(childTable));
            }

            if (this.relations == null)
            {
                // Created here because Initialize does not create the relation list before the
                // first relation is added.
                this.relations = new List<ITableRelation>();
            }

            TokenColumn parentColumn = parentTable.PrimaryKey;
            string parentTableName = parentTable.TableName;
            string childTableName = childTable.TableName;

            TokenColumn childColumn = childTable.AddColumn($"__Fk_{parentTableName}_{childColumnName.Replace(".", "_")}", typeof(Guid));
            childColumn.IsForeignKey = true;

            TokenColumnRelation relation = new TokenColumnRelation(parentTableName + "-" + childTableName, parentColumn, childColumn);
            this.relations.Add(relation);

            Log?.Debug(LogCategory.DataProvider, $"Create relation {parentTableName}->{childTableName}_{childColumnName}");
        }

        /// <summary>
        /// Builds the structure on first use; names are compared ordinally, so case matters, the
        /// first match wins and null means no table has that name.
        /// </summary>
        ITable IDataProvider.GetTable(string tableName)
        {
            if (this.tables == null)
            {
                this.Initialize();
            }

            return this.tables.FirstOrDefault(x => string.CompareOrdinal(x.TableName, tableName) == 0);
        }

        /// <summary>
        /// This does not trigger Initialize, so relations exist only after Tables or GetTable has
        /// been read; before that every lookup returns null.
        /// </summary>
        ITableRelation IDataProvider.GetRelation(string relationName)
        {
            if (this.relations == null)
            {
                this.relations = new List<ITableRelation>();
            }

            return this.relations.FirstOrDefault(x => string.CompareOrdinal(x.RelationName, relationName) == 0);
        }

        bool IDataProvider.SupportsAnyBaseTable => false;

        /// <summary>
        /// Compiled list of currently available tables
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ITable> Tables
        {
            get
            {
                if (this.tables == null)
                {
                    this.Initialize();
                }

                return this.tables?.AsReadOnly();
            }
        }

        /// <summary>
        /// Compiled list of currently available relations
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ITableRelation> Relations
        {
            get
            {
                if (this.relations == null)
                {
                    this.relations = new List<ITableRelation>();
                }

                return this.relations.AsReadOnly();
            }
        }
        private Dictionary<string, string> TableDictionary;
        private Dictionary<string, string> RelationDictionary;

        [SupportedOSPlatform("windows")]
        void ICanHandleUsedIdentifiers.SetUsedIdentifiers(System.Collections.ObjectModel.ReadOnlyCollection<string> identifiers)
        {

            Log?.Debug(LogCategory.DataProvider, $"TokenProvider::SetUsedIdentifiers() - IsInDesignMode: {this.IsInDesignMode} DesignerIsInPreview: {this.DesignerIsInPreview}");

            // Always return all fields from all tables when in the LL designer and not in Designer Preview mode (Performance)
            // so that the designer environment has all fields available to implement snippets and other AUX code.
            // We return the UserIdentifiers only when Data Preview and when running in a report run.
            if (IsInDesignMode && !DesignerIsInPreview)
                return;

            // Identifiers are resolved per table through
            // UsedIdentifierHelper.GetIdentifiersForTable; reading Tables below may build the
            // structure first.
            UsedIdentifierHelper Helper = new UsedIdentifierHelper(identifiers);
            this.UsedIdentifiersPerTable.Clear();

            foreach (TokenTable Table in this.Tables.OfType<TokenTable>())
            {
                System.Collections.ObjectModel.ReadOnlyCollection<string> TableIdentifiers = Helper.GetIdentifiersForTable(this, Table.TableName);

                // Store present identifiers in Table
                if (TableIdentifiers.Any())
                {
                    Table.SetUsedIdentifiers(TableIdentifiers);
                    UsedIdentifiersPerTable.Add(Table.TableName, TableIdentifiers);
                }
            }
        }

        /// <summary>
        /// A null logger turns all debug output off, since every log call goes through Log?.
        /// </summary>
        public void SetLogger(ILlLogger logger, bool overrideExisting)
        {
            this.Log = logger;
        }

        internal ILlLogger Log;

        /// <summary>
        /// Swaps a table for another of the same name, moving it to the end of the list. The
        /// structure must already be built, and Single throws unless exactly one table has that
        /// name.
        /// </summary>
        internal void ReplaceTable(ITable newTable)
        {
            this.tables.Remove(tables.Single(x => x.TableName == newTable.TableName));
            this.tables.Add(newTable);
        }

        private ListLabel LL;

        public void SetLlObject(ListLabel ll)
        {
            this.LL = ll;
        }

        /// <summary>
        /// Only Initialize writes help entries, so this must be set before the first read of
        /// Tables; a dictionary set later is not filled until after a Reset.
        /// </summary>
        public void SetVariableDictionary(Dictionary<string, string> dictionary)
        {
            VariableHelpDictionary = dictionary;
        }
    }
}
