/*
 * Lets a form configurator place a field that stores a person's ID as an int and displays that
 * person's name. ValueToDisplayText looks the ID up through a data context, restricted to the
 * current client, and formats the result with the configurable NameFormat. GetCustomDataAttribute
 * emits a SQL join to PersonenBase for reports, whose column text is built in SQL and does not use
 * NameFormat. CreateInstance yields fresh copies bound to a field, and CreateToken fills a
 * BenutzerToken synchronously before wrapping it.
 */
#nullable enable

using Ql.Base.Attributes;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life.Controls;
using Priletra.life.data.ValueTypeClasses;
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
    /// Stellt ein Auswahl-Tool für Benutzer/Mitarbeiter zur Verfügung.
    /// </summary>
    public class BenutzerTool : TextboxWithChoosingTool, IToolSupportsNameFormatting, ISupportsTokenTool
    {
        private SqlFieldDescription[]? _SqlMapping;
        private string? _DisplayText;
        /// <summary>
        /// Defaults to NachnameVorname; only ValueToDisplayText reads it.
        /// </summary>
        private NameType.NameFormat _NameFormat = NameType.NameFormat.NachnameVorname;

        /// <summary>
        /// Erstellt eine neue Instanz des BenutzerTool-Tools.
        /// </summary>
        public BenutzerTool()
        {
            _SqlMapping = [new SqlFieldDescription(System.Data.SqlDbType.Int, "", "", "Value", 0)];
        }

        public override DateTime _CreationTime => DateTime.Parse(@"2016-07-13");
        public override string _Description => "Auswahl eines Benutzers";
        public override string _Name => "Benutzerfeld";
        public override string _TypeName => "BenutzerTool";
        public override string ToolboxName => "Benutzer-Auswahl";
        public override string ToolboxToolTip => _Description;
        public override string ToolboxGroupName => "Vorlagen";
        public override TextboxWithChoosing.ContentModes ContentMode => TextboxWithChoosing.ContentModes.Benutzer;

        [DisplayName("Name-Format")]
        [Category("Allgemein")]
        [Description("Die Ausgabeformatierung des Personennamens.")]
        public NameType.NameFormat NameFormat { get => _NameFormat; set => _NameFormat = value; }

        public override SqlFieldDescription[]? SqlMapping
        {
            get { return _SqlMapping; }
            // Replacing the mapping calls Changed(), while NameFormat and DisplayText are stored
            // without it.
            set { _SqlMapping = value; Changed(); }
        }

        public override Tuple<DataTemplate, DataTemplate>? Icon => Listings.Icons["BenutzerTool"];

        [Browsable(false), XmlIgnore]
        public override bool UseDisplayText => true;

        [Browsable(false)]
        [XmlIgnore]
        public override string? DisplayText { get => _DisplayText; set => _DisplayText = value; }

        public override string? ValueToDisplayText(object? value)
        {
            // Non-int values, null included, return null without opening a data context.
            if (value is int intVal)
            {
                using var Database = ConnectionManager.NewDataContext();
                // A person matches only if it belongs to the current client through MandantID or
                // lists that client among its AccessRights, has a User, and is not flagged
                // Geloescht. The Name found is formatted with NameFormat, and the null-conditional
                // call returns null when nothing matches.
                return Database.Mitarbeiter.Where(x => x.ID == intVal && (x.MandantID == IdentityManager.ClientId || x.AccessRights.Any(y => y.ID == IdentityManager.ClientId)) && x.User != null && x.TechDaten.Geloescht == false).Select(x => x.Name).FirstOrDefault()?.ToString(NameFormat);
            }
            return null;
        }

        internal override Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {
            // Unlike the lookup above, the join filters only on TechDatenGeloescht, so the client,
            // access-right and User conditions do not restrict report rows.
            var Join = $"LEFT OUTER JOIN QBASE.PersonenBase AS {tablename}#{field}#Join " +
                $"ON {tablename}#{field}#Join.ID = {tablename}.{field} " +
                $"AND {tablename}#{field}#Join.TechDatenGeloescht = 0 ";

            return new Raldero.Types.CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                JOIN = [.. Joins, Join],
                SQLField = $"{tablename}#{field}#Join.NameNachname + ', ' + {tablename}#{field}#Join.NameVorname"
            };
        }

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            // The copy starts from constructor defaults, so this instance's NameFormat is not
            // carried over.
            return new BenutzerTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            var AT = new BenutzerToken(Tokenizer);
            if (Value is int intVal)
                Task.Run(async () => await AT.LoadData(intVal)).Wait();
            return createToken(AT);
        }
    }
}
