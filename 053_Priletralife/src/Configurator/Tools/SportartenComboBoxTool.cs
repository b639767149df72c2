/*
 * Turns the selection field into a fixed list whose entries are the sorted Bezeichnung values of
 * Listings.Sportarten, added once by the constructor. Items is overridden getter-only, hidden from
 * the property grid and from XML, so the list is neither edited in the designer nor stored. The
 * tool keeps its own SqlMapping array, and its remaining overrides change only names, toolbox
 * group and icon key.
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
    public class SportartenComboBoxTool : ComboBoxTool
    {
        /// <summary>
        /// Independent of the base class's private field; the SqlMapping override below reads and
        /// writes only this array.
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
                return "Auswahl von Sportarten (nach DOSB), z.B. \"Lieblingssportart\"";
            }
        }

        public override string _Name
        {
            get
            {
                return "Sportartenauswahlfeld";
            }
        }

        public override string _TypeName
        {
            get
            {
                return "SportartenComboBoxTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Sportarten-Auswahl";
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

        public override Tuple<DataTemplate, DataTemplate> Icon
        {
            get
            {
                return Listings.Icons["SportartenTool"];
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public override SimpleStringCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        #region Interface

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            // A new tool runs the constructor and so fills its own Items list; nothing from this
            // instance is carried over.
            return new SportartenComboBoxTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
        }

        private void InitializeItemsSource()
        {
            // Sorting uses the current culture through the default string comparer, and ToArray
            // completes it before the first Add.
            foreach (string sportart in Listings.Sportarten.Select(x => x.Bezeichnung).OrderBy(x => x).ToArray())
                Items.Add(sportart);
        }

        public SportartenComboBoxTool()
        {
            // Like the base mapping but with 500 as a final argument. The base constructor has
            // already created Items, so the list can be filled right after.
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
