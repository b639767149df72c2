/*
 * Defines a designer tool for a field that stores an employee as an integer ID and shows the
 * person's name, formatted by the NameFormat property. ValueToDisplayText resolves the ID against
 * employees visible to the current client. GetCustomDataAttribute adds a join and a name column
 * for generated SQL. CreateToken loads token data for the stored ID before returning it.
 * CreateInstance produces copies bound to a field name and parent. The SQL column and the
 * in-memory text are built separately, so a change to one does not carry over to the other.
 */
using Raldero.Types;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Produkte;
using Priletra.life.Tokens.Techdaten;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    public class MitarbeiterTool : TextboxWithChoosingTool, IToolSupportsNameFormatting, ISupportsTokenTool
    {
        public MitarbeiterTool()
        {
            // The stored value is an SQL int named Value, which holds the employee ID read back by
            // ValueToDisplayText and CreateToken.
            _SqlMapping = new SqlFieldDescription[] { new SqlFieldDescription(SqlDbType.Int, "", "", "Value") };
        }

        public override DateTime _CreationTime => DateTime.Parse( "2016-07-13" );

        public override string _Description => "Auswahl eines Mitarbeiters";

        public override string _Name => "Mitarbeiterfeld";

        public override string _TypeName => "MitarbeiterTool";

        public override string ToolboxName => "Mitarbeiter-Auswahl";

        public override string ToolboxToolTip => this._Description ;

        public override string ToolboxGroupName => "Vorlagen";

        public override TextboxWithChoosing.ContentModes ContentMode => TextboxWithChoosing.ContentModes.Mitarbeiter;


        private SqlFieldDescription[] _SqlMapping;

        public override SqlFieldDescription[] SqlMapping
        {
            get { return _SqlMapping; }
            // Setting through the property raises Changed; the constructor assigns the field
            // directly, so no notification fires during construction.
            set { _SqlMapping = value; Changed(nameof(SqlMapping)); }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon => Listings.Icons[nameof(MitarbeiterTool)];


        [Browsable(false)]
        [XmlIgnore]
        public override bool UseDisplayText => true;

        string _displayText;

        [Browsable(false)]
        [XmlIgnore]
        public override string DisplayText { get => _displayText; set => _displayText = value; }

        /// <summary>
        /// The default is last name, then first name, and applies until the property grid or
        /// deserialization sets another format.
        /// </summary>
        data.ValueTypeClasses.NameType.NameFormat _nameFormat = data.ValueTypeClasses.NameType.NameFormat.NachnameVorname;

        [DisplayName( "Name-Format" )]
        [Category( "Allgemein" )]
        [Description( "Die Ausgabeformatierung des Personennamens." )]
        public data.ValueTypeClasses.NameType.NameFormat NameFormat { get => _nameFormat; set => _nameFormat = value; }


        public override string ValueToDisplayText(object value)
        {

            // Only a boxed int is looked up; null and other types return null.
            if (value is int intVal)
            {

                using var db = ConnectionManager.NewDataContext(nameof(ValueToDisplayText));
                // An employee matches only when it belongs to the current client or grants that
                // client an access right, has a linked user, and is not deleted. Archived
                // employees are not excluded here.
                var result = db.Mitarbeiter.Where(x => x.ID == intVal && (x.MandantID == IdentityManager.ClientId || x.AccessRights.Any(y => y.ID == IdentityManager.ClientId)) && x.User != null && x.TechDaten.Geloescht == false).Select(x => x.Name).FirstOrDefault();
                // The name is formatted with the current NameFormat, and the null-conditional
                // returns null when no employee matched.
                return result?.ToString( NameFormat);
            }
            return null;
        }


        internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {

            // The alias follows table#field#Join, e.g. Auftrag#Bearbeiter#Join, and the join skips
            // deleted persons while leaving the outer row in place.
            string strJoin = $@"LEFT OUTER JOIN QBASE.PersonenBase AS {tablename}#{field}#Join ON {tablename}#{field}#Join.ID = {tablename}.{field} AND {tablename}#{field}#Join.TechDatenGeloescht = 0 ";

            // SQLField concatenates the alias's last-name column, a comma and space, and the
            // first-name column, e.g. Auftrag#Bearbeiter#Join.NameNachname + ', ' +
            // Auftrag#Bearbeiter#Join.NameVorname, independent of NameFormat. Joins must not be
            // null.
            return new CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = Joins.Concat(new[] { strJoin }).ToArray(),
                SQLField = tablename + "#" + field + $"#Join.NameNachname + ', ' + {tablename}#{field}#Join.NameVorname"
            };
        }
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            var xTextblock = new MitarbeiterTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };

            return xTextblock;
        }


        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            var model = new Raldero.Tokens.TokenModel.MitarbeiterToken(Tokenizer);
            // Without an int Value the token model is handed on unloaded. The load runs on a pool
            // thread and is waited on, which blocks the caller until it finishes.
            if (this.Value is int intVal)
            {
                Task.Run(async () => await model.LoadData(intVal)).Wait();
            }
            return base.createToken(model);
        }
    }
}
