using Raldero.Infrastructure.Extensions;
using System.Linq;
using System.Windows;
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Auftrag;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Options;

/// <summary>
/// Options entry for one Verbleibsgrund. ReadValues copies the record in and WriteValues copies it
/// back. Mandant, Auftragstyp, Auftrag, Abschnitt, IsObsolete, ObsoleteNote, HasNote and Note are
/// neither read from nor written to the record here.
/// </summary>
public class VerbleibsgrundViewModel : SingleDbDataItemViewModel<Verbleibsgruende>
{
    /// <summary>
    ///     Gibt an, ob technische Daten für diesen Verbleibsgrund unterstützt werden.
    /// </summary>
    public override bool SupportsTechDaten { get; } = true;

    #region Konstruktoren    

    public VerbleibsgrundViewModel() { }

    public VerbleibsgrundViewModel(Verbleibsgruende Item)
    {
        // OriginalItem is set before ReadValues, so the original record is held even when
        // ReadValues returns early on null.
        OriginalItem = Item;
        ReadValues(Item);
    }

    #endregion

    #region /// --- Methods [Public] ---

    public override string ToString()
    {
        // Example: Kuerzel "AB" and Bezeichnung "Abholung" give "AB: Abholung".
        return $"{Kuerzel}: {Bezeichnung}";
    }

    public override void ReadValues(Verbleibsgruende Item)
    {
        // A null record leaves every current value untouched, including the change tracking.
        if (Item is null) return;

        Beschreibung = Item.Beschreibung;
        Bezeichnung = Item.Bezeichnung;
        AbschnittID = Item.AbschnittID;
        MandantID = Item.MandantID;
        AuftragID = Item.AuftragID;
        AuftragstypID = Item.AuftragstypID;
        ID = Item.ID;
        Kuerzel = Item.Kuerzel;
        TypEmaw = Item.TypEmaw;
        IstUnbestimmt = Item.IstUnbestimmt;
        Reihenfolge = Item.Reihenfolge;
        TechDaten = Item.TechDaten;

        // Values just loaded from the record become the new baseline, so a freshly opened entry
        // does not count as changed.
        ResetChangeTracker();
    }

    public override void WriteValues(Verbleibsgruende Item)
    {
        // Each field is written back through WriteValue, which receives both the edited and the
        // stored value.
        WriteValue(AuftragID, Item.AuftragID, v => Item.AuftragID = v);
        WriteValue(AuftragstypID, Item.AuftragstypID, v => Item.AuftragstypID = v);
        WriteValue(Beschreibung, Item.Beschreibung, v => Item.Beschreibung = v);
        WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
        WriteValue(AbschnittID, Item.AbschnittID, v => Item.AbschnittID = v);
        WriteValue(ID, Item.ID, v => Item.ID = v);
        WriteValue(Kuerzel, Item.Kuerzel, v => Item.Kuerzel = v);
        WriteValue(MandantID, Item.MandantID, v => Item.MandantID = v);
        WriteValue(TypEmaw, Item.TypEmaw, v => Item.TypEmaw = v);
        WriteValue(IstUnbestimmt, Item.IstUnbestimmt, v => Item.IstUnbestimmt = v);
        WriteValue(Reihenfolge, Item.Reihenfolge, v => Item.Reihenfolge = v);
        // Technical data goes through its own write path instead of WriteValue.
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    public override void RestoreOriginalValues()
    {
        base.RestoreOriginalValues();

        // The base restore resets MandantID but not the display name, so Mandant is set again here
        // to match the restored scope. A bound entry always shows the current client's name, never
        // that of the client stored in the record.
        if (MandantID is not null)
            Mandant = MainModule.ActMandant.Anzeigename;
        else
            Mandant = null;
    }

    #endregion

    public int ID
    {
        get { return GetValue<int>(nameof(ID)); }
        set { SetValue(value, nameof(ID)); }
    }

    /// <summary>
    ///     Gibt die Priorität des Verbleibsgrundes an.
    ///     Die Priorität wird in der Ansicht verwendet, um die Abfolge der Items festzulegen.
    /// </summary>
    public int Reihenfolge
    {
        get { return GetValue<int>(nameof(Reihenfolge)); }
        set { SetValue(value, nameof(Reihenfolge)); }
    }

    /// <summary>
    ///     Gibt an, ob der Eintrag vom Anwender als veraltet gekennzeichnet wurde.
    /// </summary>
    public bool IsObsolete
    {
        get { return GetValue<bool>(nameof(IsObsolete)); }
        // ObsoleteVisibility is derived, so it needs its own change notice whenever the flag
        // changes.
        set { SetValue(value, () => RaisePropertyChanged(nameof(ObsoleteVisibility)), nameof(IsObsolete)); }
    }

    public Visibility ObsoleteVisibility => IsObsolete.ToVisibility();

    /// <summary>
    ///     Ein Hinweistext, warum dieser Eintrag veraltet ist.
    /// </summary>
    public string ObsoleteNote
    {
        get { return GetValue<string>(nameof(ObsoleteNote)); }
        set { SetValue(value, nameof(ObsoleteNote)); }
    }

    /// <summary>
    ///     Gibt an, ob der Eintrag vom Anwender zur Nachbearbeitung als Notiz gekennzeichnet wurde.
    /// </summary>
    public bool HasNote
    {
        get { return GetValue<bool>(nameof(HasNote)); }
        // Same pattern as IsObsolete, here for NoteVisibility.
        set { SetValue(value, () => RaisePropertyChanged(nameof(NoteVisibility)), nameof(HasNote)); }
    }

    public Visibility NoteVisibility => HasNote.ToVisibility();

    /// <summary>
    ///     Ein Hinweistext, warum dieser Eintrag markiert wurde.
    /// </summary>
    public string Note
    {
        get { return GetValue<string>(nameof(Note)); }
        set { SetValue(value, nameof(Note)); }
    }

    public string TypEmaw
    {
        get { return GetValue<string>(nameof(TypEmaw)); }
        // IsEmawRelevant is derived from this value; an empty string counts the same as null.
        set { SetValue(value, () => RaisePropertyChanged(nameof(IsEmawRelevant)), nameof(TypEmaw)); }
    }

    /// <summary>
    ///     Gibt an, ob ein unbestimmter Verbleib vorliegt.
    /// </summary>
    /// <remarks>
    ///     Ein unbestimmter Verbleib liegt z.B. beim Grund
    ///     Herkunft unbek. vor. Dieser kann folglich auf keinen
    ///     Fall erledigt sein.
    /// </remarks>
    public bool IstUnbestimmt
    {
        get { return GetValue<bool>(nameof(IstUnbestimmt)); }
        set { SetValue(value, nameof(IstUnbestimmt)); }
    }

    public bool IsEmawRelevant => !string.IsNullOrEmpty(TypEmaw);

    /// <summary>
    ///     Gibt die Bezeichnung des Verbleibsgrundes an.
    /// </summary>
    [Required(ErrorMessage = "Eine Bezeichnung muss eingegeben werden.")]
    public string Bezeichnung
    {
        get { return GetValue<string>(nameof(Bezeichnung)); }
        set { SetValue(value, nameof(Bezeichnung)); }
    }

    /// <summary>
    ///     Gibt das Kürzel des Verbleibsgrundes an.
    /// </summary>
    [Required(ErrorMessage = "Das Kürzel muss eingegeben werden.")]
    public string Kuerzel
    {
        get { return GetValue<string>(nameof(Kuerzel)); }
        set { SetValue(value, nameof(Kuerzel)); }
    }

    public string Beschreibung
    {
        get { return GetValue<string>(nameof(Beschreibung)); }
        // HasBeschreibung is false both for null and for text made up only of whitespace.
        set { SetValue(value, () => RaisePropertyChanged(nameof(HasBeschreibung)), nameof(Beschreibung)); }
    }

    public bool HasBeschreibung => !string.IsNullOrWhiteSpace(Beschreibung);

    public int? MandantID
    {
        get { return GetValue<int?>(nameof(MandantID)); }
        // IsClientIndependent only reads MandantID, so every change of the ID raises its notice
        // here.
        set { SetValue(value, () => RaisePropertyChanged(nameof(IsClientIndependent)), nameof(MandantID)); }
    }

    /// <summary>
    ///     Gibt an, ob dieser Verbleibsgrund Mandantenunabhängig ist, also von allen Mandanten
    ///     genutzt werden kann.
    /// </summary>
    public bool IsClientIndependent
    {
        get { return MandantID is null; }
        // Setting true clears both the ID and the display name; setting false binds the entry to
        // the logged-in client. Both paths go through MandantID, whose setter raises the change
        // notice for this property.
        set
        {
            if (value)
            {
                MandantID = null;
                Mandant = null;
            }
            else
            {
                MandantID = IdentityManager.ClientId;
                Mandant = MainModule.ActMandant.Anzeigename;
            }
        }
    }

    public int? AuftragstypID
    {
        get { return GetValue<int?>(nameof(AuftragstypID)); }
        // AuftragstypProxy is derived from the ID, so bindings on it are told to refresh here.
        set { SetValue(value, () => RaisePropertyChanged(nameof(AuftragstypProxy)), nameof(AuftragstypID)); }
    }

    public int? AuftragID
    {
        get { return GetValue<int?>(nameof(AuftragID)); }
        set { SetValue(value, nameof(AuftragID)); }
    }

    public int? AbschnittID
    {
        get { return GetValue<int?>(nameof(AbschnittID)); }
        set { SetValue(value, nameof(AbschnittID)); }
    }

    public string Mandant
    {
        get { return GetValue<string>(nameof(Mandant)); }
        set { SetValue(value, nameof(Mandant)); }
    }

    /// <summary>
    ///     Datenbankeintrag des im Datensatz enthaltenen Auftragstyps.
    /// </summary>
    public AuftraegeTypen AuftragstypProxy
    {
        get
        {
            if (AuftragstypID is null) return null;
            // Single throws when no listed order type or more than one has this ID, so
            // AuftragstypID must always refer to exactly one entry in Listings.Auftragstypen.
            return Listings.Auftragstypen.Single(a => a.ID == AuftragstypID.Value).DBEntry;
        }
    }

    /// <summary>
    ///     Gibt den Auftragstyp an, für den dieser Verbleibsgrund definiert wurde - sofern vorhanden.
    /// </summary>
    public string Auftragstyp
    {
        get { return GetValue<string>(nameof(Auftragstyp)); }
        set { SetValue(value, nameof(Auftragstyp)); }
    }

    /// <summary>
    ///     Gibt den Auftrag an, für den dieser Verbleibsgrund definiert wurde - sofern vorhanden.
    /// </summary>
    public string Auftrag
    {
        get { return GetValue<string>(nameof(Auftrag)); }
        set { SetValue(value, nameof(Auftrag)); }
    }

    /// <summary>
    ///     Gibt den Brechnungsabschnoitt an, für den dieser Verbleibsgrund definiert wurde - sofern vorhanden.
    /// </summary>
    public string Abschnitt
    {
        get { return GetValue<string>(nameof(Abschnitt)); }
        set { SetValue(value, nameof(Abschnitt)); }
    }

    /// <summary>
    ///     Gibt technische Daten für diesen Verbleibsgrund an.
    /// </summary>
    public TechDatenType TechDaten
    {
        get { return GetValue<TechDatenType>(nameof(TechDaten)); }
        set { SetValue(value, nameof(TechDaten)); }
    }
}
