/*
 * Turns the selection field into a fixed list built from the Name of each
 * Listings.Staatsangehörigkeiten entry. The constructor sorts the names into Items, and the Items
 * override hides the list from the property grid and from XML, so every instance rebuilds it. The
 * tool has its own SqlMapping array, exposed through its SqlMapping override, and otherwise
 * differs from ComboBoxTool only in names, toolbox group and icon.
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
    public class NationalitätenComboBoxTool : ComboBoxTool
    {
        /// <summary>
        /// Not the same field as the base class's private _SqlMapping. Only this array is read or
        /// replaced through the override below.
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
                return "Auswahl einer Nationalität, z.B. \"Nationalität des Vaters\"";
            }
        }

        public override string _Name
        {
            get
            {
                return "NationalitaetenAuswahlfeld";
            }
        }

        public override string _TypeName
        {
            get
            {
                return "NationalitätenComboBoxTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Nationalitäten-Auswahl";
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
                return Listings.Icons["NationalitätenTool"];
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
            // Goes through the constructor, so the new tool's Items are filled anew rather than
            // copied from this one.
            return new NationalitätenComboBoxTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
        }

        private void InitializeItemsSource()
        {
            // The default comparer sorts the names culture-sensitively, and ToArray finishes the
            // sort before any Add runs.
            foreach (string nation in Listings.Staatsangehörigkeiten.Select(x => x.Name).OrderBy(x => x).ToArray())
                Items.Add(nation);
        }

        public NationalitätenComboBoxTool()
        {
            // This mapping passes 100 as an extra final argument. It is assigned after the base
            // constructor, so Items is already in place for InitializeItemsSource.
            _SqlMapping = new[] {new SqlFieldDescription(SqlDbType.NVarChar,
                        "",
                        "",
                        "Value",
                        100)};

            InitializeItemsSource();
        }
        #endregion Interface
    }
}
