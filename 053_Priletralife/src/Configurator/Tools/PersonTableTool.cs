/*
 * Provides a designer element that holds a list of persons in two forms: the typed
 * ObservableCollection Data and the inherited DataTable reached through base.Data.
 * ApplyDataCollectionToDataTable copies every collection item into a new table, naming each column
 * as FieldName plus "." plus the model property name. ApplyDataTableToSpecificDataCollection reads
 * table rows back into items by matching those same names. FieldName must stay the same between
 * the two directions, since it is part of every column name. The constructor builds the fixed set
 * of child field tools, and CreateInstance adds them to the new instance's Tools.
 */
using Priletra.life.Configurator.Components.Attributes;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Tools.Models;
using Priletra.life.Configurator.VO;
using Priletra.life.DAL.Services;
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using DataTable = Priletra.life.Configurator.Data.DataTable;

namespace Priletra.life.Configurator.Tools
{
    public class PersonTableTool : TableTool, IPredefinedLookupTableTool<PersonTableModel>, IPredefinedLookupTableTool
    {
        /// <summary>
        /// Starts as an empty array rather than null, so SqlMapping can be iterated before anything
        /// assigns it.
        /// </summary>
        SqlFieldDescription[] _SqlMapping = System.Array.Empty<SqlFieldDescription>();
        /// <summary>
        /// Starts empty, so Data can be read and appended to before any table has been applied.
        /// </summary>
        ObservableCollection<PersonTableModel> _Data = new ObservableCollection<PersonTableModel>();
        /// <summary>
        /// The initial captions equal the DefaultValue attributes on AddButtonCaption and
        /// RemoveButtonCaption, so the property grid treats a new instance's captions as unchanged.
        /// </summary>
        string _AddButtonCaption = "Person(en) hinzufügen";
        string _RemoveButtonCaption = "Auswahl entfernen";
        public PersonTableTool()
        {
            // Each child tool gets this instance as Parent. OrderBy on OrderIndex fixes the order
            // of PredefinedTools whatever order the entries are listed in, giving PersonId first
            // and OrderTitle last.
            PredefinedTools = new ToolBase[]
            {
                new TeilnehmerTool
                {
                    FieldName = "PersonId",
                    Caption = "PersonId",
                    Parent = this,
                    OrderIndex = 1,
                },new TeilnehmerTool
                {
                    FieldName = "TnvId",
                    Caption = "TnvId",
                    Parent = this,
                    OrderIndex = 2,
                },
                new TextTool
                {
                    FieldName = "ReferenceNo",
                    Caption = "ReferenceNo",
                    Parent = this,
                    OrderIndex = 3,
                },
                new TextTool
                {
                    FieldName = "ReferenceNoType",
                    Caption = "ReferenceNoType",
                    Parent = this,
                    OrderIndex = 4,
                },
                new TextTool
                {
                    FieldName = "Name",
                    Caption = "Name",
                    Parent = this,
                    OrderIndex = 5,
                },
                new DateTool
                {
                    FieldName = "Birthday",
                    Caption = "Birthday",
                    Parent = this,
                    OrderIndex = 6,
                },
                new TextTool
                {
                    FieldName = "OrderTitle",
                    Caption = "OrderTitle",
                    Parent = this,
                    OrderIndex = 7,
                },
            }.OrderBy(x => x.OrderIndex).ToArray();
        }

        public override DateTime _CreationTime => DateTime.Parse("2018-05-04");

        public override string _Description =>
            "Eine Element, das eine Liste von Personen zur Verfügung stellt.";

        public override string _Name => "Personenliste";

        public override string _TypeName => "PersonTableTool";
        public override Tuple<System.Windows.DataTemplate, System.Windows.DataTemplate> Icon => Enumerations.Listings.Icons[nameof(PersonTableTool)];

        public override SqlFieldDescription[] SqlMapping
        {
            get => _SqlMapping;
            set
            {
                _SqlMapping = value;
                Changed(nameof(SqlMapping));
            }
        }
        public override string ToolboxGroupName => "Vorlagen";

        public override string ToolboxName => "Personenliste";

        public override string ToolboxToolTip => _Description;


        /// <summary>
        /// Builds a new table from the public properties of T and replaces base.Data with it,
        /// discarding earlier table contents. Column types unwrap Nullable, so a DateTime? property
        /// gives a DateTime column. For example, with FieldName "Personen", a property P becomes
        /// column "Personen.P".
        /// </summary>
        public void ConvertToDataTable<T>()
        {
            PropertyDescriptorCollection properties =
               TypeDescriptor.GetProperties(typeof(T));
            DataTable dataTable = new DataTable();
            foreach (PropertyDescriptor prop in properties)
                dataTable.Columns.Add(FieldName + "." + prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);

            // Rows come from Data, typed as PersonTableModel, while the descriptors come from T.
            // The values line up when T is PersonTableModel, which is how
            // ApplyDataCollectionToDataTable calls this method.
            foreach (PersonTableModel item in Data)
            {
                DataRow row = dataTable.NewRow();
                foreach (PropertyDescriptor prop in properties)
                    row[FieldName + "." + prop.Name].DataBaseValue = prop.GetValue(item);
                dataTable.Rows.Add(row);
            }
            // base is needed because this class's own Data property hides the inherited
            // table-valued Data.
            base.Data = dataTable;
        }
        /// <summary>
        /// Appends one item per row to Data without clearing it first, so applying the same table
        /// twice lists each person twice.
        /// </summary>
        void ConvertToDataCollection(DataTable DT)
        {
            foreach (DataRow row in DT.Rows)
            {
                var item = TGetItem<PersonTableModel>(row);
                Data.Add(item);
            }
        }

        /// <summary>
        /// Creates T through its parameterless constructor, then fills each public property whose
        /// name, prefixed with FieldName and ".", equals a column name. Columns with no matching
        /// property are ignored, and properties with no matching column keep their default values.
        /// </summary>
        private T TGetItem<T>(DataRow DR)
        {
            Type temp = typeof(T);
            T obj = Activator.CreateInstance<T>();

            foreach (DataColumn column in DR.Table.Columns)
            {
                foreach (PropertyInfo prop in temp.GetProperties())
                {
                    if (FieldName + "." + prop.Name == column.ColumnName)
                    {
                        ToolValue val = DR[column.ColumnName];
                        // Only a null ToolValue is skipped. Its stored DataBaseValue is passed
                        // to SetValue, so the property type has to accept it.
                        if (val != null)
                            prop.SetValue(obj, val.DataBaseValue);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Inside this method the parameter named Data is the table and hides the Data collection
        /// property.
        /// </summary>
        public void ApplyDataTableToSpecificDataCollection(DataTable Data)
        {
            ConvertToDataCollection(Data);
        }

        public void ApplyDataCollectionToDataTable()
        {
            ConvertToDataTable<PersonTableModel>();
        }

        /// <summary>
        /// Hidden from the property grid. The setter replaces the whole collection and raises
        /// Changed; adding or removing items raises only the ObservableCollection's own
        /// notifications.
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<PersonTableModel> Data
        {
            get => _Data;
            set
            {
                _Data = value;
                Changed( nameof( Data ) );
            }
        }


        [Category("Aktionen")]
        [DisplayName("Text Hinzufügen-Schaltfläche")]
        [Description("Gibt an, welcher Text auf der Hinzufügen-Schaltfläche und im Kontextmenü steht.")]
        [DefaultValue("Person(en) hinzufügen")]
        public override string AddButtonCaption
        {
            get => _AddButtonCaption;
            set
            {
                _AddButtonCaption = value;
                Changed(nameof(AddButtonCaption));
            }
        }

        [Category("Aktionen")]
        [DisplayName("Text Entfernen-Schaltfläche")]
        [Description("Gibt an, welcher Text auf der Entfernen-Schaltfläche und im Kontextmenü steht.")]
        [DefaultValue("Auswahl entfernen")]
        public override string RemoveButtonCaption
        {
            get => _RemoveButtonCaption;
            set
            {
                _RemoveButtonCaption = value;
                Changed(nameof(RemoveButtonCaption));
            }
        }
        /// <summary>
        /// Built in the constructor of every instance, including instances that XmlSerializer
        /// creates, and excluded from XML output by XmlIgnore.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<ToolBase> PredefinedTools { get; }
        /// <summary>
        /// Caption starts equal to FieldName. The child tools come from the new instance's own
        /// constructor, not from this instance.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            PersonTableTool personTableTool = new PersonTableTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
            // ToArray takes a snapshot of the predefined tools. They are the objects the new
            // instance created and have the new instance as Parent.
            foreach (var tool in personTableTool.PredefinedTools.ToArray())
            {
                personTableTool.Tools.Add(tool);
            }
            return personTableTool;
        }
    }
}
