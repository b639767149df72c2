/*
 * Defines a designer tool for a field that stores a product as an integer ID and shows the
 * product's designation. ValueToDisplayText resolves the ID through the product manager, using a
 * reference date taken from the parent page, so the name shown depends on which product version is
 * valid on that date. GetCustomDataAttribute provides the SQL join and column for generated
 * queries. CreateToken builds a token whose data is loaded for the stored ID before it returns.
 * CreateInstance creates copies bound to a field name and parent container.
 */
using Raldero.Types;
using Priletra.bamf.inge;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Interfaces;
using Priletra.life.Managers.Produkte;
using Priletra.life.Model;
using Priletra.life.Persistence;
using Priletra.life.Tokens.PageModel;
using Priletra.life.Tokens.Techdaten;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    public class ProduktTool : TextboxWithChoosingTool, ISupportsTokenTool
    {
        public ProduktTool()
        {
            // The field is stored as an SQL int named Value, holding the product ID that
            // ValueToDisplayText and CreateToken read.
            _SqlMapping = new SqlFieldDescription[] { new SqlFieldDescription(SqlDbType.Int, "", "", "Value") };
        }

        public override DateTime _CreationTime => DateTime.Parse( "2016-07-13" );

        public override string _Description => "Auswahl eines Produkts";

        public override string _Name => "Produktfeld";

        public override string _TypeName => "ProduktTool";

        public override string ToolboxName => "Produkt-Auswahl";

        public override string ToolboxToolTip => this._Description;

        public override string ToolboxGroupName => "Vorlagen";

        public override TextboxWithChoosing.ContentModes ContentMode => TextboxWithChoosing.ContentModes.Produkt;


        private SqlFieldDescription[] _SqlMapping;

        public override SqlFieldDescription[] SqlMapping
        {
            get { return _SqlMapping; }
            // The setter raises Changed, while the constructor writes the field directly, so
            // construction sends no notification.
            set { _SqlMapping = value; Changed( nameof( SqlMapping ) ); }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon => Listings.Icons[nameof( ProduktTool )];


        [Browsable (false)]
        [XmlIgnore ]
        public override bool UseDisplayText => true;


        string _displayText;

        [Browsable (false)]
        [XmlIgnore ]
        public override string DisplayText { get => _displayText; set => _displayText = value; }

        public override string ValueToDisplayText(object value)
        {

            // Only a boxed int is resolved; null or another type returns null.
            if (value is int intVal)
            {
                // When the parent is not a CustomPageModel, including when it is null, the
                // reference date falls back to today's date with no time part. Otherwise the page
                // supplies its own reference date.
                var currpage = this.Parent as CustomPageModel;
                var refDate = currpage is null ? DateTime.Now.Date : currpage.GetReferenceDate();
                // If no product is valid for the ID on that date, the null-conditional makes the
                // result null.
                return ProdukteManager.GetValidProduct(intVal, refDate)?.Bezeichnung;
            }
            return null;
        }

        internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {

            // The alias is table#field#Join, e.g. Angebot#Produkt#Join, and deleted products are
            // excluded by the join condition rather than by filtering the outer rows.
            string strJoin = $@"LEFT OUTER JOIN QBASE.Produkte AS {tablename}#{field}#Join ON {tablename}#{field}#Join.ID = {tablename}.{field} AND {tablename}#{field}#Join.TechDatenGeloescht = 0 ";
            
            // Joins must not be null; the product join is appended to the joins already collected,
            // and the display column is the alias's Bezeichnung.
            return new CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = Joins.Concat(new[] { strJoin }).ToArray(),
                SQLField = tablename + "#" + field + "#Join.Bezeichnung"
            };
        }
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            var xTextblock = new ProduktTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };

            return xTextblock;
        }


        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            var model = new Raldero.Tokens.TokenModel.ProduktToken(Tokenizer);
            // With no int Value the token model is passed on without loaded data. The load runs on
            // a pool thread and is waited on, so this call blocks until it completes.
            if (this.Value is int intVal)
            {
                Task.Run(async () => await model.LoadData(intVal)).Wait();
            }

            return base.createToken(model);
        }
    }
}
