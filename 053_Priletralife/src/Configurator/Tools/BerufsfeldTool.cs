/*
 * Lets a form configurator place a field that stores a Berufsfeld ID as an int and shows its
 * Bezeichnung. Display text is resolved from the in-memory Listings.Berufsfelder collection,
 * whereas reports get the text through a SQL join built in GetCustomDataAttribute. CreateInstance
 * yields fresh copies bound to a field, and CreateToken fills a BerufsfeldToken synchronously
 * before wrapping it.
 */
#nullable enable

using Ql.Base.Attributes;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life.Controls;
using Priletra.life.Enumerations;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    /// <summary>
    /// Stellt ein Auswahl-Tool für Berufsfeld zur Verfügung.
    /// </summary>
    public class BerufsfeldTool : TextboxWithChoosingTool, ISupportsTokenTool
    {
        private SqlFieldDescription[]? _SqlMapping;
        private string? _DisplayText;

        /// <summary>
        /// Erstellt eine neue Instanz des BerufsfeldTool-Tools.
        /// </summary>
        public BerufsfeldTool()
        {
            // Written to the field directly, so the constructor does not call Changed(); only the
            // SqlMapping setter does.
            _SqlMapping = [new SqlFieldDescription(System.Data.SqlDbType.Int, "", "", "Value", 0)];
        }

        public override DateTime _CreationTime => DateTime.Parse(@"2016-07-14");
        public override string _Description => "Auswahl eines Berufsfelds";
        public override string _Name => "Berufsfeld";
        public override string _TypeName => "BerufsfeldTool";
        public override string ToolboxName => "Berufsfeld-Auswahl";
        public override string ToolboxToolTip => _Description;
        public override string ToolboxGroupName => "Vorlagen";
        public override TextboxWithChoosing.ContentModes ContentMode => TextboxWithChoosing.ContentModes.Berufsfelder;

        public override SqlFieldDescription[]? SqlMapping
        {
            get { return _SqlMapping; }
            set { _SqlMapping = value; Changed(); }
        }

        public override Tuple<DataTemplate, DataTemplate>? Icon => Listings.Icons["BerufsfeldTool"];

        [Browsable(false), XmlIgnore]
        public override bool UseDisplayText => true;

        [Browsable(false)]
        [XmlIgnore]
        public override string? DisplayText { get => _DisplayText; set => _DisplayText = value; }

        public override string? ValueToDisplayText(object? value)
        {
            // Non-int values, null included, give null.
            if (value is int intVal)
            {
                // No data context is opened and no Geloescht check is made here; the result
                // depends only on what Listings.Berufsfelder holds, and an unknown ID gives null.
                return Listings.Berufsfelder.Where(x => x.ID == intVal).Select(x => x.Bezeichnung).FirstOrDefault();
            }
            return null;
        }

        internal override Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {
            // The join filters only on TechDatenGeloescht; for tablename "T" and field "F" it
            // reads T#F#Join joined on T#F#Join.ID = T.F, and the select column becomes
            // T#F#Join.Bezeichnung.
            var Join =
                $"LEFT OUTER JOIN ZALLELIO.Berufsfelder AS {tablename}#{field}#Join " +
                $"ON {tablename}#{field}#Join.ID = {tablename}.{field} AND {tablename}#{field}#Join.TechDatenGeloescht = 0 ";

            return new Raldero.Types.CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = [.. Joins, Join],
                SQLField = tablename + "#" + field + "#Join.Bezeichnung"
            };
        }

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            // Caption starts out equal to the field name; other settings come from the
            // constructor.
            return new BerufsfeldTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            var AT = new BerufsfeldToken(Tokenizer);
            if (Value is int IntegralValue)
                Task.Run(async () => await AT.LoadData(IntegralValue)).Wait();
            return createToken(AT);
        }
    }
}
