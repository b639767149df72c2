/*
 * Turns the selection field into a fixed list: the constructor fills Items with the sorted
 * Bezeichnung of each Listings.Fachverbände entry. The Items override hides that list from the
 * property grid and XML, so it is rebuilt on construction rather than edited or stored. The tool
 * keeps its own SqlMapping array and otherwise changes only names, toolbox group and icon key.
 */
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    public class FachverbändeComboBoxTool : ComboBoxTool
    {
        /// <summary>
        /// Separate from the base class's private field. The SqlMapping override reads and writes
        /// only this one, so the array built by the base constructor is not what this tool reports.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping;
        public override DateTime _CreationTime
        {
            get
            {
                return DateTime.Parse("2016-07-13");
            }
        }

        public override string _Description
        {
            get
            {
                return "Enthält eine Liste der deutschen Sport-Fachverbände.";
            }
        }

        public override string _Name
        {
            get
            {
                return "FachverbaendeAuswahlfeld";
            }
        }

        public override string _TypeName
        {
            get
            {
                return "FachverbändeComboBoxTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Fachverbände-Auswahl";
            }
        }

        public override string ToolboxToolTip
        {
            get
            {
                return _Description;
            }
        }

        public override string ToolboxGroupName
        {
            get
            {
                return "Vorlagen";
            }
        }

        public override SqlFieldDescription[] SqlMapping
        {
            get
            {
                return _SqlMapping;
            }

            set
            {
                _SqlMapping = value;

                Changed(nameof(SqlMapping));
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public override SimpleStringCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon
        {
            get
            {
                return Listings.Icons["FachverbändeTool"];
            }
        }

        #region Interface

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            // Each new instance runs the constructor, so it gets its own freshly filled Items
            // list.
            return new FachverbändeComboBoxTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
        }

        private void InitializeItemsSource()
        {
            // OrderBy uses the default string comparer, which sorts by the current culture.
            // ToArray collects the sorted names before the first Add.
            foreach (string fachverband in Listings.Fachverbände.Select(x => x.Bezeichnung).OrderBy(x => x).ToArray())
                Items.Add(fachverband);
        }

        public FachverbändeComboBoxTool()
        {
            // Replaces the base mapping with one that also passes 500 as a final argument. The
            // base constructor has already run, so Items exists when InitializeItemsSource adds to
            // it.
            _SqlMapping = new[] {new SqlFieldDescription(SqlDbType.NVarChar,
                        "",
                        "",
                        "Value",
                        500)};

            InitializeItemsSource();
        }
        #endregion Interface
    }
}
