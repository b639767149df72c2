/*
 * Turns a graph of entity objects into report tables and relations. The constructor finds the
 * element type of the data source. CreateMeta then walks that type's properties to build the table
 * schema, and ProvideData walks the actual objects to fill rows, so both must build table and
 * column names the same way. A NavigationProperties tree decides which navigation properties
 * become child tables, linked by generated PK and FK columns, and which are flattened into their
 * parent table under a prefix. The built tables and relations are kept in two lists and exposed
 * through the IDataProvider members.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Versioning;

using evrilix.Reporting;
using evrilix.Reporting.DataProviders;

using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Reporting.Attributes;
using Raldero.Reporting.Dynamic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Attributes;


namespace Raldero.Reporting.DataProviders.EntityDataProvider;

[SupportedOSPlatform("windows")]
public class EntityDataProvider : IDataProvider
{
    /// <summary>
    /// Rows to report; a single object that is not enumerable is wrapped in a one-element array by
    /// the constructor.
    /// </summary>
    public IEnumerable DataSource;
    /// <summary>
    /// Element type of DataSource; it is the type whose properties CreateMeta turns into the root
    /// schema.
    /// </summary>
    public Type DataSourceType;

    private string GetDataSourceTypeName()
    {
        // Falls back to the plain type name when the type carries no report definition attribute.
        var definition = DataSourceType.GetCustomAttribute<ReportDefinitionAttribute>(); 
        if(definition == null) return DataSourceType.Name;
        return definition.DisplayName;
    }

    /// <summary>
    /// Every root and child table. ProvideData finds tables here by OriginalName, so the names
    /// built in CreateMeta must match the ones ProvideData rebuilds.
    /// </summary>
    private readonly List<EntityTable> TableCollection = new List<EntityTable>();

    /// <summary>
    /// Parent-PK to child-FK links, one added by CreateMeta for each child table it creates.
    /// </summary>
    private readonly List<ITableRelation> RelationCollection = new List<ITableRelation>();

    /// <summary>
    /// With a null NavigationList only the root type's own scalar and value-type columns are built,
    /// because every navigation branch in CreateMeta needs a non-null list.
    /// </summary>
    public EntityDataProvider(object DataSource, NavigationProperties NavigationList)
    {
        if (DataSource is IEnumerable x)
        {
            // Type detection order: runtime type of the first element, else the first generic
            // argument, else the array element type, so an empty List<T> still yields T.
            var e = x.GetEnumerator();
            if (e.MoveNext())
            {
                DataSourceType = e.Current?.GetType();
            }
            else if (x.GetType().IsGenericType)
            {
                DataSourceType = x.GetType().GetGenericArguments()[0];
            }
            else
            {
                DataSourceType = x.GetType().GetElementType();
            }

            this.DataSource = x;
        }
        else
        {
            DataSourceType = DataSource.GetType();
            this.DataSource = new[] { DataSource };
        }

        // The schema has to exist before any data is written, since ProvideData only fills tables
        // and columns that CreateMeta created.
        CreateMeta(DataSource, DataSourceType, new LinkedList<Type>(), NavigationList);

        // A blank PropertyName marks a list without a root table; its children are then built as
        // separate top-level tables instead.
        if (NavigationList == null || !string.IsNullOrWhiteSpace(NavigationList.PropertyName))
        {
            // The root table is named after the alias, so the lookup uses its original name, which
            // is the property name or the type name.
            var Parent = TableCollection.First(x => (x.OriginalName ?? "") == ((NavigationList == null ? DataSourceType.Name : NavigationList.PropertyName) ?? ""));
            ProvideData(this.DataSource, Parent, null, NavigationList);
        }
        else
        {
            // Top-level tables are those whose TableName has no dot; each is fed from the property
            // of the same original name on the first source object only.
            foreach (var Parent in TableCollection.Where(x => !x.TableName.Contains(".")))
            {
                var source = this.DataSource.Cast<object>().First();
                ProvideData((IEnumerable)source.GetType().GetProperty(Parent.OriginalName).GetValue(source, null), Parent, null, NavigationList.GetProperty(Parent.OriginalName));
            }
        }
    }

    /// <summary>
    /// Writes one row per item of Datasource into Table, recursing into child tables and into
    /// flattened navigation objects. When CurrentRow is given, items are merged into that existing
    /// row under Präfix instead of creating rows, and ParentPK is reused as the key for deeper
    /// child tables.
    /// </summary>
    private void ProvideData(IEnumerable Datasource, EntityTable Table, EntityColumn ParentPK, NavigationProperties NavigationList, string Präfix = "", EntityRow CurrentRow = null)
    {
        // A null collection or navigation value produces no rows.
        if (Datasource == null) return;

        var TableOriginalName = Table?.OriginalName;

        Type CurrentType = null;
        PropertyInfo[] Properties = null;

        foreach (var i in Datasource)
        {
            // Property lists are cached per runtime type, so a mixed collection only re-reads
            // properties when the item type changes.
            if (CurrentType == null || CurrentType != i.GetType())
            {
                CurrentType = i.GetType();
                Properties = CurrentType.GetProperties();
            }

            EntityColumn PK;
            EntityRow NewRow;
            if (CurrentRow != null)
            {
                NewRow = CurrentRow;
                PK = ParentPK;
            }
            else
            {
                NewRow = Table.NewRow();
                if (ParentPK != null)
                {
                    // The FK name must match the one CreateMeta built from the parent PK's
                    // original name and the last segment of this table's original name, e.g.
                    // FK_PK_Order_Items for table Order.Items.
                    var FK = NewRow.GetColumn("FK_" + ParentPK.OriginalName + "_" + TableOriginalName.Split('.').Last());
                    FK.Value = ParentPK.Value;
                }

                PK = NewRow.GetColumn("PK_" + TableOriginalName.Split('.').Last());
                // Keys are numbered per table as the current maximum plus one: with rows keyed 1
                // and 2 the next row gets 3, and the first row of an empty table gets 1.
                if (Table.Rows.Any())
                {
                    PK.Value = (int)Table.Rows.Where(r => r != null).Select(p => p.GetColumn(PK.OriginalName).Value).Max() + 1;
                }
                else
                {
                    PK.Value = 1;
                }
            }

            // Dynamic members are written only where a column of that prefixed name exists; any
            // others are ignored.
            if (i is DynamicPropertyObject dpo)
            {
                foreach (var dpo_meber in dpo.GetDynamicMemberNames())
                {
                    var dpo_Column = NewRow.GetColumn(Präfix + dpo_meber);
                    if (dpo_Column != null)
                        dpo_Column.Value = dpo.GetDynamicValue(dpo_meber);
                }
            }

            foreach (var p in Properties)
            {
                if (p.CanRead)
                {
                    // Properties hidden from reports are still read when the navigation list names
                    // them explicitly.
                    if (!p.GetCustomAttributes(typeof(DontShowInReportAttribute), false).Any() || NavigationList != null && NavigationList.GetProperty(p.Name) != null)
                    {
                        var NavName = Präfix + p.Name;
                        // A child table registered as TableOriginalName.NavName means this
                        // property is a collection whose items become rows there, each keyed to
                        // this row's PK.
                        if (TableCollection.Any(x => x.OriginalName == TableOriginalName + "." + NavName + ""))
                        {
                            var item = p.GetValue(i, null);
                            if (item != null)
                            {
                                var NewTable = TableCollection.First(x => x.OriginalName == TableOriginalName + "." + NavName + "");
                                ProvideData((IEnumerable)item, NewTable, PK, NavigationList.GetProperty(p.Name));
                            }
                        }
                        else if ( p.PropertyType.IsSubclassOf(typeof(CommonEntityBase)) || NavigationList != null && NavigationList.GetProperty(p.Name) != null )
                        {
                            var PropertyItem = p.GetValue(i, null);
                            if (PropertyItem != null)
                            {
                                var CurrentNavItem = NavigationList?.GetProperty(p.Name);
                                // Entity-valued or navigation-listed properties are merged into
                                // the current row under the prefix NavName_, matching the prefixed
                                // columns CreateMeta added; passing NewRow keeps the nested call
                                // from creating a row.
                                if (NewRow.HasColumnWithPräfix(NavName + "_") || TableCollection.Where(x => x.OriginalName.StartsWith(TableOriginalName + "." + NavName + "_")).Any())
                                    ProvideData(new[] { PropertyItem }, Table, PK, CurrentNavItem ?? NavigationList, NavName + "_", NewRow);
                                else if (TableCollection.Where(x => x.OriginalName.StartsWith(TableOriginalName + "." + NavName + "_")).Any())
                                    ProvideData((IEnumerable)PropertyItem, Table, PK, CurrentNavItem ?? NavigationList, NavName + "_", NewRow);
                            }
                        }
                        else if (p.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
                        {
                            // Value-type objects are spread over columns named NavName_Member.
                            this.AddValueTypeValues(ref NewRow, NavName, p.GetValue(i, null));
                        }
                        else
                        {
                            // Plain properties go to the column with the same prefixed name;
                            // properties without a column are skipped.
                            var Column = NewRow.GetColumn(NavName);
                            if (Column != default)
                            {
                                // ErrorItem is never copied, even when a column exists for it.
                                if(p.Name == "ErrorItem")
                                    continue;
                                Column.Value = p.GetValue(i, null);
                            }
                        }

                    }
                }
            }

            // Only rows created by this call are stored; merged calls leave storing to the call
            // that owns the row.
            if (CurrentRow == null) Table.SetRow(NewRow, false);
        }
    }

    /// <summary>
    /// One node of the navigation tree, naming a property to follow, whose children are the
    /// properties to follow below it. The root node's PropertyName names the root table, and a
    /// blank one means there is no root table.
    /// </summary>
    public class NavigationProperties : List<NavigationProperties>
    {
        public string PropertyName { get; set; }

        private string _Alias = string.Empty;

        /// <summary>
        /// An empty alias falls back to PropertyName; a null alias is returned as null.
        /// </summary>
        public string Alias
        {
            get
            {
                if (_Alias == string.Empty)
                {
                    return PropertyName;
                }
                return _Alias;
            }
            set
            {
                _Alias = value;
            }
        }

        /// <summary>
        /// When not null, replaces the default column prefix (alias plus underscore) used when this
        /// property is flattened into its parent table.
        /// </summary>
        public string Prefix { get; set; }
        /// <summary>
        /// Lets a child table be built even when its element type already appears among the
        /// ancestor types, which would otherwise stop the recursion.
        /// </summary>
        public bool CreateAlways { get; set; }

        public NavigationProperties(string Property, string Alias = "", string Prefix = null)
        {
            PropertyName = Property;
            this.Alias = Alias;
            this.Prefix = Prefix;
        }

        /// <summary>
        /// Returns the new child, so chained calls descend one level.
        /// </summary>
        public NavigationProperties Add(string Property)
        {
            return Add(Property, Property, null);
        }

        /// <summary>
        /// Returns this node, so chained calls add siblings at the same level.
        /// </summary>
        public NavigationProperties AddSibling(string Property, string Alias = null)
        {
            Add(Property, Alias ?? Property);
            return this;
        }

        public void AddRange(params string[] Property)
        {
            foreach (var current in Property)
            {
                Add(current, current);
            }
        }

        /// <summary>
        /// Property names are unique among the children of one node, which GetProperty's
        /// single-match lookup relies on.
        /// </summary>
        public NavigationProperties Add(string Property, string Alias, string Prefix = null, bool CreateAlways = false)
        {
            if (this.Any(x => x.PropertyName == Property)) throw new InvalidOperationException($"The property \"{Property}\" already exists.");

            var NavProperty = new NavigationProperties(Property, Alias, Prefix)
            {
                CreateAlways = CreateAlways
            };
            base.Add(NavProperty);
            return NavProperty;
        }

        public bool HasProperty(string Property)
        {
            return GetProperty(Property) != null;
        }

        public NavigationProperties GetProperty(string Property)
        {
            // Null and empty names compare equal.
            return this.Where(n => (n.PropertyName ?? "") == (Property ?? "")).SingleOrDefault();
        }

        /// <summary>
        /// Builds a navigation tree from a type or an object by reflection, following
        /// reference-typed public properties to at most maxRecursionLevel levels below the root.
        /// </summary>
        public static NavigationProperties GetAllProperties(string Listname, object Source, int maxRecursionLevel = 6)
        {
            var result = new NavigationProperties(Listname);
            AddProperties(result, Source, 0, maxRecursionLevel);
            return result;
        }

        private static void AddProperties(NavigationProperties NavProperties, object Source, int recursionLevel, int maxRecursionLevel)
        {
            // With the default of 6, calls at levels 0 to 5 add nodes, so the tree reaches six
            // levels below the root; the call at level 6 returns at once.
            if (recursionLevel >= maxRecursionLevel)
                return;

            recursionLevel++;
            // Accepts either a Type or an instance, so the recursion can pass property types.
            var t = Source is Type t1 ? t1 : Source.GetType();
            var properties = t.GetProperties().Where(x => x.PropertyType.IsPublic);
            foreach (var i in properties)
            {
                if (!i.GetCustomAttributes(typeof(DontShowInReportAttribute), false).Any())
                {
                    // Value types and strings are plain columns, not navigation, so they get no
                    // node.
                    if (!i.PropertyType.IsValueType && i.PropertyType != typeof(string))
                    {
                        // Generic collections recurse into their first generic argument, taken as
                        // the element type.
                        if (i.PropertyType.IsGenericType && i.PropertyType.GetGenericTypeDefinition().GetInterfaces().Contains(typeof(System.Collections.IEnumerable)))
                        {
                            var ChildNav = new NavigationProperties(i.Name);
                            NavProperties.Add(ChildNav);
                            AddProperties(ChildNav, i.PropertyType.GetGenericArguments()[0], recursionLevel, maxRecursionLevel);
                        }
                        else
                        {
                            // A single referenced object gets its property name plus a dot as
                            // prefix, used for its columns when it is flattened into the parent
                            // table.
                            var child = new NavigationProperties(i.Name, "", i.Name + ".");
                            NavProperties.Add(child);
                            AddProperties(child, i.PropertyType, recursionLevel, maxRecursionLevel);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds tables and columns for SourceType, recursing along the navigation tree. A null Präfix
    /// starts a new table: a child table linked by PK and FK when ParentTable is set, else a root
    /// table. A non-null Präfix flattens SourceType's columns into ParentTable under that prefix.
    /// Source, when given, is only read for dynamic members and nested values.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private void CreateMeta(object Source, Type SourceType, LinkedList<Type> ParentTypes, NavigationProperties NavigationList, string NavigationName = null, string NewTableName = null, EntityTable ParentTable = null, EntityColumn ParentPK = null, string Präfix = null, string OriginalPräfix = null)
    {
        // ParentTypes is the chain of types currently being built, which IsTypeOf uses to stop
        // cycles; it is popped at the end so sibling properties do not see each other's types.
        ParentTypes.AddFirst(SourceType);

        EntityTable Table = null;
        EntityColumn PK = null;

        if (Präfix == null)
        {
            if (ParentTable != null)
            {

                // Child table names extend the parent's names with the navigation name, and the PK
                // takes the last segment, e.g. child Items of Order gets PK_Items.
                Table = new EntityTable(this, ParentTable.TableName.ConcatString(NavigationName, "."), ParentTable.OriginalName.ConcatString(NewTableName, "."));
                PK = Table.AddColumn("PK_" + Table.TableName.Split('.').Last(), typeof(int), "PK_" + Table.OriginalName.Split('.').Last());

                // The FK names embed the parent PK names; ProvideData rebuilds the original FK
                // name the same way to find the column.
                EntityColumn FK = Table.AddColumn("FK_" + ParentPK.ColumnName + "_" + Table.TableName.Split('.').Last(), typeof(int), "FK_" + ParentPK.OriginalName + "_" + Table.OriginalName.Split('.').Last());
                EntityRelation Beziehung = new EntityRelation(ParentPK, FK);
                RelationCollection.Add(Beziehung);
            }
            else if (NavigationList == null || !string.IsNullOrWhiteSpace(NavigationList.Alias))
            {
                // Root table: display name from the alias and original name from the property
                // name, or both from the type name when there is no navigation list.
                Table = new EntityTable(this, NavigationList == null ? SourceType.Name : NavigationList.Alias, NavigationList == null ? SourceType.Name : NavigationList.PropertyName);
                PK = Table.AddColumn("PK_" + Table.TableName.Split('.').Last(), typeof(int), "PK_" + Table.OriginalName.Split('.').Last());

            }
            if (Table != null)
            {
                TableCollection.Add(Table);
            }
            // A new table starts with empty prefixes, so its own properties become unprefixed
            // columns.
            Präfix = string.Empty;
            OriginalPräfix = string.Empty;
        }
        else
        {
            // Flattening: columns go into the parent table, and deeper child tables hang off the
            // parent's PK.
            Table = ParentTable;
            PK = ParentPK;
        }

        if (Source != null)
        {
            // Dynamic objects have no reflected members, so columns are made from their member
            // names, each typed by the member's current value.
            if (Source is DynamicPropertyObject)
            {
                var dpo = (DynamicPropertyObject)Source;

                foreach (var Property in dpo.GetDynamicMemberNames())
                {
                    Table.AddColumn(Präfix + Property, dpo.GetDynamicValue(Property).GetType(), OriginalPräfix + Property);
                }
            }
            else if (Source.GetType().IsArray)
            {
                // For an array, only the first element's dynamic members define the columns.
                var tmp = (Array)Source;
                if (tmp.Length > 0)
                {
                    var first = tmp.GetValue(0);
                    if (first is DynamicPropertyObject)
                    {
                        var dpo = (DynamicPropertyObject)first;
                        foreach (var Property in dpo.GetDynamicMemberNames())
                        {
                            Table.AddColumn(Präfix + Property, dpo.GetDynamicValue(Property).GetType(), OriginalPräfix + Property);
                        }
                    }
                }
            }
        }

        foreach (var p in SourceType.GetProperties())
        {
            // Change tracker properties are left out, whatever their letter case.
            if (p.Name.ToLower() == "changetracker")
                continue;
            if (!p.GetCustomAttributes(typeof(DontShowInReportAttribute), false).Any() || (NavigationList != null && NavigationList.GetProperty(p.Name) != null))
            {
                if (NavigationList != null && p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition().GetInterfaces().Contains(typeof(System.Collections.IEnumerable)))
                {
                    var NavItem = NavigationList.GetProperty(p.Name);
                    
                    // A collection becomes a child table only if the navigation list names it and
                    // its element type is not already an ancestor, unless CreateAlways is set;
                    // e.g. Order.Customer.Orders stops at Orders because Order is on the stack.
                    if (NavItem != null && (!IsTypeOf(p.PropertyType.GetGenericArguments()[0], ParentTypes) || NavItem.CreateAlways))
                    {
                        // The actual value is passed on only when Source is exactly of SourceType,
                        // so nested dynamic members can be read; otherwise only the types are
                        // walked.
                        if (Source != null && Source.GetType() == SourceType)
                            CreateMeta(p.GetValue(Source, null), p.PropertyType.GetGenericArguments()[0], ParentTypes, NavItem, Präfix + NavItem.Alias, OriginalPräfix + NavItem.PropertyName, Table, PK);
                        else
                            CreateMeta(null, p.PropertyType.GetGenericArguments()[0], ParentTypes, NavItem, Präfix + NavItem.Alias, OriginalPräfix + NavItem.PropertyName, Table, PK);
                    }
                }
                else if (NavigationList != null && p.PropertyType.IsArray)
                {
                    var NavItem = NavigationList.GetProperty(p.Name);
                    if (NavItem != null && (!IsTypeOf(p.PropertyType.GetElementType(), ParentTypes) || NavItem.CreateAlways))
                    {
                        if (Source != null && Source.GetType() == SourceType)
                            CreateMeta(p.GetValue(Source, null), p.PropertyType.GetElementType(), ParentTypes, NavItem, Präfix + NavItem.Alias, OriginalPräfix + NavItem.PropertyName, Table, PK);
                        else
                            CreateMeta(null, p.PropertyType.GetElementType(), ParentTypes, NavItem, Präfix + NavItem.Alias, OriginalPräfix + NavItem.PropertyName, Table, PK);
                    }
                }
                else if (p.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
                {
                    // TechDatenType properties are included only when the navigation list has a
                    // direct entry whose name contains TechDaten.
                    if (p.PropertyType != typeof(TechDatenType) || NavigationListHasTechDaten(NavigationList))
                    {
                        // With a table at hand the value type is spread into columns; without one
                        // it is only followed when the navigation list names it.
                        if (Table != null)
                        {
                            this.AddValueTypeColumns(ref Table, Präfix + p.Name, p.PropertyType, OriginalPräfix + p.Name);
                        }
                        else
                        {
                            var NavItem = NavigationList.GetProperty(p.Name);
                            if (NavItem != null)
                            {
                                // The default prefix is the alias plus an underscore, e.g. Buyer_;
                                // a non-null NavItem.Prefix replaces it, while the original names
                                // always use PropertyName_.
                                var Prefix = Präfix + NavItem.Alias + "_";
                                if (NavItem.Prefix != null)
                                    Prefix = NavItem.Prefix;

                                if (Source != null && Source.GetType() == SourceType)
                                    CreateMeta(p.GetValue(Source, null), p.PropertyType, ParentTypes, NavItem, Präfix + NavItem.Alias, Präfix + NavItem.PropertyName, Table, PK, Prefix, OriginalPräfix + NavItem.PropertyName + "_");
                                else
                                    CreateMeta(null, p.PropertyType, ParentTypes, NavItem, Präfix + NavItem.Alias, Präfix + NavItem.PropertyName, Table, PK, Prefix, OriginalPräfix + NavItem.PropertyName + "_");
                            }
                        }
                    }
                }
                else if (!p.PropertyType.IsSubclassOf(typeof(CommonEntityBase)) && NavigationList?.GetProperty(p.Name) == null)
                {
                    // Names ending in ID or Id are skipped, except Id, AuftragId, TnId and
                    // PersonId in any letter case; e.g. OrderID is dropped but PersonID is kept.
                    if ((p.Name.EndsWith("ID") || p.Name.EndsWith("Id")) && (string.Compare("id", p.Name, StringComparison.OrdinalIgnoreCase) != 0 && string.Compare("auftragid", p.Name, StringComparison.OrdinalIgnoreCase) != 0 && string.Compare("tnid", p.Name, StringComparison.OrdinalIgnoreCase) != 0 && string.Compare("personid", p.Name, StringComparison.OrdinalIgnoreCase) != 0))
                        continue;
                    // Without a table, plain properties produce no columns.
                    Table?.AddColumn(Präfix + p.Name, p.PropertyType, OriginalPräfix + p.Name);
                }
                else if (!IsTypeOf(p.PropertyType, ParentTypes) && NavigationList != null)
                {
                    var NavItem = NavigationList.GetProperty(p.Name);
                    if (NavItem != null)
                    {
                        var Prefix = Präfix + NavItem.Alias + "_";
                        if (NavItem.Prefix != null)
                            Prefix = NavItem.Prefix;

                        if (Source != null && Source.GetType() == SourceType)
                            CreateMeta(p.GetValue(Source, null), p.PropertyType, ParentTypes, NavItem, Präfix + NavItem.Alias, Präfix + NavItem.PropertyName, Table, PK, Prefix, OriginalPräfix + NavItem.PropertyName + "_");
                        else
                            CreateMeta(null, p.PropertyType, ParentTypes, NavItem, Präfix + NavItem.Alias, Präfix + NavItem.PropertyName, Table, PK, Prefix, OriginalPräfix + NavItem.PropertyName + "_");
                    }
                }

            }
        }

        // Pairs with the AddFirst at the start of the method.
        ParentTypes.RemoveFirst();
    }

    private bool NavigationListHasTechDaten(NavigationProperties NavigationList) => NavigationList != null && NavigationList.Any(ni => ni.PropertyName.Contains("TechDaten"));

    /// <summary>
    /// Recursively writes a value-type object's members into columns named PropertyName_Member,
    /// e.g. Address_City; a nested value type adds another segment, as in Address_Geo_Lat. A null
    /// object, or a member without a column, writes nothing.
    /// </summary>
    private void AddValueTypeValues(ref EntityRow NewRow, string PropertyName, object PropertyItem)
    {
        if (PropertyItem == null)
        {
            return;
        }
        var proArray = PropertyItem.GetType().GetProperties();
        foreach (var p in proArray)
        {
            if (p.GetCustomAttributes(typeof(DontShowInReportAttribute), false).Any())
            {
                continue;
            }
            if (p.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
            {
                this.AddValueTypeValues(ref NewRow, PropertyName + "_" + p.Name, p.GetValue(PropertyItem, null));
            }
            else
            {
                var Column = NewRow.GetColumn(PropertyName + "_" + p.Name);
                if (Column != default)
                {
                    Column.Value = p.GetValue(PropertyItem, null);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors AddValueTypeValues for the schema, so the names built here are the ones it looks up;
    /// display and original names get the same suffixes.
    /// </summary>
    private void AddValueTypeColumns(ref EntityTable NewTable, string PropertyName, Type PropertyType, string OriginalPropertyName)
    {
        var proArray = PropertyType.GetProperties();
        foreach (var p in proArray)
        {
            if (p.GetCustomAttributes(typeof(DontShowInReportAttribute), false).Any())
            {
                continue;
            }
            if (p.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
            {
                this.AddValueTypeColumns(ref NewTable, PropertyName + "_" + p.Name, p.PropertyType, OriginalPropertyName + "_" + p.Name);
            }
            else
            {
                NewTable.AddColumn(PropertyName + "_" + p.Name, p.PropertyType, OriginalPropertyName + "_" + p.Name);
            }
        }
    }

    /// <summary>
    /// True when TypeToCheck equals, derives from, or is a base of any type in the list. Object
    /// never matches, so object-typed properties are never treated as cycles.
    /// </summary>
    private bool IsTypeOf(Type TypeToCheck, LinkedList<Type> TypeList)
    {
        var Result = false;

        if (TypeToCheck == typeof(object))
            return false;

        foreach (var type in TypeList)
        {
            if (TypeToCheck == type)
            {
                Result = true;
                break;
            }
            else if (TypeToCheck.IsSubclassOf(type))
            {
                Result = true;
                break;
            }
            else if (type.IsSubclassOf(TypeToCheck))
            {
                Result = true;
                break;
            }

        }
        return Result;
    }

    [SupportedOSPlatform("windows")]
    public ITableRelation GetRelation(string relationName) => RelationCollection.FirstOrDefault(x => (x.RelationName ?? "") == (relationName ?? ""));  
	
    public ITable GetTable(string tableName) => TableCollection.FirstOrDefault(x => (x.TableName ?? "") == (tableName ?? ""));

    [SupportedOSPlatform("windows")]
    public ReadOnlyCollection<ITableRelation> Relations => RelationCollection.AsReadOnly();

    public bool SupportsAnyBaseTable => true;

    [SupportedOSPlatform("windows")]
    public ReadOnlyCollection<ITable> Tables => TableCollection.OfType<ITable>().ToList().AsReadOnly();
}
