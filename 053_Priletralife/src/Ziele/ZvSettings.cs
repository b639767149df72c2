/*
 * Keeps an agreement's LuV settings as one XML text in its database row and turns that text into a
 * settings object. ZvSettings wraps the column in an atomic DB value and seeds it from the text
 * passed to the constructor. Changes to the current value surface as a Settings change. Load and
 * Save each open their own data context. LuvJournal edits the follow-up text through the same
 * object.
 */
using System.ComponentModel;
using System.IO;
using Raldero.Components.UI;
using Raldero.Infrastructure.Xml;
using Priletra.life.Managers.Data.AtomicDBValues;

namespace Priletra.life.Ziele;

public class ZvSettings : ViewModelBase
{
    /// <summary>
    /// Atomic value for the agreement with this ID. It holds the database text and the deserialized
    /// LuvSettings and tracks changes between them.
    /// </summary>
    private readonly AtomicDBValue<string, LuvSettings> LuvSettingsValue;
    public LuvSettings Settings
    {
        get => LuvSettingsValue.CurrentValue;
        set => LuvSettingsValue.CurrentValue = value;
    }

    /// <summary>The agreement's number (its ID), its heading and its predecessor's ID.</summary>
    public int Nr { get; }
    public string Überschrift => Settings?.Bezeichnung;
    public int? Vorgänger => Settings?.VorgängerID;

    public ZvSettings(int ID, string Settings)
    {
        Nr = ID;
        LuvSettingsValue = AtomicDBValue<string, LuvSettings>.CreateAtomicValue(
            AtomicDBTable.Zielvereinbarungen,
            ID,
            "",
            _ => "",
            "[LuvSettings]",
            x => "[LuvSettings] = " + x,
            _ => "1 = 1",
            Deserialize,
            Serialize
        );
        // Seeds the value from the text the caller already has, so no database read is needed
        // before first use.
        LuvSettingsValue.InitWithBase(Settings);
        LuvSettingsValue.PropertyChanged += ValueChanged;
    }

    /// <summary>
    /// Only a change of the current value matters to the view. Changes of the database or original
    /// value are swallowed so bindings do not refresh on them.
    /// </summary>
    private void ValueChanged(object sender, PropertyChangedEventArgs e)
    {
        // @formatter:off
        if (sender != LuvSettingsValue)
            return;
        switch (e.PropertyName)
        {
            case nameof(LuvSettingsValue.CurrentValue):                                          
                Changed(nameof(Settings));   
                break;
            case nameof(LuvSettingsValue.DbValue):             break;
            case nameof(LuvSettingsValue.OriginalValue):       break;
        }
        // @formatter:on
    }

    /// <summary>
    /// An empty or whitespace column yields a fresh default settings object, so callers get an
    /// instance rather than null.
    /// </summary>
    private static LuvSettings Deserialize(string Settings)
    {
        if (string.IsNullOrWhiteSpace(Settings))
            return new LuvSettings();
        using var Reader = new StringReader(Settings);
        return (LuvSettings)ManagedXmlSerializer.Create(typeof(LuvSettings)).Deserialize(Reader);
    }

    /// <summary>
    /// A null settings object is written back as an empty string, which Deserialize reads again as
    /// default settings.
    /// </summary>
    private static string Serialize(LuvSettings Settings)
    {
        if (Settings == null)
            return "";
        using var Writer = new StringWriter();
        ManagedXmlSerializer.Create(typeof(LuvSettings)).Serialize(Writer, Settings);
        return Writer.ToString();
    }

    public void Load()
    {
        using var DB = ConnectionManager.NewDataContext();
        LuvSettingsValue.Load(DB);
        // Raised here because loading may replace the settings object without a change of the
        // current value being seen.
        RaisePropertyChanged(nameof(Settings));
    }

    public void Save()
    {
        using var DB = ConnectionManager.NewDataContext();
        LuvSettingsValue.Save(DB, MainModule.ActUser.Acronym);
        // Marks the saved state as the new baseline, so HasChanges reports false until the next
        // edit.
        LuvSettingsValue.AcceptDBChange();
    }

    internal bool? HasChanges() => LuvSettingsValue?.HasChanges();

    protected override bool ChangeTrackingEnabled => false;
}

/// <summary>
/// The follow-up journal of an agreement's LuV: its heading, occasion and text, kept in the
/// agreement's LuV settings; a new text is saved at once.
/// </summary>
internal class LuvJournal(ZvSettings Settings)
{
    public string Prefix => Settings?.Überschrift;

    public string Anlass => Settings?.Settings?.Anlass;

    /// <summary>
    /// Each assignment saves the whole settings object at once. When there are no settings, the
    /// value is dropped without saving.
    /// </summary>
    public string Inhalt
    {
        get => Settings?.Settings?.LuvText;
        set
        {
            if (Settings?.Settings == null) return;
            Settings.Settings.LuvText = value;
            Settings.Save();
        }
    }
}
