/*
 * Edits single properties of an agreement's shared LuV settings as rows of the agreement view,
 * plus rows that show or hide other rows. A settings row finds its LuvSettings property by name
 * with reflection. It reads and writes that property on the shared ZvSettings and starts a delayed
 * save after each write. Every row built on the same ZvSettings listens to it, so a change from
 * any row refreshes all of them. Loading or saving one row loads or saves the whole settings
 * object. The switch rows keep a map from a choice to its dependent rows. On each value or
 * visibility change they show the rows of the current choice, hide the rest and load what becomes
 * visible.
 */
using Raldero.Infrastructure;
using Raldero.Tokens;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Raldero.Tokens.TokenModel;
using Priletra.life.data.ValueTypeClasses;
using seltania.controlsWPF;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life.Ziele;

/// <summary>
/// Typed settings row. T must match the type of the named LuvSettings property, or the casts in
/// Value fail.
/// </summary>
public class ZvSettingsRow<T>(string Header, Zielvereinbarung ParentZv, ZvSettings Settings, string PropertyName, int MinHeight = 22, int MaxHeight = 100) :
    ZvSettingsRow(Header, ParentZv, Settings, PropertyName, MinHeight, MaxHeight)
{
    public T Value
    {
        get => (T)PropertyInfo.GetValue(ZvSettings.Settings);
        // Writes straight into the shared settings object. The row and the listeners are then
        // notified, and the delayed save persists the whole settings object later.
        set
        {
            PropertyInfo.SetValue(ZvSettings.Settings, value);
            ValueChanged();
            DelayedSave.Start();
        }
    }

    /// <summary>
    /// Untyped bridge for the base class. The setter casts the value to T.
    /// </summary>
    public override object InternValue
    {
        get => Value;
        set => Value = (T)value;
    }

    public override string TokenFieldName => "Basisdaten";
    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer) =>
        createToken(new LuvSettingsToken(Tokenizer, ZvSettings.Settings));

    protected override void ValueChanged()
    {
        Changed(nameof(Value));
        base.ValueChanged();
    }
}

/// <summary>
/// Settings row without a type parameter, so templates and checks can match any typed row.
/// </summary>
public abstract class ZvSettingsRow : ZvRowBase
{
    protected ZvSettings ZvSettings;

    internal readonly PropertyInfo PropertyInfo;

    protected ZvSettingsRow(string Header, Zielvereinbarung ParentZv, ZvSettings Settings, string PropertyName, int MinHeight = 22, int MaxHeight = 100) :
        base(Header, ParentZv, "SG" + Header.GetHashCode().ToString().Replace("-", "S"), MinHeight, MaxHeight)
    {
        ZvSettings = Settings;
        // Any property change on the shared settings, raised by any row, refreshes this row
        // through the virtual ValueChanged.
        ZvSettings.PropertyChanged += ValueChanged;
        PropertyInfo = typeof(LuvSettings).GetProperty(PropertyName);
    }

    ~ZvSettingsRow() => ZvSettings.PropertyChanged -= ValueChanged;

    protected override void LoadIntern() => ZvSettings.Load();

    /// <summary>
    /// Reports pending changes of the whole settings object, not only this row's property.
    /// </summary>
    protected override bool ValueHasChanged => ZvSettings?.HasChanges() ?? false;

    protected override void SaveIntern() => ZvSettings.Save();

    protected virtual void ValueChanged() { }

    /// <summary>
    /// Ignores events from other senders, so only the shared settings object drives a refresh.
    /// </summary>
    private void ValueChanged(object sender, PropertyChangedEventArgs e)
    {
        if (sender == ZvSettings)
            ValueChanged();
    }
}

/// <summary>
/// Row that picks the previous agreement of this one from the agreements on the same page. It
/// stores the chosen agreement's ID in the settings.
/// </summary>
public class ZvSettingsVorgängerRow : ZvSettingsRow<int?>, IZvComboBoxRow<int>
{
    private readonly int ZvID;

    private ZieleKompetenzenPageViewModel _pageViewModel;

    public IEnumerable<Tuple<string, int>> _Items;

    /// <summary>
    /// The list is rebuilt on every read. It holds all page agreements except this one and closing
    /// agreements, labelled "heading (period)".
    /// </summary>
    public IEnumerable<Tuple<string, int>> ComboBoxItems =>
        _pageViewModel.Zielvereinbarungen
            .Where(x => x.ID != ZvID && x.LuvTyp != LuvTypen.LuV_Abschluss)
            .Select(x => new Tuple<string, int>($"{x.LuvSettings?.Settings?.Bezeichnung} ({x.Zeitraum})", x.ID))
            .ToArray();

    /// <summary>
    /// Label of the selected ID. It is null when nothing is selected or the ID is not among the
    /// choices.
    /// </summary>
    public string ValueText => Value is {} val
        ? ComboBoxItems.FirstOrDefault(x => x.Item2 == val)?.Item1
        : null;

    protected override void ValueChanged()
    {
        RaisePropertyChanged(nameof(ValueText));
        base.ValueChanged();
    }

    public ZvSettingsVorgängerRow(
        string Header,
        Zielvereinbarung ParentZv,
        ZieleKompetenzenPageViewModel PageViewModel,
        int ZvID,
        ZvSettings Settings,
        string PropertyName,
        int MinHeight = 22,
        int MaxHeight = 100) : base(Header, ParentZv, Settings, PropertyName, MinHeight, MaxHeight)
    {
        _pageViewModel = PageViewModel;
        this.ZvID = ZvID;
        // The choice list is announced as changed whenever the page's agreement collection
        // changes.
        PageViewModel.Zielvereinbarungen.CollectionChanged += ComboboxItemsChanged;
    }

    private void ComboboxItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Changed(nameof(ComboBoxItems));

    protected override void LoadIntern()
    {
        base.LoadIntern();
        // The default predecessor is set only once per settings object. Later loads keep whatever
        // was chosen, including an empty choice.
        if (ZvSettings.Settings.VorgängerIDSet || !_pageViewModel.Zielvereinbarungen.Any())
            return;
        ZvSettings.Settings.VorgängerIDSet = true;
        // The default is the agreement just before this one in collection order. For IDs 4, 7, 9
        // and ZvID 9, TakeWhile yields 4, 7 and the default is 7. If this agreement comes first,
        // the default is null. The value is written directly, not through the Value setter, so no
        // delayed save is started here.
        ZvSettings.Settings.VorgängerID = _pageViewModel.Zielvereinbarungen.TakeWhile(x => x.ID != ZvID).LastOrDefault()?.ID;
    }

    public override bool IsComboBox => true;
    public override bool IsOptional => true;

    public override string TokenFieldName => "VorherigeLuV";
    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
    {
        // SingleOrDefault throws if the page holds two agreements with the selected ID.
        var Zv = _pageViewModel.Zielvereinbarungen.SingleOrDefault(x => x.ID == Value);
        switch (Zv?.LuvTyp)
        {
            // With no predecessor selected or found, no token is made.
            case null:
                return null;
            case LuvTypen.LuV_Start:
                return createToken(new ZielvereinbarungStartToken(Tokenizer, Zv, []), "vorangegangene LuV");
            case LuvTypen.LuV_Verlauf:
                return createToken(new ZielvereinbarungVerlaufToken(Tokenizer, Zv, []), "vorangegangene LuV");
            case LuvTypen.LuV_Abschluss:
                return createToken(new ZielvereinbarungAbschlussToken(Tokenizer, Zv, []), "vorangegangene LuV");
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}

/// <summary>
/// Choice row whose selected key decides which group of other rows is shown.
/// </summary>
public class ZvSwitchInhaltRow : ZvInhaltComboBoxRow
{
    public Dictionary<int, IEnumerable<ZvRowBase>> RowDict { get; set; } = new Dictionary<int, IEnumerable<ZvRowBase>>();
    public int LastSelectedSwitchValue { get; set; } = -1;

    public ZvSwitchInhaltRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art,
                             Triple<string, int, ZvRowBase[]>[] SwitchRows, int MinHeight = 22, int MaxHeight = 100) :
        base(Header, ParentZv, Art, new LinkedList<Tuple<string, string>>(), MinHeight, MaxHeight)
    {
        foreach (var Entry in SwitchRows)
        {
            // A null row list counts as empty. The cast relies on ComboBoxItems being the
            // LinkedList handed to the base constructor, and each key is stored as its string
            // form.
            var SelectedRows = Entry.Third ?? [];
            ((LinkedList<Tuple<string, string>>)ComboBoxItems).AddLast(new Tuple<string, string>(Entry.First, Entry.Second.ToString()));
            // A key that appears twice makes Add throw.
            RowDict.Add(Entry.Second, SelectedRows);

            // All dependent rows start collapsed. FixRowVisibility then opens the group of the
            // current choice.
            foreach (var Row in SelectedRows)
                Row.Visibility = Visibility.Collapsed;
        }

        FixRowVisibility();
    }

    protected override void LoadIntern()
    {
        base.LoadIntern();
        // With nothing stored, the first choice becomes the value. Its setter then shows that
        // choice's rows.
        if (Value == null)
            Value = ComboBoxItems.FirstOrDefault()?.Item2;
    }

    protected override void IsVisibilityChanged()
    {
        FixRowVisibility();
        base.IsVisibilityChanged();
    }

    protected override void ValueChanged()
    {
        FixRowVisibility();
        base.ValueChanged();
    }

    private void FixRowVisibility()
    {
        // -1 means no group has been shown yet. Otherwise the previously shown group is collapsed
        // first.
        if (LastSelectedSwitchValue != -1 && RowDict.ContainsKey(LastSelectedSwitchValue))
        {
            foreach (var Row in RowDict[LastSelectedSwitchValue])
                Row.Visibility = Visibility.Collapsed;
        }

        // A value that is not a number or not a known key shows no group and leaves the last key
        // unchanged.
        if (Value != null && int.TryParse(Value, out var intValue) && RowDict.ContainsKey(intValue))
        {
            foreach (var Row in RowDict[intValue])
            {
                // Rows are loaded asynchronously only when they go from collapsed to visible while
                // this row is visible. Rows that stay visible are not reloaded.
                if (Row.Visibility == Visibility.Collapsed && Visibility == Visibility.Visible)
                    Row.LoadAsync();

                // The group inherits this row's own visibility, so hiding the switch hides its
                // current group too.
                Row.Visibility = Visibility;
            }
            LastSelectedSwitchValue = intValue;
        }
    }
}

/// <summary>
/// Yes/no row that offers one row group for yes and another for no.
/// </summary>
public class ZvYesNoSwitchInhaltRow : ZvInhaltYesNoRow
{
    /// <summary>
    /// The same object, exposed as its base row type.
    /// </summary>
    public ZvInhaltYesNoRow BaseObject => this;

    public IEnumerable<ZvRowBase> VisibleRows => GetValue<IEnumerable<ZvRowBase>>();

    public IEnumerable<ZvRowBase> YesRows { get; set; }
    public IEnumerable<ZvRowBase> NoRows { get; set; }

    public ZvYesNoSwitchInhaltRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, IEnumerable<ZvRowBase> YesRows, IEnumerable<ZvRowBase> NoRows, int MinHeight = 22, int MaxHeight = 100) :
        base(Header, ParentZv, Art, MinHeight, MaxHeight)
    {
        PropertyChanged += ValueChanged;
        this.YesRows = YesRows;
        this.NoRows = NoRows;
        ShowRows();
    }

    private void ValueChanged(object sender, PropertyChangedEventArgs e)
    {
        // A change of either the value or the visibility recomputes the shown group.
        if (e.PropertyName == nameof(Value) || e.PropertyName == nameof(Visibility))
            ShowRows();
    }

    /// <summary>
    /// Returns the rows of the current answer first, then those of the other answer that are not
    /// already included. For Yes = [A, B], No = [B, C] and a value of "true", the result is [A, B,
    /// C]. Every returned row is loaded synchronously first.
    /// </summary>
    public ZvRowBase[] GetAllRelevantRows()
    {
        /* variables are abused for performance */
        ZvRowBase[] SortedRows;
        ZvRowBase[] UnsortedRows;

        if (Value != null && String.Compare(Value, Boolean.TrueString, StringComparison.OrdinalIgnoreCase) == 0)
        {
            SortedRows = YesRows.ToArray();
            UnsortedRows = NoRows.Except(SortedRows).ToArray();
        }
        else
        {
            SortedRows = NoRows.ToArray();
            UnsortedRows = YesRows.Except(SortedRows).ToArray();
        }

        if (UnsortedRows.Any())
            SortedRows = SortedRows.Concat(UnsortedRows).ToArray();

        foreach (var Row in SortedRows)
            Row.LoadSync();

        return SortedRows;
    }

    private void ShowRows()
    {
        // Any casing of "true" counts as yes. Null and every other string count as no.
        if (Value != null && String.Compare(Value, Boolean.TrueString, StringComparison.OrdinalIgnoreCase) == 0)
        {
            SetValue(YesRows, nameof(VisibleRows));
            // Normalizes the value to the exact "True" or "False" text. If this re-enters ShowRows
            // through a change event, the value then already matches and no further assignment
            // happens.
            if (Value != Boolean.TrueString)
                Value = Boolean.TrueString;
        }
        else
        {
            SetValue(NoRows, nameof(VisibleRows));
            if (Value != Boolean.FalseString)
                Value = Boolean.FalseString;
        }

        // The rows shown for the current answer are loaded synchronously each time the group is
        // recomputed.
        foreach (var Row in VisibleRows)
            Row.LoadSync();
    }
}
