/*
 * Defines a designer tool for a field that stores a contact as an integer ID and shows the
 * contact's name instead of the number. ValueToDisplayText turns a stored ID into the display name
 * by querying the contacts. GetCustomDataAttribute supplies the SQL join and column that produce a
 * name in generated queries. CreateToken builds a token whose data is loaded before it returns.
 * CreateInstance yields new copies bound to a field name and a parent container.
 */
using Raldero.Types;
using Priletra.life.Enumerations;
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
    public class KontaktTool : TextboxWithChoosingTool, ISupportsTokenTool
    {
        public KontaktTool()
        {
            // The single mapping stores the field as an SQL int named Value, which matches the
            // integer ID that ValueToDisplayText and CreateToken expect.
            _SqlMapping = new SqlFieldDescription[] { new SqlFieldDescription(SqlDbType.Int, "", "", "Value") };
        }

        public override DateTime _CreationTime => DateTime.Parse( "2016-07-13" );

        public override string _Description => "Auswahl eines Kontaktes";

        public override string _Name => "Kontaktfeld";

        public override string _TypeName => "KontaktTool";

        public override string ToolboxName => "Kontakt-Auswahl";

        public override string ToolboxToolTip => this._Description;

        public override string ToolboxGroupName => "Vorlagen";

        public override TextboxWithChoosing.ContentModes ContentMode => TextboxWithChoosing.ContentModes.Kontakt;


        private SqlFieldDescription[] _SqlMapping;

        public override SqlFieldDescription[] SqlMapping
        {
            get { return _SqlMapping; }
            // Assigning through the property raises Changed, while the constructor writes the
            // backing field directly, so no notification fires during construction.
            set { _SqlMapping = value; Changed(nameof(SqlMapping)); }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon => Listings.Icons[nameof(KontaktTool)];


        [Browsable( false )]
        [XmlIgnore ]
        public override bool UseDisplayText => true;


        string _displayText;

        [Browsable( false )]
        [XmlIgnore ]
        public override string DisplayText { get => _displayText; set => _displayText = value; }
        
        public override string ValueToDisplayText(object value)
        {

            // Only a boxed int is resolved; null or any other type, even a long, returns null. A
            // contact that is missing, deleted or archived also gives null through FirstOrDefault.
            if (value is int intVal)
            {

                // A new data context is created for each call and disposed when the enclosing
                // block ends.
                using var db = ConnectionManager.NewDataContext(nameof(ValueToDisplayText));
                return db.Kontakte.Where(x => x.ID == intVal && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false).Select(x => x.Anzeigename).FirstOrDefault();
            }
            return null;
        }


        internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {

            // The alias is built from table name, field and Join, joined by #: table Vertrag and
            // field Kunde give Vertrag#Kunde#Join. Distinct fields on one table therefore get
            // distinct aliases. The outer join keeps rows with no matching live row, and their
            // display column is then null.
            string strJoin = $@"LEFT OUTER JOIN QBASE.FirmenBase AS {tablename}#{field}#Join ON {tablename}#{field}#Join.ID = {tablename}.{field} AND {tablename}#{field}#Join.TechDatenGeloescht = 0 AND {tablename}#{field}#Join.TechDatenArchiviert = 0 ";

            // Joins must not be null; the new join is appended after the joins already collected.
            return new CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = Joins.Concat(new[] { strJoin }).ToArray(),
                SQLField = tablename + "#" + field + "#Join.Anzeigename"
            };
        }
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            var xTextblock = new KontaktTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };

            return xTextblock;
        }


        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            var model = new Raldero.Tokens.TokenModel.KontaktToken(Tokenizer);
            // Without an int Value the token model is passed on without loaded data. The
            // asynchronous load runs on a pool thread and is waited on, so the caller blocks until
            // the model is filled.
            if( this.Value is int intVal)
            {
                Task.Run( async () => await model.LoadData( intVal ) ).Wait();
            }

            return base.createToken(model);
        }
    }
}
