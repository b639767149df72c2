/*
 * Lets a participant form pick one profiling form and stores the form's ID in a single BigInt
 * column. ValueToDisplayText looks the form up by that ID and shows its name followed by its
 * profile's name in parentheses. GetCustomDataAttribute adds no join, so reports get only the
 * stored ID column. CreateToken passes the ID straight to an AdvProfilingTnFormToken.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life;
using Priletra.life.data;

namespace Priletra.life.Configurator.Tools;
public class ProfilingSelectionTool : SelectEditTool, ITeilnahmeTool, ISupportsTokenTool
{
    public ProfilingSelectionTool()
    {
        // One BigInt column, bound to Value, holds the selected form ID.
        _SqlMapping =
        [
            new SqlFieldDescription(SqlDbType.BigInt, string.Empty, string.Empty,
                nameof(Value))
        ];
    }

    #region ToolBase Members

    public override DateTime _CreationTime => DateTime.Parse("2025-12-19");

    public override string _Description =>
        "Auswahl eines Formulars aus einer Stärken-/Schwächenanalyse des Tn";

    public override string _Name => "Profilingformularfeld";

    public override string _TypeName => "ProfilingSelectionTool";

    public override string ToolboxName => "Profiling-Formular-Auswahl";

    public override string ToolboxToolTip => _Description;

    public override string ToolboxGroupName => "Tn-Dokumentation";

    public override SqlFieldDescription[] SqlMapping
    {
        get => _SqlMapping;
        set
        {
            _SqlMapping = value;
            // Changed() is raised after the new mapping is stored.
            Changed();
        }
    }

    public override Tuple<DataTemplate, DataTemplate> Icon => Enumerations
        .Listings
        .Icons["task-list"];

    /// <summary>
    /// Backing field for DisplayText; its setter raises no Changed().
    /// </summary>
    string _DisplayText;
    [Browsable(false)]
    [XmlIgnore]
    public override bool UseDisplayText => true;

    [Browsable(false)]
    [XmlIgnore]
    public override string DisplayText
    {
        get => _DisplayText;
        set => _DisplayText = value;
    }

    public override string ValueToDisplayText(object value)
    {
        // Only a boxed long is matched, so a boxed int or null returns null here.
        if (value is not long longVal)
        {
            return null;
        }

        using var dc = ConnectionManager.NewDataContext(nameof(ValueToDisplayText));
        // A read-only query without change tracking that filters out deleted forms but not
        // archived ones. A form named A whose profile is named B is shown as A(B), with no space
        // before the parenthesis.
        var result = dc.ProfilingTnFormulare.AsNoTracking()
            .Where(x => x.ID == longVal && !x.TechDaten.Geloescht)
            .Select(x => x.Bezeichnung + "(" + x.ProfilTn.Bezeichnung + ")")
            .FirstOrDefault();
        return result;
    }

    internal override CustomDataAttribute GetCustomDataAttribute(string toolname,
        string tablename, string field, string[] Joins, string Kategorie)
    {
        // Without a join, SQLField names the raw ID column under the same tablename#field alias as
        // UniqueSelectName, so reports show the ID, not the form name.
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
        return new ProfilingSelectionTool
        {
            FieldName = FieldName, Caption = FieldName, Parent = Parent
        };
    }

    #endregion

    #region ISupportsTokenTool Members

    public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
    {
        // A null Value is passed to the token as 0.
        return this.createToken(new AdvProfilingTnFormToken(Tokenizer, (long?)Value ?? 0), null);
    }

    #endregion

    #region ITeilnahmeTool Members

    [Browsable(false)]
    [XmlIgnore]
    public int TnId { get => GetValue<int>(); set => SetValue(value, TnIdChanged); }

    void TnIdChanged()
    {
    }
    #endregion

    /// <summary>
    /// Overridden only to hide the default value from the property grid and from XML serialization;
    /// storage and behaviour stay in the base class.
    /// </summary>
    [Browsable(false)]
    [XmlIgnore]
    public override object DefaultValue { get => base.DefaultValue; set => base.DefaultValue = value; }
}
