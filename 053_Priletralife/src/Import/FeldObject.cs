#nullable enable
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using nist.controls.Components;
using DevExpress.Xpf.Core;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.UI;
using Priletra.life.Components;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Raldero.Types.Enums;
using System.Windows;
using DevExpress.Mvvm.Xpf;

namespace Priletra.life.Import;

public abstract class FeldObject : ViewModelBase
{
    /// <summary>
    /// Shared by all instances and never cleared automatically. ClearCustomPagesCache empties it.
    /// </summary>
    internal static readonly Dictionary<string, CustomPageModel> CustomPagesCache = [];

    protected int _ZielNr = 1;

    private KeyMappingType _Art;
    private Enum? _Ziel;

    public ImportObjectBase? ImportObject;

    /// <summary>
    /// Change tracking is switched off for these mapping objects.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    public abstract bool CanConnect { get; }
    public abstract bool IsIgnored { get; }
    public abstract bool NeedsZiel { get; }

    /// <summary>
    ///     Wert als int für Binding auf Field.ZielInt
    /// </summary>
    public abstract object? ZielInt { get; set; }

    public abstract string ZielArtString { get; }
    public abstract int ZielArtInt { get; set; }

    [UsedImplicitly]
    public virtual Enum? Zielart { get; set; }

    /// <summary>
    /// Changing Art also refreshes KeyMappingVisibility and the parent's Zugeordnet and
    /// QuotaVisibility, which depend on it.
    /// </summary>
    public KeyMappingType Art
    {
        get => _Art;
        set
        {
            _Art = value;
            Changed(nameof(Art));
            Changed(nameof(KeyMappingVisibility));
            ImportObject?.Changed(nameof(ImportObject.Zugeordnet));
            ImportObject?.Changed(nameof(ImportObject.QuotaVisibility));
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so a table custom page shows key mapping regardless of
    /// Zuordnung or CanConnect.
    /// </summary>
    public Visibility KeyMappingVisibility
        => (ImportObject?.Zuordnung != default(FieldMappingType) && CanConnect ||
                           (this is TeilnehmerFeldObject { CustomPageIsTable: true }))
            .ToVisibility();

    public string? Bezeichnung { get; set; }
    public string? Reference { get; set; }
    public virtual string ZielString => Ziel.ToString();

    /// <summary>
    /// Changing Ziel also refreshes KeyMappingVisibility and the parent's Zugeordnet.
    /// </summary>
    public Enum? Ziel
    {
        get => _Ziel;
        set
        {
            _Ziel = value;
            Changed(nameof(Ziel));
            Changed(nameof(KeyMappingVisibility));
            ImportObject?.Changed(nameof(ImportObject.Zugeordnet));
        }
    }

    public virtual bool ZielNrVisible => !IsIgnored && !CanConnect;

    public virtual int ZielNr
    {
        // Ignored and connectable fields always report 1. The stored _ZielNr is kept and comes
        // back if those flags change.
        get => IsIgnored || CanConnect ? 1 : _ZielNr;
        set
        {
            _ZielNr = value;
            Changed();
        }
    }

    #region Get-Value-Methods

    protected bool SetValue(ref string? Target, string? Source)
    {
        // Both blank (null, empty or whitespace) counts as unchanged, so replacing null with "  "
        // reports false even though Target is still overwritten.
        var changed = string.IsNullOrWhiteSpace(Source) && string.IsNullOrWhiteSpace(Target)
            ? false
            : string.IsNullOrWhiteSpace(Source) || string.IsNullOrWhiteSpace(Target) || Target != Source;
        Target = Source;
        return changed;
    }

    protected bool SetGeschlecht(ref int? Target, string Source)
    {
        // Source must not be null. Only the first letter decides: "Herr" gives Männlich and "Frau"
        // gives Weiblich. Any other text, including empty, clears Target to null.
        Source = Source.Trim().ToLower();
        var geschlecht = Source switch
        {
            _ when Source.StartsWith("m") || Source.StartsWith("h") => (int?)Geschlecht.Männlich,
            _ when Source.StartsWith("w") || Source.StartsWith("f") => (int?)Geschlecht.Weiblich,
            _ when Source.StartsWith("d") || Source.StartsWith("x") => (int?)Geschlecht.Divers,
            _ => (int?)null
        };

        // Null to null is unchanged, while null on only one side always counts as a change.
        var changed = geschlecht is null && Target is null ? false : (geschlecht is null || Target is null || geschlecht != Target);

        Target = geschlecht;
        return changed;
    }

    protected bool SetValue(ref DateTime? Target, string Source)
    {
        bool changed = false;

        // TryParse uses the current culture, so a text like "01.02.2024" can read differently on
        // machines with other regional settings. Text that does not parse clears Target, and that
        // counts as a change only if a value was set before.
        if (DateTime.TryParse(Source, out var value))
        {
            if (Target is not DateTime t)
                changed = true;
            else
                changed = t != value;

            Target = value;
        }
        else
        {
            changed = Target != null;

            Target = null;
        }
        return changed;
    }

    protected bool SetValue(ref double? Target, string Source)
    {
        bool changed = false;

        // Culture-dependent like the date parse: "1,5" is 1.5 under a German culture but does not
        // parse under an invariant one.
        if (double.TryParse(Source, out var value))
        {
            if (Target is not double t)
                changed = true;
            else
                changed = t != value;

            Target = value;
        }
        else
        {
            changed = Target != null;
            Target = null;
        }

        return changed;
    }

    protected bool SetValue(ref int? Target, string Source)
    {
        bool changed = false;

        // Decimal text such as "3.0" does not parse as int, so Target is set to null.
        if (int.TryParse(Source, out var value))
        {
            if (Target is not int t)
                changed = true;
            else
                changed = t != value;

            Target = value;
        }
        else
        {
            changed = Target != null;
            Target = null;
        }

        return changed;
    }

    protected bool SetValue(ref bool Target, string Source)
    {
        Source = Source.Trim().ToLower();
        // Keywords are matched as substrings after trimming and lowercasing. The short codes must
        // match the whole cell. Empty text gives false, never null.
        var value = !string.IsNullOrWhiteSpace(Source)
                    && (Source.Contains("wahr")
                        || Source.Contains("true")
                        || Source.Contains("ja")
                        || Source.Contains("yes")
                        || Source.Contains("aktiv")
                        || Source.Trim() == "j"
                        || Source.Trim() == "y"
                        || Source.Trim() == "x"
                        || Source.Trim() == "t"
                        || Source.Trim() == "1");

        var changed = Target != value;
        Target = value;

        return changed;
    }

    protected bool SetValue(ref bool? Target, string Source)
    {
        bool changed = false;

        // Unlike the non-nullable overload, a blank cell clears the value to null instead of
        // setting false.
        if (string.IsNullOrWhiteSpace(Source))
        {
            changed = Target != null;
            Target = null;
        }
        else
        {
            Source = Source.Trim().ToLower();
            var value = Source.Contains("wahr")
                        || Source.Contains("true")
                        || Source.Contains("ja")
                        || Source.Contains("yes")
                        || Source.Contains("aktiv")
                        || Source.Trim() == "j"
                        || Source.Trim() == "y"
                        || Source.Trim() == "x"
                        || Source.Trim() == "t"
                        || Source.Trim() == "1";

            changed = Target is null || Target != value;
            Target = value;
        }

        return changed;
    }

    internal static readonly string[] TrueContainsValues =
    [
        "wahr",
        "true",
        "ja",
        "yes",
        "aktiv"
    ];

    internal static readonly string[] TrueEqualsValues =
    [
        "j",
        "y",
        "x",
        "t",
        "1"
    ];

    /// <summary>
    /// Text is not trimmed here, so " 1" gives false while the SetValue overloads give true. Text
    /// must not be null.
    /// </summary>
    internal static bool GetBoolValue(string Text)
    {
        var lowerText = Text.ToLower();
        return TrueContainsValues.Any(x => lowerText.Contains(x)) || TrueEqualsValues.Contains(lowerText);
    }

    #endregion Get-Value-Methods

    /// <summary>
    /// Flattens nested container tools into Tools, naming each leaf by its container path joined
    /// with "→". Containers themselves are not added. Dictionary.Add throws if the same tool is
    /// reached twice.
    /// </summary>
    internal void CreateFlatToolList(Dictionary<ISupportsImportTool, string> Tools, IContainerTool ContainerTool,
                                     string? ParentFieldName = null)
    {
        foreach (var tool in ContainerTool.Tools)
        {
            var fieldName = ParentFieldName is not null ? $"{ParentFieldName}→{tool.FieldName}" : tool.FieldName;

            if (tool is IContainerTool cont)
            {
                CreateFlatToolList(Tools, cont, fieldName);
                continue;
            }

            if (tool is not ISupportsImportTool supports)
                continue;

            Tools.Add(supports, fieldName);
        }
    }

    #region Database Related

    #region Methods relevant for all Fields

    internal abstract bool SetField(QlDataContext db, CommonEntityBase Entity, string Value);

    internal abstract CommonEntityBase GetObject(QlDataContext db, CommonEntityBase ParentEntity, int? Id = null);

    #endregion Methods relevant for all Fields

    #region Methods relevant for Connectable Fields

    public abstract System.Collections.IEnumerable Ziele { get; }

    public abstract bool LikeWithoutLev(Enum Ziel);

    public abstract bool IsZuordnungDate(int Ziel, Enum ZielEnum);

    public abstract void Filter(ref IQueryable<CommonEntityBase> tid, string text, QlDataContext db);

    public abstract IQueryable<LikeObject> FilterLike(IQueryable<CommonEntityBase> tid, string text, QlDataContext db);

    /// <summary>
    /// Narrows the persons to those whose target field holds the text, compared with the values
    /// FilterLike reads. A date field takes the text as a date in its short form; text that is no
    /// date gives null, which the import reports as a date that could not be read.
    /// </summary>
    protected IQueryable<CommonEntityBase> FilterTn<T>(IQueryable<T> Persons, string Text, QlDataContext db) where T : PersonenBase
    {
        if (Ziel != null && IsZuordnungDate(Convert.ToInt32(Ziel), Ziel))
        {
            if (!DateTime.TryParse(Text, out var Datum))
                return null;
            Text = Datum.ToShortDateString();
        }
        var Ids = FilterLike(Persons, Text, db).Where(l => l.Value == Text).Select(l => l.ID);
        return Persons.Where(p => Ids.Contains(p.ID));
    }

    #endregion Methods relevant for Connectable Fields

    #endregion Database Related

    public static void ClearCustomPagesCache() => CustomPagesCache.Clear();
}
