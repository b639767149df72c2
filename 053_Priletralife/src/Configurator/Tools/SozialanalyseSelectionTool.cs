/*
 * Provides a configurator tool that stores the 64-bit id of a participant's Sozialanalyse profile
 * and turns it into readable text. ValueToDisplayText looks the id up in the database through a
 * short-lived data context, skipping deleted rows. CreateToken wraps the same id in a
 * SozialanalyseTnToken for the tokenizer. GetCustomDataAttribute describes the field for data
 * queries as "table#field".
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life.Enumerations;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools;
public class SozialanalyseSelectionTool : SelectEditTool, ITeilnahmeTool, ISupportsTokenTool
{
    public SozialanalyseSelectionTool()
    {
        // This assigns the _SqlMapping declared in this class, which the SqlMapping override below
        // reads; the base constructor has already filled the base class's field of the same name
        // with an NVarChar column.
        _SqlMapping = new SqlFieldDescription[]
        {
            new SqlFieldDescription(SqlDbType.BigInt, "", "", "Value")
        };
    }
    public override DateTime _CreationTime => DateTime.Parse("2025-12-19");

    public override string _Description => "Auswahl einer Sozialanalyse des Tn";

    public override string _Name => "Sozialanalysefeld";

    public override string _TypeName => "SozialanalyseSelectionTool";
    public override string ToolboxName => "Sozialanalyse-Auswahl";

    public override string ToolboxToolTip => _Description;

    public override string ToolboxGroupName => "Tn-Dokumentation";

    private SqlFieldDescription[] _SqlMapping;
    public override SqlFieldDescription[] SqlMapping { get => _SqlMapping; set { _SqlMapping = value; Changed(); } }

    public override Tuple<DataTemplate, DataTemplate>? Icon => Listings.Icons["microphone"];

    [Browsable(false), XmlIgnore]
    public override bool UseDisplayText => true;

    private string? _displayText;
    [Browsable(false), XmlIgnore]
    public override string? DisplayText
    {
        get
        {
            return _displayText;
        }
        set
        { _displayText = value; }
    }
    /// <summary>
    /// Only a boxed long is looked up; any other value, including null or an int, returns null
    /// without touching the database.
    /// </summary>
    public override string? ValueToDisplayText(object? value)
    {
        string? displayText;
        if (value is long id)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                // The query reads without change tracking, skips rows flagged as deleted and
                // builds "name(profile)" with no space; for example, a row named A whose profile
                // is B gives "A(B)". If no row matches, FirstOrDefault gives null.
                displayText = db.SozialanalyseTnProfile.AsNoTracking().Where(x => x.ID == id && x.TechDaten.Geloescht == false).Select(x => x.Bezeichnung + "(" + x.Profil.Bezeichnung + ")").FirstOrDefault();
            }
        }
        else
        {
            return null;
        }
        return displayText;
    }

    internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[]? Joins, string? Kategorie)
    {
        // UniqueSelectName and SQLField get the same key; for example, table Tn with field Sa
        // gives "Tn#Sa".
        return new CustomDataAttribute(this)
        {
            Name = toolname,
            Titel = NormalizedCaption,
            Kategorie = Kategorie,
            UniqueSelectName = tablename + "#" + field,
            JOIN = Joins,
            SQLField = tablename + "#" + field
        };
    }

    public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
    {
        // A new instance starts with its caption set to the field name.
        return new SozialanalyseSelectionTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };
    }

    [Browsable(false), XmlIgnore]
    public int TnId { get => GetValue<int>(); set => SetValue(value, TnIdChanged); }
    private void TnIdChanged()
    {
    }
    [Browsable(false), XmlIgnore]
    public override object? DefaultValue { get => base.DefaultValue; set => base.DefaultValue = value; }

    /// <summary>
    /// A null Value yields a token without an id; otherwise Value must be a boxed long, because the
    /// unboxing cast fails for any other type.
    /// </summary>
    public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
    {
        if (Value == null)
        {
            return createToken(new SozialanalyseTnToken(Tokenizer), null);
        }
        else
        {
            return createToken(new SozialanalyseTnToken(Tokenizer, (long)Value), null);
        }

    }
}
