/*
 * Presents one resource assignment (RessourcenZuweisung) as a row in a billing list, reading most
 * values from DbEntry and the parent ResourceBillingViewModel. The debitor comes from the row,
 * from a debitor fixed on the parent, or from a per-row override set through QuelleArt and
 * QuelleID, and the getters check these sources in a fixed order. Debitor names are loaded by
 * loadName and cached in a static dictionary shared by every row, keyed by source type and ID, so
 * rows with the same debitor query it once. Each load ends with a Debitor change so the UI reads
 * the name again.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Miscellaneous;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life;

public class ResourceRechnungsBuchungenViewModel : ViewModelBase
{
    /// <summary>
    /// Static, so one lock and one cache serve all row instances; entries are only ever added here,
    /// so each key is loaded once for the life of the process.
    /// </summary>
    private static readonly Lock DebitorDicLocker = new();
    private static readonly Dictionary<long, DebitorNameClass> DebitorDict = new();

    private ResourceBillingViewModel Parent;
    public RessourcenZuweisung DbEntry;

    private bool _IsChecked;

    private bool _OverrideDebitor;
    private ResourceAssignmentSourceType _QuelleArtOverride;
    private bool _QuellIDIsTempNothing;
    private int _QuelleIDOverride;

    public ResourceRechnungsBuchungenViewModel(ResourceBillingViewModel Parent, RessourcenZuweisung Buchung)
    {
        this.Parent = Parent;
        DbEntry = Buchung;

        // Rows with status 1 or 2 start checked, all others unchecked.
        IsChecked = Buchung.Status == 2 || Buchung.Status == 1;
    }

    public bool IsChecked
    {
        get => _IsChecked;
        set
        {
            _IsChecked = value;

            Changed();
        }
    }

    public RessourcenZuweisungStatus Status => (RessourcenZuweisungStatus)DbEntry.Status;

    public string Bezeichnung => DbEntry.Bezeichnung;
    public string? Bemerkungen => DbEntry.Bemerkungen;

    public bool Abo => !string.IsNullOrWhiteSpace(DbEntry.WiederholungsInfo);

    public string Debitor
    {
        get
        {
            // Checked before OverrideDebitor, so under a fixed parent debitor this returns the
            // parent's name even while the row has an override.
            if (Parent.FixedDebitor)
                // Bei fester Voreinstellung des Debitors
                return Parent.FixedDebitorName ?? "";

            var quelleArt = QuelleArt ?? 0;


            var quelleID = QuelleID ?? 0;

            // Source type goes into the upper 32 bits and the ID into the lower 32, e.g. type 2
            // and ID 15 give (2 << 32) | 15 = 8589934607; the uint cast keeps a negative ID from
            // sign-extending into the type bits.
            var qdic = ((long)quelleArt << 32) | (uint)quelleID;

            using (DebitorDicLocker.EnterScope())
            {
                if (!DebitorDict.ContainsKey(qdic))
                {
                    // Key 0 means type 0 with ID 0 or none; it returns an empty string and is
                    // never cached or loaded.
                    if (qdic == 0)
                        return "";

                    var name = new DebitorNameClass{QuelleArt = (int)quelleArt, QuelleID = quelleID};
                    // The entry is added before loading, so later reads for this key take the path
                    // below instead of starting a second load.
                    DebitorDict.Add(qdic, name);

                    // The empty Name returned now is replaced when loadName fills it, and the
                    // Changed("Debitor") callback makes the UI read this getter again.
                    ThreadHelper.BeginAsyncThenDispatcher(
                        x => loadName(name),
                        x => Changed("Debitor"), qdic);

                    return name.Name;
                }
            }

            var dname = DebitorDict[qdic];

            bool isLoaded;
            using (DebitorDicLocker.EnterScope())
            {
                isLoaded = dname.IsLoaded;
            }
            // Another row created this entry and its load has not finished, so this row schedules
            // its own wait and notification.
            if (isLoaded == false)
            {
                ThreadHelper.BeginAsyncThenDispatcher(
                    _ =>
                    {
                        // The semaphore starts at 0 and is released once when loading finishes,
                        // so this Wait returns then (at once if already loaded). Releasing it
                        // straight away keeps it open for later waiters. It waits outside
                        // DebitorDicLocker, so other rows and the UI thread are not blocked.
                        dname.WaitLoadSem.Wait();
                        dname.WaitLoadSem.Release();

                        return true;
                    },
                    x => Changed("Debitor"), null);
            }

            return dname.Name;
        }
    }

    public bool OverrideDebitor
    {
        get => _OverrideDebitor;
        set
        {
            _OverrideDebitor = value;
            Changed();
        }
    }

    public IEnumerable<EnumMemberInfo> QuellenArten => Parent.QuellenArten;

    /// <summary>
    /// Resolved in order: row override, then null under a fixed parent debitor, then the row's
    /// stored type.
    /// </summary>
    public ResourceAssignmentSourceType? QuelleArt
    {
        get
        {
            if (OverrideDebitor)
                return _QuelleArtOverride;

            if (Parent.FixedDebitor)
                //Da Debitor ja schon von der "Festen Vorauswahl" bezogen wird muss man
                //QuelleArt auf Null stellen, sonst Too Many Contacts Fehler
                return null;

            return (ResourceAssignmentSourceType)DbEntry.QuelleArt;
        }
        set
        {
            if (value != null)
            {
                // A new type, or a change to an existing override: switches to override and clears
                // QuelleID, which, with OverrideDebitor now true, sets _QuelleIDOverride to 0 so
                // QuelleID reads null.
                if (DbEntry.QuelleArt != (int)value ||
                    (OverrideDebitor && _QuelleArtOverride != value))
                {
                    OverrideDebitor = true;
                    _QuelleArtOverride = value.Value;
                    QuelleID = null;

                    Changed();
                    Changed("QuelleMode");
                }
                else
                {
                    // The row's own type with no override yet: switches to override but keeps
                    // _QuelleIDOverride; while the notifications run, QuellIDIsTempNothing makes
                    // QuelleID read null and ignore assignments.
                    if (!OverrideDebitor)
                    {
                        QuellIDIsTempNothing = true;
                        OverrideDebitor = true;
                        _QuelleArtOverride = value.Value;


                        Changed();
                        Changed("QuelleMode");
                        QuellIDIsTempNothing = false;
                    }
                }
            }
            else
            {
                // Beim Setzen auf null wieder auf Default zurück
                QuellIDIsTempNothing = true;
                // QuelleArt, QuelleID and QuelleMode fall back to the row or the fixed parent
                // debitor; the override values stay stored but unused.
                OverrideDebitor = false;

                Changed();
                Changed("QuelleMode");
                QuellIDIsTempNothing = false;
            }
        }
    }

    public TextboxWithChoosing.ContentModes QuelleMode
    {
        get
        {
            if (Parent.FixedDebitor && OverrideDebitor == false)
            {
                // Bei Voreinstellung des Debitors
                switch (Parent.DebitorHerkunft)
                {
                    case RessourcenTrägerarten.Teilnehmer:
                        return TextboxWithChoosing.ContentModes.Teilnehmer;

                    case RessourcenTrägerarten.Mitarbeiter:
                        return TextboxWithChoosing.ContentModes.Mitarbeiter;
                    case RessourcenTrägerarten.Auftrag:
                        return TextboxWithChoosing.ContentModes.Fall;

                    case RessourcenTrägerarten.Mitglieder:
                        return TextboxWithChoosing.ContentModes.Mitglieder;

                    case RessourcenTrägerarten.Kontakte:
                        return TextboxWithChoosing.ContentModes.Kontakt;
                    case RessourcenTrägerarten.Unknown:
                    default:
                        return TextboxWithChoosing.ContentModes.Unknown;
                }

            }

            // Uses the numeric source codes that loadName switches on; any other value gives
            // Unknown.
            var qart = OverrideDebitor ? (int)_QuelleArtOverride : DbEntry.QuelleArt;
            switch (qart)
            {
                case 3: // Mitglied
                    return TextboxWithChoosing.ContentModes.Mitgliedschaft;

                case 2: // Auftrag
                    return TextboxWithChoosing.ContentModes.Massnahme;

                case 0: // Adressen
                    return TextboxWithChoosing.ContentModes.Person;

                case 1: // Kontakte
                    return TextboxWithChoosing.ContentModes.Kontakt;
            }

            return TextboxWithChoosing.ContentModes.Unknown;
        }
    }

    /// <summary>
    /// Both setting and clearing raise a QuelleID change, so listeners read null while the flag is
    /// set and the real value after it is cleared.
    /// </summary>
    private bool QuellIDIsTempNothing
    {
        get => _QuellIDIsTempNothing;
        set
        {
            _QuellIDIsTempNothing = value;
            Changed("QuelleID");
        }
    }

    public int? QuelleID
    {
        get
        {
            // Resolved in order: temporary null flag, row override, fixed parent debitor, then the
            // row's ID; an ID of 0 in the override or the row reads as null.
            if (QuellIDIsTempNothing)
                return null;

            if (OverrideDebitor)
                return _QuelleIDOverride == 0 ? null : _QuelleIDOverride;

            if (Parent.FixedDebitor)
                return Parent.DebitorID;
            return DbEntry.QuelleID == 0 ? null : DbEntry.QuelleID;
        }
        set
        {
            // Stored only in override mode or without a fixed parent debitor, and never while the
            // null flag is set; otherwise dropped, but Changed still runs so the UI rereads the
            // resolved value.
            if (!QuellIDIsTempNothing)
            {
                if (!Parent.FixedDebitor || OverrideDebitor)
                {
                    _QuelleIDOverride = value ?? 0;
                }
            }
            Changed();
        }
    }

    public ZeitraumType Zeitraum => DbEntry.ZeitraumReal;

    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Cache entry for one source type and ID; loadName fills Name and sets IsLoaded, and readers
    /// either take Name or wait on WaitLoadSem.
    /// </summary>
    private class DebitorNameClass
    {
        public bool IsLoaded;
        public int QuelleArt;
        public int QuelleID;
        public string Name = string.Empty;
        /// <summary>
        /// Created with a count of 0, and loadName releases it once, so waiters see a count of 1
        /// once loading is done.
        /// </summary>
        public SemaphoreSlim WaitLoadSem = new SemaphoreSlim(0,1);
    }

    /// <summary>
    /// Queries the display name on a new "Debitor" context without tracking, giving placeholder
    /// texts for missing or deleted records and "Fehler beim Laden" for any exception; a type
    /// outside 0 to 3 leaves Name set to null. In every case the entry is marked loaded and the
    /// semaphore released once.
    /// </summary>
    private static Object loadName(DebitorNameClass Name)
    {
        string res = null;
        try
        {
            using var con = ConnectionManager.NewDataContext("Debitor");

            switch (Name.QuelleArt) // 3=Mitgliedschaften 2=Auftrag 0=Personen 1=Firmen
            {
                case 3:
                    var y = con.Mitgliedschaften.AsNoTracking().Where(m => m.ID == Name.QuelleID)
                        .Select(m =>
                            new
                            {
                                PsName = m.MitgliedPerson.Name,
                                m.MitgliedFirma.Anzeigename,
                                m.MitgliedPersonID,
                                PsTechDaten = m.MitgliedPerson.TechDaten,
                                m.TechDaten.Geloescht,
                                FmTechDaten = m.MitgliedFirma.TechDaten
                            }).FirstOrDefault();

                    if (y == null)
                        res = $"- Id {Name.QuelleID} nicht gefunden -";
                    else
                    {
                        // The membership counts as deleted if it is deleted itself, or if its
                        // member is: the company when MitgliedPersonID is empty, else the person.
                        if (y.Geloescht ||
                            !y.MitgliedPersonID.HasValue && y.FmTechDaten.Geloescht
                            || y.MitgliedPersonID.HasValue && y.PsTechDaten.Geloescht)
                            res = "- gelöschte Mitgliedschaft -";
                        else res = y.MitgliedPersonID.HasValue
                            ? y.PsName.ToString(NameType.NameFormat.VornameNachname)
                            : y.Anzeigename;
                    }

                    break;

                case 2:
                    // No matching row yields null and so the not-found text.
                    res = con.Auftraege.AsNoTracking().Where(a => a.ID == Name.QuelleID)
                              .Select(a => a.TechDaten.Geloescht ? "- gelöschter Auftrag -" : a.Anzeigename)
                              .FirstOrDefault() ??
                          $"- Id {Name.QuelleID} nicht gefunden -";
                    break;
                case 0:
                    var x = con.PersonenBase.AsNoTracking().Where(a => a.ID == Name.QuelleID).Select(a => new { a.TechDaten.Geloescht, a.Name })
                        .FirstOrDefault();
                    if (x == null) res = $"- Id {Name.QuelleID} nicht gefunden -";
                    else if (x.Geloescht)
                        res = "- gelöschte Person -";
                    else
                        res = x.Name.ToString(NameType.NameFormat.VornameNachname);
                    break;
                case 1:
                    res = con.FirmenBase.AsNoTracking().Where(a => a.ID == Name.QuelleID)
                              .Select(a => a.TechDaten.Geloescht ? "- gelöschter Kontakt -" : a.Anzeigename)
                              .FirstOrDefault() ??
                          $"- Id {Name.QuelleID} nicht gefunden -";
                    break;
            }
        }
        catch (Exception)
        {
            res = "Fehler beim Laden";
        }

        lock (Name)
        {
            Name.Name = res;
            Name.IsLoaded = true;
            Name.WaitLoadSem.Release();
        }

        return true;
    }
}
