/*
 * Turns the selection field into a fixed list made from the NameGerman of each Listings.Sprachen
 * entry. The constructor sorts these names into Items, and the Items override keeps the list out
 * of the property grid and out of XML, so each instance rebuilds it. The tool holds its own
 * SqlMapping array behind its SqlMapping override and otherwise changes only names, toolbox group
 * and icon key.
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
    public class SprachenComboBoxTool : ComboBoxTool
    {
        /// <summary>
        /// Separate from the base class's private _SqlMapping; the override below uses only this
        /// field.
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
                return "Auswahl von Sprachen, z.B. \"Erste Fremdsprache\"";
            }
        }

        public override string _Name
        {
            get
            {
                return "SprachenAuswahlfeld";
            }
        }

        public override string _TypeName
        {
            get
            {
                return "SprachenComboBoxTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Sprachen-Auswahl";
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
                return Listings.Icons["SprachenTool"];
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
            // Going through the constructor gives the new tool its own freshly filled Items rather
            // than a share of this one's.
            return new SprachenComboBoxTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
        }

        private void InitializeItemsSource()
        {
            // Names are ordered by the culture-sensitive default comparer and gathered by ToArray
            // before being added.
            foreach (string sprache in Listings.Sprachen.Select(x => x.NameGerman).OrderBy(x => x).ToArray())
                Items.Add(sprache);
        }

        public SprachenComboBoxTool()
        {
            // Passes 100 as a final argument, unlike the base mapping. The base constructor has
            // run, so Items exists when InitializeItemsSource is called.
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
