/*
 * Defines a form field tool that stores plain text in one NVarChar column and shows it unchanged,
 * with ContentMode set to Tätigkeit. Its token for templates is a TextToken that carries the same
 * text.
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
    [XmlType("Taetigkeit")]
    public class TätigkeitTool : TextboxWithChoosingTool, ISupportsTokenTool {
        /// <summary>
        /// Own copy that shadows the base field of the same name. The SqlMapping override reads
        /// this copy, which holds the same single NVarChar column as the base default.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping;

        [NonSerialized]
        private string _DisplayText;

        public TätigkeitTool() {
            _SqlMapping = new SqlFieldDescription[]{new SqlFieldDescription(System.Data.SqlDbType.NVarChar, "", "", "Value", 0)};
        }

        public override DateTime _CreationTime {
            get {
                return DateTime.Parse("2016-07-18");
            }
        }

        public override string _Description {
            get {
                return "Auswahl eines Berufes bzw. einer Tätigkeit aus dem Berufekatalog.";
            }
        }

        public override string _Name {
            get {
                return "Tätigkeitsfeld";
            }
        }

        public override string _TypeName {
            get {
                return "TätigkeitTool";
            }
        }

        public override string ToolboxName {
            get {
                return "Beruf-Auswahl";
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
                return TextboxWithChoosing.ContentModes.Tätigkeit;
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
                return Listings.Icons["TätigkeitTool"];
            }
        }

        [Browsable(false), XmlIgnore]
        public override bool UseDisplayText {
            // False, unlike TeilnehmerTool and WirtschaftszweigTool, which fits ValueToDisplayText
            // below returning only the stored text.
            get {
                return false;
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

        /// <summary>
        /// No lookup takes place: null stays null and anything else returns its ToString form, so
        /// the stored text and the displayed text are identical.
        /// </summary>
        public override string ValueToDisplayText(object value) {
            if (value == null) {
                return null;
            }
            return value.ToString();
        }

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent) {
            return new TätigkeitTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer) {
            // A null Value gives a TextToken with null text, because ?. short-circuits before
            // ToString.
            return createToken(new Raldero.Tokens.TokenModel.TextToken(Value?.ToString()));
        }
    }
}
