/*
 * Defines a form field tool whose stored value is an integer record ID, typed Int in its SQL
 * mapping, and whose visible text is the matching name from the Teilnehmer table.
 * ValueToDisplayText resolves the ID when it is displayed, through its own data context.
 * GetCustomDataAttribute builds the equivalent LEFT OUTER JOIN for generated queries. CreateToken
 * loads a PersonenToken for the same ID. NameFormat shapes only the display-time name, while the
 * SQL projection uses its own fixed order.
 */
using System;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.data;
using Priletra.life.Types;
using Raldero.Tokens;

namespace Priletra.life.Configurator.Tools {
    [Serializable()]
    [XmlType("Teilnehmer")]
    public class TeilnehmerTool : TextboxWithChoosingTool, IToolSupportsNameFormatting, ISupportsTokenTool {
        /// <summary>
        /// Separate from the base class's private field of the same name. The base constructor
        /// first fills its own copy with an NVarChar column, then this constructor sets this copy
        /// to Int, and the SqlMapping override below reads only this copy.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping;

        [NonSerialized]
        private string _DisplayText;

        [NonSerialized]
        private Priletra.life.data.ValueTypeClasses.NameType.NameFormat _NameFormat = Priletra.life.data.ValueTypeClasses.NameType.NameFormat.VornameNachname;

        public TeilnehmerTool() {
            _SqlMapping = new SqlFieldDescription[] {
                    new SqlFieldDescription(System.Data.SqlDbType.Int, "", "", "Value", 0)
                };
        }

        public override System.DateTime _CreationTime {
            get {
                return DateTime.Parse("2017-08-28");
            }
        }

        public override string _Description {
            get {
                return "Auswahl eines Teilnehmers";
            }
        }

        public override string _Name {
            get {
                return "Teilnehmerfeld";
            }
        }

        public override string _TypeName {
            get {
                return "TeilnehmerTool";
            }
        }

        public override string ToolboxName {
            get {
                return "Teilnehmer-Auswahl";
            }
        }

        public override string ToolboxToolTip {
            get {
                return this._Description;
            }
        }

        public override string ToolboxGroupName {
            get {
                return "Tn-Dokumentation";
            }
        }

        public override TextboxWithChoosing.ContentModes ContentMode {
            get {
                return TextboxWithChoosing.ContentModes.Teilnehmer;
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
                return Priletra.life.Enumerations.Listings.Icons["TeilnehmerTool"];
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

        [DisplayName("Name-Format")]
        [Category("Allgemein")]
        [Description("Die Ausgabeformatierung des Personennamens.")]
        public Priletra.life.data.ValueTypeClasses.NameType.NameFormat NameFormat {
            get {
                return _NameFormat;
            }
            set {
                _NameFormat = value;
            }
        }

        /// <summary>
        /// Only a boxed int is resolved, so a long, a string such as "42" or null returns null.
        /// Each call opens and disposes its own data context, so each value costs one query.
        /// Deleted or archived rows are filtered out, so ID 42 on an archived record also returns
        /// null: FirstOrDefault gives null and ?. skips the formatting.
        /// </summary>
        public override string ValueToDisplayText(object value) {
            if (value is int) {
                var intVal = (int) value;
                using (var ctx = ConnectionManager.NewDataContext("ValueToDisplayText", null)) {
                    return (from x in ctx.Teilnehmer where x.ID == intVal && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false select x.Name).FirstOrDefault()?.ToString(NameFormat);
                }
            }
            else
                return null;
        }

        internal override Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie) {
            // With tablename T and field F the alias is T#F#Join, giving LEFT OUTER JOIN
            // QBASE.PersonenBase AS T#F#Join ON T#F#Join.ID = T.F plus the not-deleted and
            // not-archived conditions. The outer join keeps rows of T that have no matching
            // person.
            var RealJoin = $"LEFT OUTER JOIN QBASE.PersonenBase AS {tablename + "#" + field + "#Join"} ON {tablename + "#" + field + "#Join"}.ID = {tablename}.{field} AND {tablename + "#" + field + "#Join"}.TechDatenGeloescht = 0 AND {tablename + "#" + field + "#Join"}.TechDatenArchiviert = 0 ";
            return new Raldero.Types.CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = Joins.Concat(new string[] { RealJoin }).ToArray(),
                SQLField = $"{tablename + "#" + field + "#Join"}.NameNachname + ', ' + {tablename + "#" + field + "#Join"}.NameVorname"
            };
        }

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent) {
            return new TeilnehmerTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer) {
            Raldero.Tokens.TokenModel.PersonenToken AT = new Raldero.Tokens.TokenModel.PersonenToken(Tokenizer);
            // Only an int Value loads data; any other Value yields a token without loaded data.
            // LoadData runs on a thread-pool thread and Wait blocks the caller until it ends, so a
            // failure inside surfaces here as an AggregateException.
            if (Value is int intVal) {
                System.Threading.Tasks.Task.Run(async () => await AT.LoadData(intVal)).Wait();
            }
            return createToken(AT);
        }
    }
}
