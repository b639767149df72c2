/*
 * Turns the selection field into a list of entries from Länder, whose names the constructor sorts
 * into Items, hidden from the property grid and XML. CreateToken maps the chosen text back to a
 * Länder entry. A case-insensitive name match yields a LandToken carrying that entry's ID, and
 * anything else falls back to plain text. The tool keeps its own SqlMapping array and passes 255
 * as its final argument.
 */
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    public class LänderComboBoxTool : ComboBoxTool, ISupportsTokenTool
    {
        /// <summary>
        /// Distinct from the base class's private field. The SqlMapping override uses only this
        /// array.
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
                return "Enthält eine Liste aller Länder und dient der Auswahl eines Landes, z.B. \"Herkunftsland\".";
            }
        }

        public override string _Name
        {
            get
            {
                return "LaenderAuswahlfeld";
            }
        }

        public override string _TypeName
        {
            get
            {
                return "LänderComboBoxTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Länder-Auswahl";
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
                return Listings.Icons["LänderTool"];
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
            // The constructor of each new instance refills Items, so tools created from the
            // toolbox never share a list.
            return new LänderComboBoxTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
        }

        /// <summary>
        /// Has the same parameters as ComboBoxTool.CreateToken but a different return type, so it
        /// hides that method and is what runs through a LänderComboBoxTool reference.
        /// </summary>
        public ISupportsListToken CreateToken(Tokenizer Tokenizer)
        {
            // A null Value gives an empty-text token, whereas the base version passes null to
            // TextToken.
            if (Value == null) return new TextToken(string.Empty);

            // string.Compare with ignoreCase true compares under the current culture, so a stored
            // "abc" matches an entry named "ABC". If names repeat, the first match wins.
            var first = Länder.FirstOrDefault(x => string.Compare(x.Name, Value.ToString(), true) == 0);

            // Text with no matching entry, such as free input when IsEditable is on, is kept as
            // plain text instead of being dropped.
            if (first == null) return new TextToken(Value.ToString());

            return new LandToken(Tokenizer, first.ID);
        }

        private void InitializeItemsSource()
        {
            // Names are sorted with the current culture's comparer and collected by ToArray before
            // being added.
            foreach (string land in Länder.Select(x => x.Name).OrderBy(x => x).ToArray())
                Items.Add(land);
        }

        public LänderComboBoxTool()
        {
            // Set after the base constructor, which has already created Items, and before the list
            // is filled. The final argument here is 255.
            _SqlMapping = new[] {new SqlFieldDescription(SqlDbType.NVarChar,
                        "",
                        "",
                        "Value",
                        255)};

            InitializeItemsSource();
        }

        #endregion Interface
    }
}
