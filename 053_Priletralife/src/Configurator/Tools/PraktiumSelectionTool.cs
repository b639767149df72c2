/*
 * Lets a participant form pick one practical placement and stores its ID in a single BigInt
 * column. The ID is turned into the placement's Bezeichnung in three ways. ValueToDisplayText
 * queries the Praktika set directly. GetCustomDataAttribute adds a SQL join so reports read the
 * name from the joined row. CreateToken loads a PraktikumToken for the selected ID.
 * ValueToDisplayText and CreateToken both use TryGetId, so boxed int values and in-range long
 * values are accepted alike, and both the direct query and the report join leave out deleted and
 * archived placements.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life;
using Priletra.life.data;
using Task = System.Threading.Tasks.Task;

namespace Priletra.life.Configurator.Tools;
public class PraktiumSelectionTool : SelectEditTool, ITeilnahmeTool, ISupportsTokenTool
{
    public PraktiumSelectionTool()
    {
        // A single BigInt column, bound to Value, holds the selected placement ID.
        _SqlMapping =
        [
            new SqlFieldDescription(SqlDbType.BigInt, string.Empty, string.Empty,
                nameof(Value))
        ];
    }

    #region ToolBase Members

    public override DateTime _CreationTime => DateTime.Parse("2026-02-12");

    public override string _Description => "Auswahl einer praktischen Tätigkeit der Tn";

    public override string _Name => "Prakitkumfeld";

    public override string _TypeName => "PraktiumSelectionTool";

    public override string ToolboxName => "Tätigkeit-Auswahl";

    public override string ToolboxToolTip => _Description;

    public override string ToolboxGroupName => "Tn-Dokumentation";

    public override SqlFieldDescription[] SqlMapping
    {
        get => _SqlMapping;
        // Changed() runs after the new array is stored, so anything reacting to it already sees
        // the replacement mapping.
        set
        {
            _SqlMapping = value;
            Changed();
        }
    }

    public override Tuple<DataTemplate, DataTemplate> Icon => Enumerations
        .Listings
        .Icons["PraktikumTool"];

    /// <summary>
    /// Backing field for DisplayText; unlike SqlMapping, setting it raises no Changed().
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

    /// <summary>
    /// A boxed int is taken as is, and a boxed long only within int range. 42L gives id 42 and
    /// true, while 3000000000L gives id 0 and false. Any other type, including null, also gives
    /// false with id 0.
    /// </summary>
    private static bool TryGetId(object value, out int id)
    {
        switch (value)
        {
            case int i: id = i; return true;
            case long l when l >= int.MinValue && l <= int.MaxValue: id = (int)l; return true;
            default: id = 0; return false;
        }
    }

    /// <summary>
    /// Resolves a stored ID to a name. Boxed int and long values (for example, one read from the
    /// BigInt column) are matched; other values return null. Deleted or archived placements also
    /// return null.
    /// </summary>
    public override string ValueToDisplayText(object value)
    {
        if (!TryGetId(value, out var intVal))
        {
            return null;
        }

        // A new data context is opened for each call and disposed when the method returns.
        using var dc = ConnectionManager.NewDataContext(nameof(ValueToDisplayText));
        var result = dc.Praktika
            .Where(x => x.ID == intVal && !x.TechDaten.Geloescht && !x.TechDaten.Archiviert)
            .Select(x => x.Bezeichnung)
            .FirstOrDefault();
        return result;
    }

    internal override CustomDataAttribute GetCustomDataAttribute(string toolname,
        string tablename, string field, string[] Joins, string Kategorie)
    {
        // The join alias is built from the column's own names: for tablename T and field F it is
        // T#F#Join, matched on T#F#Join.ID = T.F. Because the join is LEFT OUTER, a row whose ID
        // points at a missing, deleted or archived placement still appears, with a null name.
        var textJoin = $"LEFT OUTER JOIN ZALLELIO.Praktika AS {tablename}#{field}#Join ON " +
                       $"{tablename}#{field}#Join.ID = {tablename}.{field} " +
                       $"AND {tablename}#{field}#Join.TechDatenGeloescht = 0 " +
                       $"AND {tablename}#{field}#Join.TechDatenArchiviert = 0 ";

        // SQLField reads Bezeichnung through the join alias, so reports show the placement name
        // instead of the stored ID. The caller's joins come first, with this join appended last.
        return new CustomDataAttribute(this)
        {
            Name = toolname,
            Titel = NormalizedCaption,
            Kategorie = Kategorie,
            UniqueSelectName = tablename + "#" + field,
            JOIN = [.. Joins, textJoin],
            SQLField = tablename + "#" + field + "#Join.Bezeichnung"
        };
    }

    public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
    {
        // The field name also serves as the initial caption of the new instance.
        return new PraktiumSelectionTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };
    }

    #endregion

    #region ISupportsTokenTool Members

    /// <summary>
    /// With no int or long value, the token is returned without data loaded.
    /// </summary>
    public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
    {
        var AT = new PraktikumToken(Tokenizer);
        if (TryGetId(Value, out var intVal))
        {
            // The load runs on the thread pool, and Wait blocks the caller until it finishes. A
            // failure inside LoadData surfaces here wrapped in an AggregateException.
            Task.Run(async () => { await AT.LoadData(intVal); }).Wait();
        }

        return this.createToken(AT, null);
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
}
