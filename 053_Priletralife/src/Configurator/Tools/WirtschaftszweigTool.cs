/*
 * Defines a form field tool that stores a code as text in one NVarChar column and displays the
 * long title found for that code in Listings.Wirtschaftszweige. The code-to-name step happens in
 * two places: ValueToDisplayText looks it up in memory, while GetCustomDataAttribute selects the
 * raw column and attaches Wz2008CodeToNameConverter for generated queries. CreateToken passes the
 * raw code to a WirtschaftszweigToken.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Xml.Serialization;
using Priletra.life.Enumerations;
using Priletra.life.Types;
using Raldero.Tokens;

namespace Priletra.life.Configurator.Tools {
    [Serializable]
    [XmlType("Wirtschaftszweig")]
    public class WirtschaftszweigTool : TextboxWithChoosingTool, ISupportsTokenTool {
        /// <summary>
        /// Own copy that shadows the base field of the same name; the SqlMapping override reads
        /// only this one.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping;

        [NonSerialized]
        private string _DisplayText;

        public WirtschaftszweigTool() {
            _SqlMapping = new SqlFieldDescription[]{
                new SqlFieldDescription(System.Data.SqlDbType.NVarChar, "", "", "Value", 0)
            };
        }

        public override DateTime _CreationTime {
            get {
                return DateTime.Parse("2016-07-13");
            }
        }

        public override string _Description {
            get {
                return "Auswahl eines Wirtschaftszweigs";
            }
        }

        public override string _Name {
            get {
                return "Wirtschaftszweigfeld";
            }
        }

        public override string _TypeName {
            get {
                return "WirtschaftszweigTool";
            }
        }

        public override string ToolboxName {
            get {
                return "Wirtschaftszweig-Auswahl";
            }
        }

        public override string ToolboxToolTip {
            get {
                return this._Description;
            }
        }

        public override string ToolboxGroupName {
            get {
                return "Vorlagen";
            }
        }

        public override TextboxWithChoosing.ContentModes ContentMode {
            get {
                return TextboxWithChoosing.ContentModes.Wirtschaftszweig;
            }
        }

        public override SqlFieldDescription[] SqlMapping {
            get {
                return _SqlMapping;
            }
            set {
                _SqlMapping = value;
                Changed("SqlMapping");
            }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon {
            get {
                return Listings.Icons["WirtschaftszweigTool"];
            }
        }

        [Browsable(false), XmlIgnore]
        public override bool UseDisplayText {
            get {
                return true;
            }
        }

        [Browsable(false), XmlIgnore]
        public override string DisplayText {
            get {
                return _DisplayText;
            }
            set {
                _DisplayText = value;
            }
        }

        public override string ValueToDisplayText(object value) {
            // The whitespace check runs first, so blank values never reach the dictionary. A known
            // code returns its Langtitel, while an unknown code "X" falls through and returns "X",
            // and "" also comes back as "".
            if (!string.IsNullOrWhiteSpace(value?.ToString()) && Listings.Wirtschaftszweige.ContainsKey(value.ToString())) {
                return Listings.Wirtschaftszweige[value.ToString()].Langtitel;
            }
            // Reached only when the lookup did not apply. It keeps null distinct from an empty
            // string.
            if (value == null) {
                return null;
            }
            return value.ToString();
        }

        internal override Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie) {
            // Unlike TeilnehmerTool, this adds no join. The caller's Joins array is passed on as
            // the same reference, and SQLField is simply tablename#field, so the readable name
            // comes from the converter, not from SQL.
            return new Raldero.Types.CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = Joins,
                SQLField = tablename + "#" + field,
                Converter = Priletra.life.ValueConverter.Wz2008CodeToNameConverter.Instance
            };
        }

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent) {
            return new WirtschaftszweigTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer) {
            // A null Value passes a null code to the token.
            return createToken(new Raldero.Tokens.TokenModel.WirtschaftszweigToken(Tokenizer, Value?.ToString()));
        }
    }
}
