/*
 * Resolves the fields of a page's tool tree by SQL field name or internal field name, then reads,
 * writes and describes their values, SQL types and nullability. Lookups walk Tools depth-first
 * through every IContainerTool child and return the first match. Table-qualified overloads keep
 * only the text after the last dot of the table name and pick the top-level TableTool whose
 * TableId matches. The file also serializes the page to XML and base64 through one lazily built
 * static XmlSerializer, re-links parents, builds grid column models, and passes design mode and
 * change flags down to containers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using DevExpress.Mvvm.Native;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Tools;
using Raldero.Components.UI;
using Priletra.life.Identity;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using SqlDbType = System.Data.SqlDbType;

namespace Priletra.life.Configurator
{
    public partial class CustomPageModel : ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
    {
        private void OnParentChanged()
        {
            // A change of Parent reaches bindings only as a PageConfig change notification.
            RaisePropertyChanged("PageConfig");
        }

        /// <summary>
        /// Any add, remove or replace in Tools invalidates every tool-derived property below. It
        /// also marks unsaved changes, which stay set until ResetToolChanges clears them.
        /// </summary>
        private void ToolsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Changed(nameof(HasNoToolsVisibility));
            Changed(nameof(HasToolsVisibility));
            Changed(nameof(HasTools));
            Changed(nameof(HasNoTools));
            Changed(nameof(TableColumns));
            Changed(nameof(ReferenceTools));
            HasToolChanges = true;
        }

        /// <summary>
        /// A TableTool whose selection differs from the page's SelectedTool is cleared and not
        /// descended into. A TableTool that already shares the selection falls through to the
        /// container branch and is searched like any other container.
        /// </summary>
        private void UnselectTableToolTools(IContainerTool Tool)
        {
            foreach (ToolBase Item in Tool.Tools)
            {
                if (Item is TableTool ChildTool && ChildTool.SelectedTool != SelectedTool)
                    ChildTool.SelectedTool = null;
                else if (Item is IContainerTool ContainerTool)
                    UnselectTableToolTools(ContainerTool);
            }
        }
        /// <summary>
        /// Table names may be schema-qualified: "dbo.Orders" becomes "Orders". Only top-level
        /// TableTools are searched, and Single throws if none or several carry that TableId.
        /// </summary>
        internal Dictionary<ToolBase, string[]> GetSqlFieldList(String TableName)
        {
            var ResultList = new Dictionary<ToolBase, string[]>();
            var PureTableName = TableName.Split('.')[^1];
            GetSqlFields(Tools.OfType<TableTool>().Single(x => x.TableId == PureTableName), ref ResultList);
            return ResultList;
        }
        /// <summary>
        /// Covers the whole page. GetSqlFields skips TableTools, so table columns are left out
        /// here.
        /// </summary>
        internal Dictionary<ToolBase, string[]> GetSqlFieldList()
        {
            return GetSqlFieldList(this);
        }

        internal Dictionary<ToolBase, string[]> GetSqlFieldList(IContainerTool Tool)
        {
            var ResultList = new Dictionary<ToolBase, string[]>();
            GetSqlFields(Tool, ref ResultList);
            return ResultList;
        }

        /// <summary>
        /// Unlike the SQL list, this includes container tools and the contents of TableTools.
        /// Duplicate names are kept.
        /// </summary>
        internal ReadOnlyCollection<string> GetInternalFieldList()
        {
            var Result = new List<string>();
            GetFields(this, ref Result);
            return Result.AsReadOnly();

        }

        /// <summary>
        /// Each level's own tools are added before its containers are descended, giving
        /// parent-first order. A null parent adds nothing.
        /// </summary>
        private void GetFields(IContainerTool Parent, ref List<string> ResultList)
        {
            if (Parent == null)
                return;

            ResultList.AddRange(Parent.Tools.Select(x => x.InternalFieldName));
            foreach (var child in Parent.Tools.OfType<IContainerTool>())
                GetFields(child, ref ResultList);

        }

        /// <summary>
        /// Every non-table tool, containers included, gets an entry. A tool with no mapped names
        /// gets an empty array. Dictionary.Add throws if the same tool instance is reached twice.
        /// </summary>
        private void GetSqlFields(IContainerTool Parent, ref Dictionary<ToolBase, string[]> ResultList)
        {
            if (Parent == null)
                return;

            // TableTools are removed because their columns belong to a separate table and are read
            // through the table-name overload.
            foreach (var Tool in Parent.Tools.Except(Parent.Tools.OfType<TableTool>()))
            {
                // Mappings with an empty SqlFieldName are dropped, so only fields that actually
                // map to a column are listed.
                ResultList.Add(Tool, Tool.SqlMapping.Where(x => x.SqlFieldName != string.Empty).Select(x => x.SqlFieldName).ToArray());
            }

            foreach (var child in Parent.Tools.OfType<IContainerTool>().Except(Parent.Tools.OfType<TableTool>()))
                GetSqlFields(child, ref ResultList);
        }

        /// <summary>
        /// FindToolBySqlFieldName returns null for an unknown name, so dereferencing Tool throws in
        /// that case.
        /// </summary>
        internal string GetInternalFieldName(string SqlFieldName)
        {
            var Tool = FindToolBySqlFieldName(this, SqlFieldName);
            return Tool.InternalFieldName;
        }

        internal object GetValue(string TableName, string SqlFieldName, object NullValue)
        {
            var PureTableName = TableName.Split('.')[^1];
            // Single throws if the table is missing or duplicated at the top level. The field is
            // then looked up only inside that table.
            var TableTool = Tools.OfType<TableTool>().Single(x => x.TableId == PureTableName);
            return GetValue(TableTool, SqlFieldName, NullValue);
        }

        internal object GetValue(string SqlFieldName, object NullValue)
        {
            return GetValue(this, SqlFieldName, NullValue);
        }

        internal object GetValue(IContainerTool Container, string SqlFieldName, object NullValue)
        {
            var Tool = FindToolBySqlFieldName(Container, SqlFieldName);
            // One tool can map several SQL fields to different properties, so the property is
            // chosen per field. For example, a mapping to "Text" reads Tool.Text through
            // reflection.
            var PropertyName = Tool.SqlMapping.Single(x => x.SqlFieldName == SqlFieldName).MappedToolPropertyName;
            return Tool.GetType().GetProperty(PropertyName).GetValue(Tool) ?? NullValue;
        }

        /// <summary>
        /// The "2" variants address tools by internal field name and read Value directly, bypassing
        /// the SQL mapping.
        /// </summary>
        internal object GetValue2(IContainerTool ContainerTool, string InternalFieldName, object NullValue = null)
        {
            var Tool = FindToolByInternalFieldName(ContainerTool, InternalFieldName);
            return Tool.Value ?? NullValue;
        }

        internal object GetValue2(string InternalFieldName, object NullValue)
        {
            var Tool = FindToolByInternalFieldName(this, InternalFieldName);
            return Tool.Value ?? NullValue;
        }

        internal object GetDefaultValue(string SqlFieldName, object NullValue = null)
        {
            var Tool = FindToolBySqlFieldName(this, SqlFieldName);
            var PropertyName = Tool.SqlMapping.Single(x => x.SqlFieldName == SqlFieldName).MappedToolPropertyName;
            // The default property is found by naming convention. Mapped property "Text" looks for
            // "DefaultText", and "Value" looks for "DefaultValue". If neither exists, TypeProp
            // stays null and GetValue throws.
            var TypeProp = Tool.GetType().GetProperty("Default" + PropertyName);
            if (TypeProp == null)
                TypeProp = Tool.GetType().GetProperty("DefaultValue");

            return TypeProp.GetValue(Tool) ?? NullValue;
        }

        internal string ConvertToText(string SqlFieldName, object Value, string NullValue)
        {
            var Tool = FindToolBySqlFieldName(this, SqlFieldName);
            string Result = NullValue;
            // A null value returns NullValue before Tool is used, so this works even when the
            // field name is unknown.
            if (Value == null)
                return Result ?? NullValue;

            // Tools with UseDisplayText format the given value themselves. For all others plain
            // ToString is used, and a null result again falls back to NullValue.
            Result = Tool.UseDisplayText ? Tool.ValueToDisplayText(Value) : Value.ToString();
            return Result ?? NullValue;
        }

        internal object GetDisplayText(string SqlFieldName, object NullValue)
        {
            // Returns the tool's current DisplayText; it does not convert a supplied value.
            var Tool = FindToolBySqlFieldName(this, SqlFieldName);
            return Tool.DisplayText ?? NullValue;
        }

        internal object GetDisplayText2(IContainerTool ContainerTool, string InternalFieldName, object NullValue = null)
        {
            var Tool = FindToolByInternalFieldName(ContainerTool, InternalFieldName);
            return Tool.DisplayText ?? NullValue;
        }

        internal object GetDisplayText2(string InternalFieldName, object NullValue)
        {
            var Tool = FindToolByInternalFieldName(this, InternalFieldName);
            return Tool.DisplayText ?? NullValue;
        }

        internal void SetPropertyValue(string SqlFieldName, object Value)
        {
            var Tool = FindToolBySqlFieldName(this, SqlFieldName);
            // The SQL field name is passed on so the tool can pick the mapped property itself.
            Tool.SetPropertyValue(SqlFieldName, Value);
        }

        internal void SetPropertyValue2(IContainerTool ContainerTool, string InternalFieldName, object Value)
        {
            var Tool = FindToolByInternalFieldName(ContainerTool, InternalFieldName);
            // A ToolValue wrapper is unwrapped so the tool stores the raw database value, not the
            // wrapper.
            Tool.Value = Value is ToolValue ToolValue ? ToolValue.DataBaseValue : Value;
        }

        internal void SetPropertyValue2(string InternalFieldName, object Value)
        {
            var Tool = FindToolByInternalFieldName(this, InternalFieldName);
            Tool.Value = Value is ToolValue ToolValue ? ToolValue.DataBaseValue : Value;
        }

        internal SqlDbType GetSqlType(string SqlFieldName)
        {
            return GetSqlType(this, SqlFieldName);
        }

        internal SqlDbType GetSqlType(String TableName, String SqlFieldName)
        {
            var PureTableName = TableName.Split('.')[^1];
            // Unlike GetValue, a missing table raises an explicit exception. Duplicate TableIds
            // still throw from SingleOrDefault.
            var Container = Tools.OfType<TableTool>().SingleOrDefault(x => x.TableId == PureTableName);
            if (Container == null)
                throw new Exception("Requested TableTool not found.");
            return GetSqlType(Container, SqlFieldName);
        }
        internal SqlDbType GetSqlType(IContainerTool ContainerTool, string SqlFieldName)
        {
            var Tool = FindToolBySqlFieldName(ContainerTool, SqlFieldName);
            // Single also throws if the tool maps the same SQL name more than once.
            return Tool.SqlMapping.Single(x => x.SqlFieldName == SqlFieldName).SqlDataType;
        }

        internal Type GetSqlSystemType(string SqlFieldName)
        {
            var Tool = FindToolBySqlFieldName(this, SqlFieldName);
            // Converts the mapping's SQL type to the matching CLR type.
            return Tool.SqlMapping.Single(x => x.SqlFieldName == SqlFieldName).GetSqlDataTypeSystemType();
        }

        internal bool GetIsNullable(IContainerTool ContainerTool, string SqlFieldName)
        {
            // A null container falls back to the whole page. The answer comes from the tool's
            // NotAllowNullValue, not from the SQL mapping.
            var Tool = FindToolBySqlFieldName(ContainerTool ?? this, SqlFieldName);
            return !Tool.NotAllowNullValue;
        }


        internal bool GetIsNullable(string SqlFieldName)
        {
            return GetIsNullable(this, SqlFieldName);
        }

        internal bool GetIsNullable(string TableName, string SqlFieldName)
        {
            var PureTableName = TableName.Split('.')[^1];
            // An unknown table yields a null container, so the field is then searched across the
            // whole page instead of failing.
            var Container = Tools.OfType<TableTool>().SingleOrDefault(x => x.TableId == PureTableName);
            return GetIsNullable(Container, SqlFieldName);
        }
        private void SetTableData(string TableName, DataTable data)
        {
            var PureTableName = TableName.Split('.')[^1];
            var TableTool = Tools.OfType<TableTool>().SingleOrDefault(x => x.TableId == PureTableName);
            // Priority is: predefined lookup tables first, then ordinary TableTools, then the
            // page's own Data. When no table matches, the "as" cast also yields null, so data
            // falls through to the page.
            var Lookup = TableTool as IPredefinedLookupTableTool;
            if (Lookup != null)
            {
                Lookup.ApplyDataTableToSpecificDataCollection(data);
                return;
            }

            if (TableTool != null)
            {
                TableTool.Data = data;
                return;
            }

            Data = data;
        }

        internal static ToolBase FindToolBySqlFieldName(IContainerTool ParentTool, string SqlFieldName)
        {
            // All direct children are checked before any container is descended, so a shallower
            // match wins. TableTools count as containers here, so a page-wide search can return a
            // column inside a table. Returns null when nothing matches.
            var Result = ParentTool.Tools.FirstOrDefault(x => x.SqlMapping.Any(y => y.SqlFieldName == SqlFieldName));
            if (Result != null)
                return Result;

            foreach (var child in ParentTool.Tools.OfType<IContainerTool>())
            {
                Result = FindToolBySqlFieldName(child, SqlFieldName);
                if (Result != null)
                    break;
            }

            return Result;
        }

        internal static ToolBase FindToolBySqlFieldName(IContainerTool ParentTool, String SqlFieldName, String TableName)
        {
            var PureTableName = TableName.Split('.')[^1];
            var TableTool = ParentTool.Tools.OfType<TableTool>().SingleOrDefault(x => x.TableId == PureTableName);
            // If the table is not found, TableTool is null and the recursive call throws when it
            // reads Tools.
            return FindToolBySqlFieldName(TableTool, SqlFieldName);
        }

        internal static ToolBase FindToolByInternalFieldName(IContainerTool ParentTool, string InternalFieldName, bool IgnoreCase = false)
        {
            // SingleOrDefault throws if two direct children share the name (compared
            // case-insensitively when IgnoreCase is set). The same name on different levels is
            // allowed, and the shallower one wins.
            var Result = ParentTool.Tools.SingleOrDefault(x => string.Compare(x.InternalFieldName, InternalFieldName, IgnoreCase) == 0);
            if (Result != null)
                return Result;

            foreach (var child in ParentTool.Tools.OfType<IContainerTool>())
            {
                Result = FindToolByInternalFieldName(child, InternalFieldName, IgnoreCase);
                if (Result != null)
                    break;
            }

            return Result;
        }

        internal static ToolBase FindToolByInternalFieldName(IContainerTool ParentTool, String InternalFieldName, String TableName)
        {
            var PureTableName = TableName.Split('.')[^1];
            var TableTool = ParentTool.Tools.OfType<TableTool>().SingleOrDefault(x => x.TableId == PureTableName);
            return FindToolByInternalFieldName(TableTool, InternalFieldName, false);
        }

        private static void FixToolParents(IContainerTool Tool)
        {
            // Points each descendant's Parent at its immediate container and lets its
            // TableLayoutSettings refer back to the owning tool.
            Tool.Tools.ForEach(x =>
            {
                x.Parent = Tool;
                if (x is ToolBase BaseItem)
                    BaseItem.TableLayoutSettings.SetParentTool(BaseItem);
                if (x is IContainerTool ContainerTool)
                    FixToolParents(ContainerTool);
            });
        }

        private static void InitSerializer()
        {
            // The serializer is static and built once. Later calls reuse it even if the tool
            // palette changes.
            if (XmlSerializer != null)
                return;

            // XmlSerializer must know every concrete tool type up front. The runtime types of the
            // PageConfigViewModel tools plus SerializationAddTypes form that list.
            var ToolTypes = PageConfigViewModel.Tools.Select(x => x.GetType()).ToArray();
            var AddTypes = SerializationAddTypes;
            var AllTypes = ToolTypes.Concat(AddTypes);
            XmlSerializer = new XmlSerializer(typeof(CustomPageModel), AllTypes.ToArray());
        }

        /// <summary>
        /// Erstellt eine XML-Repräsentation des aktuellen Page-Designs und
        /// legt sie in den angegebenen Stream
        /// </summary>
        /// <param name="Stream">Der Stream, in den das Designobjekt serialisiert werden soll</param>
        /// <param name="UseFormattedOutput">Gibt an, ob der Output von Write menschenlesbar formatiert sein soll (siehe XmlWriterSettings.Indent)</param>
        internal void GeneratePageDescription(ref Stream Stream, bool UseFormattedOutput = false)
        {
            // Pages in these categories produce no description: the stream is left untouched and
            // PageDescription keeps its old value.
            if (NoPageDesCategories.Contains(DataCategory))
                return;

            // A null stream becomes a new MemoryStream and is handed back through the ref
            // parameter.
            if (Stream == null)
                Stream = new MemoryStream();
            InitSerializer();
            var Settings = new XmlWriterSettings { Indent = UseFormattedOutput };
            using (var Writer = XmlWriter.Create(Stream, Settings))
            {
                XmlSerializer.Serialize(Writer, this);
                Stream.Flush();
                Stream.Position = 0;
            }

            // Only a MemoryStream result is stored as base64 in PageDescription. In every case the
            // stream is closed, so the caller receives a closed stream.
            if (Stream is MemoryStream Ms)
                PageDescription = Convert.ToBase64String(Ms.ToArray());
            Stream.Close();
        }

        private IList<ResourceTypeViewModel> GetRessourcenarten()
        {
            using var db = ConnectionManager.NewDataContext(nameof(GetRessourcenarten));
            // Loads the current client's non-deleted resource types without change tracking. They
            // are materialized before the context is disposed.
            var data = db.Ressourcenarten.AsNoTracking().Where(x => !x.TechDaten.Geloescht && x.MandantID == IdentityManager.ClientId).ToArray();
            return data.Select(x => new ResourceTypeViewModel(x)).ToArray();
        }


        public void ChangeReadOnly(string Propertyname, bool IsReadOnly)
        {
            // The property must carry a ReadOnlyAttribute; otherwise the cast yields null and the
            // next line throws.
            var descriptor = TypeDescriptor.GetProperties(this.GetType())[Propertyname];
            var ReadOnlyAttribute = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];

            // ReadOnlyAttribute exposes no setter, so its private field whose name contains
            // "IsReadOnly" is written through reflection on the attribute instance taken from
            // TypeDescriptor metadata.
            ReadOnlyAttribute.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single(x => x.Name.Contains("IsReadOnly")).SetValue(ReadOnlyAttribute, IsReadOnly);
        }

        public void ChangeBrowsable(string Propertyname, bool IsBrowsable)
        {
        }



        public void UpdateReadOnly()
        {
            // The page is read-only unless it is deactivated or the user is support. For example,
            // an active page viewed by a normal user gives IsReadOnly = true.
            var IsReadOnly = State != CustomPageStates.Deactivated && !IdentityManager.User.IsSeltaniaSupport;
            // überschreibe die DataCategory wenn Seite schon aktiv ist
            if (IsEditEnabled)
                ChangeReadOnly("DataCategory", IsReadOnly);
            // Passes the flag down through nested containers recursively.
            UpdateToolsReadOnlyStates(this, IsReadOnly);
        }


        private void UpdateToolsReadOnlyStates(IContainerTool Tool, Boolean IsReadOnly)
        {
            if (Tool != null)
            {
                foreach (var child in Tool.Tools.OfType<IContainerTool>())
                    UpdateToolsReadOnlyStates(child, IsReadOnly);
            }
        }

        internal static TableColumnModel[] GenerateTableColumns(DataColumnCollection Columns, IEnumerable<ToolBase> Tools)
        {
            var Summaries = new List<TableColumnModel>();

            if (Columns != null)
            {
                foreach (var col in Columns)
                {
                    // Only columns ending in "#SD" become columns; all others are ignored. For
                    // "#Ref#" columns, the text before the first '#' is parsed as an ID in
                    // ReferenzNrArten, so "12#Ref#SD" looks up ID 12. int.Parse or Single throw on
                    // a bad prefix or a missing entry.
                    if (col.ColumnName.EndsWith("#SD"))
                    {
                        bool isRef = col.ColumnName.Contains("#Ref#");
                        var def = isRef ? Listings.ReferenzNrArten.Single(x => x.ID == int.Parse(col.ColumnName.Split('#')[0])) : null;

                        Summaries.Add(new TableColumnModel
                        {
                            Header = isRef ? def.Kurzname : col.Caption,
                            ColumnChooserHeaderCaption = isRef ? def.Bezeichnung : col.Caption,
                            HeaderToolTip = isRef ? def.Bezeichnung + '\n' + def.Beschreibung : null,
                            FieldName = col.ColumnName,
                            IsVisible = col.ColumnName is "Name#SD" or "Geburtsdatum#SD" or "Auftrag#SD" or "Status#SD"
                        });
                    }
                }
            }

            if (Tools != null)
            {
                // Each given tool adds one always-visible column, captioned by NormalizedCaption
                // and placed after the "#SD" columns.
                Summaries.AddRange(Tools.Select(x => new TableColumnModel
                {
                    Tool = x,
                    Header = x.NormalizedCaption,
                    HeaderToolTip = x.Description,
                    IsVisible = true,
                }));
            }


            return Summaries.ToArray();
        }

        private void DelegationPageChanged()
        {
            // SettingsName is refreshed only in delegated mode, and only when a delegation page is
            // set.
            if (IsInDelegatedPageMode && DelegationPage != null)
            {
                Changed(nameof(SettingsName));
            }
        }

        public void NotifyForToolChanges()
        {
            HasToolChanges = true;
        }

        public void ResetToolChanges()
        {
            HasToolChanges = false;
        }

        public void ActivateDesignMode()
        {
            ((IContainerTool)this).ActivateDesignMode();
        }

        void IContainerTool.ActivateDesignMode()
        {
            // The backing field is set directly, so the six dependent properties are notified
            // explicitly in one batch before the containers in AllTools are switched.
            _IsInDesignMode = true;
            RaisePropertiesChanged(nameof(InDesignModeVisibility), nameof(InRuntimeModeVisibility), nameof(IsInDesignMode), nameof(IsInRuntimeMode), nameof(IsInEditMode), nameof(IsNotInEditMode));
            foreach (var Tool in AllTools.OfType<IContainerTool>())
                Tool.ActivateDesignMode();
        }
    }
}
