/*
 * Lets a form configurator place a field that stores an order ID as an int in one Int column and
 * shows the order's Anzeigename instead of the number. ValueToDisplayText resolves the ID through
 * a short-lived data context. GetCustomDataAttribute emits a SQL join with the same Geloescht and
 * Archiviert filters, so edited values and report columns resolve to the same text. CreateInstance
 * makes fresh copies bound to a field, and CreateToken loads the order into a token before passing
 * it to createToken.
 */
#nullable enable

using Ql.Base.Attributes;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life.Controls;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Security;
using System.Windows;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    /// <summary>
    /// Stellt ein Auswahl-Tool für Aufträge zur Verfügung.
    /// </summary>
    public class AuftragTool : TextboxWithChoosingTool, ISupportsTokenTool
    {
        private SqlFieldDescription[]? _SqlMapping;
        private string? _DisplayText;

        /// <summary>
        /// Erstellt eine neue Instanz des AuftragTool-Tools.
        /// </summary>
        public AuftragTool()
        {
            // The mapping is assigned to the field directly, so constructing the tool does not
            // call Changed().
            _SqlMapping = [new SqlFieldDescription(System.Data.SqlDbType.Int, "", "", "Value", 0)];
        }

        public override DateTime _CreationTime => DateTime.Parse(@"2017-08-28");
        public override string _Description => "Auswahl eines Auftrags";
        public override string _Name => "Auftragfeld";
        public override string _TypeName => "AuftragTool";
        public override string ToolboxName => "Auftrag-Auswahl";
        public override string ToolboxToolTip => _Description;
        public override string ToolboxGroupName => "Vorlagen";
        public override TextboxWithChoosing.ContentModes ContentMode => TextboxWithChoosing.ContentModes.Massnahme;

        public override SqlFieldDescription[]? SqlMapping
        {
            get { return _SqlMapping; }
            // Storing a new mapping calls Changed(); DisplayText below has no such call.
            set { _SqlMapping = value; Changed(); }
        }

        public override Tuple<DataTemplate, DataTemplate>? Icon => Listings.Icons["AuftragTool"];

        [Browsable(false), XmlIgnore]
        public override bool UseDisplayText => true;

        [Browsable(false)]
        [XmlIgnore]
        public override string? DisplayText { get => _DisplayText; set => _DisplayText = value; }

        public override string? ValueToDisplayText(object? value)
        {
            // Any value that is not a boxed int, null included, skips the database and yields
            // null.
            if (value is int IntegralValue)
            {
                using var Database = ConnectionManager.NewDataContext();
                // FirstOrDefault runs the query before the context is disposed; a missing ID or a
                // row flagged Geloescht or Archiviert gives null rather than an exception.
                return Database.Auftraege.Where(x => x.ID == IntegralValue && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false).Select(x => x.Anzeigename).FirstOrDefault();
            }
            return null;
        }

        internal override Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {
            // The alias is built from table and field: tablename "T" and field "F" give alias
            // T#F#Join, joined on T#F#Join.ID = T.F. Because it is an outer join, rows of T whose
            // order is missing or filtered out are kept, with a null display column.
            var Join = $"LEFT OUTER JOIN QBASE.Auftraege AS {tablename}#{field}#Join " +
                $"ON {tablename}#{field}#Join.ID = {tablename}.{field} " +
                $"AND {tablename}#{field}#Join.TechDatenGeloescht = 0 " +
                $"AND {tablename}#{field}#Join.TechDatenArchiviert = 0 ";

            return new Raldero.Types.CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = [.. Joins, Join],
                SQLField = tablename + "#" + field + "#Join.Anzeigename"
            };
        }

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            return new AuftragTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            var AT = new AufträgeToken(Tokenizer);
            if (Value is int IntegralValue)
                Task.Run(async () => await AT.LoadData(IntegralValue)).Wait();
            return createToken(AT);
        }
    }
}
