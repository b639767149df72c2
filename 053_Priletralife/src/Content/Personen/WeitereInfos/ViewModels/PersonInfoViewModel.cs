/*
 * Binds one person's record of further details (PersonenInfos) to a WPF view, with each property
 * stored through the inherited GetValue and SetValue. ReadValues copies the entity's fields into
 * these properties, and WriteValues copies them back, assigning only the fields whose values
 * differ. The child list follows the entered child count: setting AnzahlKinder adds or removes
 * KindViewModel entries, and ReadValues pads the stored children up to that count.
 * HasFahrerlaubnis, FührerscheinklassenSelection, ChildsCountMask and ChildNamesVisibility are
 * computed from stored values, so the code raises their change notifications by hand. ReadValues
 * with an entity and WriteValues both finish with ResetChangeTracker, after all assignments.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Components.DataBinding.ViewModels;
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.WeitereInfos.ViewModels;

/// <summary>
/// The generic argument binds ReadValues and WriteValues to PersonenInfos. ReadValues accepts null,
/// but WriteValues uses its argument at once and so expects an entity.
/// </summary>
public class PersonInfoViewModel : SingleDbDataItemViewModel<PersonenInfos>
{
    /// <summary>
    /// Fixed at true because this view model carries TechDaten: ReadValues loads it and WriteValues
    /// hands it to WriteTechDaten.
    /// </summary>
    public override bool SupportsTechDaten { get; } = true;
    /// <summary>
    /// PersonId is used only when no entity is passed, so a new record still knows its person. When
    /// an entity is given, PersonID is left to ReadValues, which takes Item.PersonID.
    /// </summary>
    public PersonInfoViewModel(int PersonId, PersonenInfos? DbItem = null) : base(DbItem)
    {
        if (DbItem == null)
            PersonID = PersonId;
    }
    #region PersonInfoViewModel

    /// <summary>
    /// Null until ReadValues assigns a collection, and while it is null the AnzahlKinder setter
    /// skips resizing. It holds wrappers of the stored, non-deleted children plus any blank entries
    /// added to reach the entered count.
    /// </summary>
    public ObservableCollection<KindViewModel>? Kinder
    {
        get => GetValue<ObservableCollection<KindViewModel>?>();
        set => SetValue(value);
    }
    /// <summary>
    /// The resize runs before SetValue, so the getter still returns the old count when
    /// ChangeChildCount is called. A null value is stored, but Kinder is left as it is because
    /// ChangeChildCount returns false at once. The setter ignores that return value.
    /// </summary>
    public int? AnzahlKinder
    {
        get => GetValue<int?>();
        set
        {
            if (Kinder != null)
                ChangeChildCount(AnzahlKinder, value);
            SetValue(value, ChildsCountChanged);
        }
    }
    /// <summary>
    /// ChildsCountMask is computed from AnzahlKinder and has no storage of its own, so its change
    /// has to be announced from the count's SetValue callback.
    /// </summary>
    void ChildsCountChanged()
    {
        RaisePropertyChanged(nameof(ChildsCountMask));
    }
    /// <summary>
    /// Exactly 1 picks the singular text; 0, 2 and null all pick the plural one.
    /// </summary>
    public string ChildsCountMask => AnzahlKinder == 1 ? "#0 Kind" : "#0 Kinder";
    /// <summary>
    /// The flag is true when a positive count has been entered or the list already has entries.
    /// Stored children therefore keep it true even when the count is 0 or null.
    /// </summary>
    public Visibility ChildNamesVisibility => (AnzahlKinder.GetValueOrDefault() > 0 || Kinder.Any()).ToVisibility();
    /// <summary>
    /// OldValue is never read; the difference is taken against the actual number of entries in
    /// Kinder. Growing the count adds blank children marked Aktiv. Shrinking removes only entries
    /// whose names are blank, one per pass, so named children are kept and the list can stay longer
    /// than the target. Example: 3 entries, 2 of them named, new value 1: diff is -2, the first
    /// pass removes the blank entry, the second finds none, and 2 entries remain.
    /// </summary>
    bool ChangeChildCount(int? OldValue, int? NewValue)
    {
        if (NewValue == null) return false;
        var curCnt = Kinder.Count();
        var diff = NewValue.Value - curCnt;
        if (diff > 0)
        {
            // Runs diff times. Raising 2 entries to 5 gives diff 3, so i takes 0, 1 and 2 and
            // three children are added.
            for (var i = 0; i <= diff - 1; i++)
                Kinder.Add(new KindViewModel(new PersonenInfosKinder()) { Status = PersonenInfosKindStatus.Aktiv });
        }
        else
        {
            // Runs -diff times. Lowering 4 entries to 1 gives diff -3, so there are three passes,
            // and each removes at most one unnamed entry.
            for (var i = 0; i <= diff * -1 - 1; i++)
            {
                // Concatenating two null parts gives an empty string, so an entry counts as
                // unnamed when both parts are null, empty or whitespace. One non-blank part keeps
                // the entry.
                var j = Kinder.FirstOrDefault(d => string.IsNullOrWhiteSpace(d.Name.Nachname + d.Name.Vorname));
                if (j != null)
                    Kinder.Remove(j);
            }
        }
        // Announced here because the list that ChildNamesVisibility reads has just been resized.
        RaisePropertyChanged(nameof(ChildNamesVisibility));
        return true;
    }
    public string? Familienstand
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    /// <summary>
    /// Only an exact ordinal match with the sentinel text means no licence; null, an empty string
    /// or any list of classes reads as true. Setting true stores null and clears earlier classes,
    /// and setting false replaces them with the sentinel.
    /// </summary>
    public bool HasFahrerlaubnis
    {
        get =>
            string.CompareOrdinal(Fuehrerscheinklassen, "Keine Fahrerlaubnis") != 0;
        set =>
            Fuehrerscheinklassen = value ? null : "Keine Fahrerlaubnis";
    }

    /// <summary>
    /// Reads and writes the same stored value as Fuehrerscheinklassen under a second binding name.
    /// An empty string is ignored and leaves the value unchanged, but null passes the check and
    /// clears it.
    /// </summary>
    public string? FührerscheinklassenSelection
    {
        get => Fuehrerscheinklassen;
        set
        {
            if (value != string.Empty)
                Fuehrerscheinklassen = value;
        }
    }
    /// <summary>
    /// The SetValue callback raises HasFahrerlaubnis and FührerscheinklassenSelection, because both
    /// read this value and have no storage of their own.
    /// </summary>
    public string? Fuehrerscheinklassen
    {
        get => GetValue<string?>();
        set => SetValue(value, () =>
        {
        RaisePropertiesChanged(nameof(HasFahrerlaubnis), nameof(FührerscheinklassenSelection));
        },
         nameof(Fuehrerscheinklassen));

    }
    public bool HilfsmittelAndere
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public string? HilfsmittelAndereDetails
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public bool HilfsmittelGehhilfe
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool HilfsmittelHoehrhilfe
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool HilfsmittelProthese
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public string? HilfsmittelProtheseDetails
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public bool HilfsmittelSehhilfe
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    /// <summary>
    /// Nullable, so an unset state separate from yes and no survives a round trip. ReadValues
    /// copies null as it is, and WriteValues compares with Equals, which treats null and false as
    /// different.
    /// </summary>
    public bool? Kfzvorhanden
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }
    public bool? KinderBetreuung
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }
    public bool KkAnspruchLeistungPflegekasse
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    /// <summary>
    /// WriteValues gives the entity a new ZeitraumType built from this value rather than this
    /// instance itself.
    /// </summary>
    public ZeitraumType KkAnspruchLeistungPflegekasseZeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }
    public DateTime? KkGueltigBis
    {
        get => GetValue<DateTime?>();
        set => SetValue(value);
    }
    public string? KkMitgliedsNr
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public int? KkPflegestufe
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }
    public int? KkStatus
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }
    public bool KkZuzahlungsbefreiung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool KkZuzahlungsbefreiungMedikamente
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool KkZuzahlungsbefreiungTransport
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public ZeitraumType KkZuzahlungsbefreiungZeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }
    public string? Konfektionsgröße
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public string? Konfession
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public int? KrankenkasseID
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }
    /// <summary>
    /// ReadValues overwrites the value from the constructor with Item.PersonID, and WriteValues
    /// writes it back when the two differ.
    /// </summary>
    public int PersonID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }
    public int? RentenanstaltID
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }
    public string? RentenanstaltRentenart
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public bool RentenanstaltRentenbezug
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public DateTime? RentenanstaltRentenbezugAb
    {
        get => GetValue<DateTime?>();
        set => SetValue(value);
    }
    public ZeitraumType RentenanstaltZeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }
    public string? Rentenversicherungsnummer
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public string? RvATAD
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public string? RvBereichsnummer
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public string? RvDF
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public string? RvMSATNR
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public string? Schuhgröße
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public DateTime? SchwerbehindertenAusweisGueltigBis
    {
        get => GetValue<DateTime?>();
        set => SetValue(value);
    }
    public bool SchwerbehindertenAusweisBeantragt
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public string? SchwerbehindertenAusweisNr
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    public bool SchwerbehindertenAusweisUnbefristet
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool SchwerbehindertenAusweisVorhanden
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    /// <summary>
    /// Written back only when Equals finds the boxed values different, so any exact change in the
    /// double counts, and null and 0 are treated as different.
    /// </summary>
    public double? SchwerbehinderungGdB
    {
        get => GetValue<double?>();
        set => SetValue(value);
    }
    public double? SchwerbehinderungGdS
    {
        get => GetValue<double?>();
        set => SetValue(value);
    }
    public bool? SchwerbehinderungGleichstellung
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }
    public ZeitraumType SchwerbehinderungGültigkeit
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }
    public bool? SchwerbehinderungVorhanden
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }
    public bool? SVAnmeldungErfolgt
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }
    public DateTime? SVAnmeldungErfolgtAm
    {
        get => GetValue<DateTime?>();
        set => SetValue(value);
    }
    public bool? SVAnmeldungErforderlich
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }
    public string? SVNr
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
    /// <summary>
    /// Unlike the Zeitraum fields, ReadValues assigns this without building a copy. WriteValues
    /// does not compare it but passes it to WriteTechDaten.
    /// </summary>
    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }
    public int? VersorgungsamtID
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichen1KL
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichenAG
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichenB
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichenBL
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichenG
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichenGL
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichenH
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public bool VersorgungsamtMerkzeichenRF
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    /// <summary>
    /// For a null entity only the child fields are reset: AnzahlKinder becomes 0 and Kinder an
    /// empty collection. All other properties keep their previous values, and the method returns
    /// before ResetChangeTracker.
    /// </summary>
    public override void ReadValues(PersonenInfos? Item)
    {
        if (Item == null)
        {
            // Set before Kinder is replaced, so the setter resizes whatever list is still held and
            // does nothing if Kinder is null.
            AnzahlKinder = 0;
            Kinder = [];
            return;
        }
        // Set before Kinder is rebuilt below. On a first load Kinder is still null and no resize
        // happens; on a reload the setter works on the old list, which is replaced right after.
        AnzahlKinder = Item.AnzahlKinder;
        Familienstand = Item.Familienstand;
        Fuehrerscheinklassen = Item.Fuehrerscheinklassen;
        HilfsmittelAndere = Item.HilfsmittelAndere;
        HilfsmittelAndereDetails = Item.HilfsmittelAndereDetails;
        HilfsmittelGehhilfe = Item.HilfsmittelGehhilfe;
        HilfsmittelHoehrhilfe = Item.HilfsmittelHoehrhilfe;
        HilfsmittelProthese = Item.HilfsmittelProthese;
        HilfsmittelProtheseDetails = Item.HilfsmittelProtheseDetails;
        HilfsmittelSehhilfe = Item.HilfsmittelSehhilfe;
        Kfzvorhanden = Item.Kfzvorhanden;
        // Children flagged as deleted in their TechDaten are left out, so both the list and the
        // padding below count only live records.
        var A = Item.Kinder.Where(x => !x.TechDaten.Geloescht).Select((PersonenInfosKinder kind) => new KindViewModel(kind)).ToArray();
        Kinder = new ObservableCollection<KindViewModel>(A);
        // Anzahl Kinder angleichen
        while (AnzahlKinder > Kinder.Count)
        {
            // Pads the list up to the entered count. A null count compares false and adds nothing,
            // and stored children beyond the count are kept. Example: count 3 with 2 live children
            // adds 1 blank entry.
            Kinder.Add(new KindViewModel(new PersonenInfosKinder()));
        }
        KinderBetreuung = Item.KinderBetreuung;
        KkAnspruchLeistungPflegekasse = Item.KkAnspruchLeistungPflegekasse;
        // A new ZeitraumType is built from the stored one, so edits in the view model do not
        // change the entity until WriteValues runs. The other Zeitraum fields follow the same
        // rule.
        KkAnspruchLeistungPflegekasseZeitraum = new(Item.KkAnspruchLeistungPflegekasseZeitraum);
        KkGueltigBis = Item.KkGueltigBis;
        KkMitgliedsNr = Item.KkMitgliedsNr;
        KkPflegestufe = Item.KkPflegestufe;
        KkStatus = Item.KkStatus;
        KkZuzahlungsbefreiung = Item.KkZuzahlungsbefreiung;
        KkZuzahlungsbefreiungMedikamente = Item.KkZuzahlungsbefreiungMedikamente;
        KkZuzahlungsbefreiungTransport = Item.KkZuzahlungsbefreiungTransport;
        KkZuzahlungsbefreiungZeitraum = new(Item.KkZuzahlungsbefreiungZeitraum);
        Konfektionsgröße = Item.Konfektionsgröße;
        Konfession = Item.Konfession;
        KrankenkasseID = Item.KrankenkasseID;
        PersonID = Item.PersonID;
        RentenanstaltID = Item.RentenanstaltID;
        RentenanstaltRentenart = Item.RentenanstaltRentenart;
        RentenanstaltRentenbezug = Item.RentenanstaltRentenbezug;
        RentenanstaltRentenbezugAb = Item.RentenanstaltRentenbezugAb;
        RentenanstaltZeitraum = new(Item.RentenanstaltZeitraum);
        Rentenversicherungsnummer = Item.Rentenversicherungsnummer;
        RvATAD = Item.RvATAD;
        RvBereichsnummer = Item.RvBereichsnummer;
        RvDF = Item.RvDF;
        RvMSATNR = Item.RvMSATNR;
        Schuhgröße = Item.Schuhgröße;
        SchwerbehindertenAusweisBeantragt = Item.SchwerbehindertenAusweisBeantragt;
        SchwerbehindertenAusweisGueltigBis = Item.SchwerbehindertenAusweisGueltigBis;
        SchwerbehindertenAusweisNr = Item.SchwerbehindertenAusweisNr;
        SchwerbehindertenAusweisUnbefristet = Item.SchwerbehindertenAusweisUnbefristet;
        SchwerbehindertenAusweisVorhanden = Item.SchwerbehindertenAusweisVorhanden;
        SchwerbehinderungGdB = Item.SchwerbehinderungGdB;
        SchwerbehinderungGdS = Item.SchwerbehinderungGdS;
        SchwerbehinderungGleichstellung = Item.SchwerbehinderungGleichstellung;
        SchwerbehinderungGültigkeit = new(Item.SchwerbehinderungGültigkeit);
        SchwerbehinderungVorhanden = Item.SchwerbehinderungVorhanden;
        SVAnmeldungErfolgt = Item.SVAnmeldungErfolgt;
        SVAnmeldungErfolgtAm = Item.SVAnmeldungErfolgtAm;
        SVAnmeldungErforderlich = Item.SVAnmeldungErforderlich;
        SVNr = Item.SVNr;
        TechDaten = Item.TechDaten;
        VersorgungsamtID = Item.VersorgungsamtID;
        VersorgungsamtMerkzeichen1KL = Item.VersorgungsamtMerkzeichen1KL;
        VersorgungsamtMerkzeichenAG = Item.VersorgungsamtMerkzeichenAG;
        VersorgungsamtMerkzeichenB = Item.VersorgungsamtMerkzeichenB;
        VersorgungsamtMerkzeichenBL = Item.VersorgungsamtMerkzeichenBL;
        VersorgungsamtMerkzeichenG = Item.VersorgungsamtMerkzeichenG;
        VersorgungsamtMerkzeichenGL = Item.VersorgungsamtMerkzeichenGL;
        VersorgungsamtMerkzeichenH = Item.VersorgungsamtMerkzeichenH;
        VersorgungsamtMerkzeichenRF = Item.VersorgungsamtMerkzeichenRF;
        // Runs only after every property above has been assigned, so it sees the fully loaded
        // state.
        ResetChangeTracker();
    } // ReadValues
    /// <summary>
    /// Every field is assigned only when it differs from the entity's value. Value types and
    /// nullables are compared with object.Equals, strings with string.Compare, and ZeitraumType
    /// fields with != and a new copy on write.
    /// </summary>
    public override void WriteValues(PersonenInfos Item)
    {
        // Equals on boxed nullables treats two nulls as equal and a null and a number as
        // different, so clearing the count to null reaches the entity.
        if (!Equals(Item.AnzahlKinder, AnzahlKinder))
            Item.AnzahlKinder = AnzahlKinder;
        // string.Compare ranks null before every string, so null versus an empty string counts as
        // a change and is assigned, while two nulls compare as 0 and are skipped.
        if (string.Compare(Item.Familienstand, Familienstand) != 0)
            Item.Familienstand = Familienstand;
        if (string.Compare(Item.Fuehrerscheinklassen, Fuehrerscheinklassen) != 0)
            Item.Fuehrerscheinklassen = Fuehrerscheinklassen;
        if (!Equals(Item.HilfsmittelAndere, HilfsmittelAndere))
            Item.HilfsmittelAndere = HilfsmittelAndere;
        if (string.Compare(Item.HilfsmittelAndereDetails, HilfsmittelAndereDetails) != 0)
            Item.HilfsmittelAndereDetails = HilfsmittelAndereDetails;
        if (!Equals(Item.HilfsmittelGehhilfe, HilfsmittelGehhilfe))
            Item.HilfsmittelGehhilfe = HilfsmittelGehhilfe;
        if (!Equals(Item.HilfsmittelHoehrhilfe, HilfsmittelHoehrhilfe))
            Item.HilfsmittelHoehrhilfe = HilfsmittelHoehrhilfe;
        if (!Equals(Item.HilfsmittelProthese, HilfsmittelProthese))
            Item.HilfsmittelProthese = HilfsmittelProthese;
        if (string.Compare(Item.HilfsmittelProtheseDetails, HilfsmittelProtheseDetails) != 0)
            Item.HilfsmittelProtheseDetails = HilfsmittelProtheseDetails;
        if (!Equals(Item.HilfsmittelSehhilfe, HilfsmittelSehhilfe))
            Item.HilfsmittelSehhilfe = HilfsmittelSehhilfe;
        if (!Equals(Item.Kfzvorhanden, Kfzvorhanden))
            Item.Kfzvorhanden = Kfzvorhanden;
        if (!Equals(Item.KinderBetreuung, KinderBetreuung))
            Item.KinderBetreuung = KinderBetreuung;
        if (!Equals(Item.KkAnspruchLeistungPflegekasse, KkAnspruchLeistungPflegekasse))
            Item.KkAnspruchLeistungPflegekasse = KkAnspruchLeistungPflegekasse;
        // On a difference the entity gets a new ZeitraumType built from the view model's value,
        // matching the copy that ReadValues makes in the other direction.
        if (Item.KkAnspruchLeistungPflegekasseZeitraum != KkAnspruchLeistungPflegekasseZeitraum)
            Item.KkAnspruchLeistungPflegekasseZeitraum = new(KkAnspruchLeistungPflegekasseZeitraum);
        if (!Equals(Item.KkGueltigBis, KkGueltigBis))
            Item.KkGueltigBis = KkGueltigBis;
        if (string.Compare(Item.KkMitgliedsNr, KkMitgliedsNr) != 0)
            Item.KkMitgliedsNr = KkMitgliedsNr;
        if (!Equals(Item.KkPflegestufe, KkPflegestufe))
            Item.KkPflegestufe = KkPflegestufe;
        if (!Equals(Item.KkStatus, KkStatus))
            Item.KkStatus = KkStatus;
        if (!Equals(Item.KkZuzahlungsbefreiung, KkZuzahlungsbefreiung))
            Item.KkZuzahlungsbefreiung = KkZuzahlungsbefreiung;
        if (!Equals(Item.KkZuzahlungsbefreiungMedikamente, KkZuzahlungsbefreiungMedikamente))
            Item.KkZuzahlungsbefreiungMedikamente = KkZuzahlungsbefreiungMedikamente;
        if (!Equals(Item.KkZuzahlungsbefreiungTransport, KkZuzahlungsbefreiungTransport))
            Item.KkZuzahlungsbefreiungTransport = KkZuzahlungsbefreiungTransport;
        if (Item.KkZuzahlungsbefreiungZeitraum != KkZuzahlungsbefreiungZeitraum)
            Item.KkZuzahlungsbefreiungZeitraum = new(KkZuzahlungsbefreiungZeitraum);
        if (string.Compare(Item.Konfektionsgröße, Konfektionsgröße) != 0)
            Item.Konfektionsgröße = Konfektionsgröße;
        if (string.Compare(Item.Konfession, Konfession) != 0)
            Item.Konfession = Konfession;
        if (!Equals(Item.KrankenkasseID, KrankenkasseID))
            Item.KrankenkasseID = KrankenkasseID;
        // Holds the entity's own ID after ReadValues, or the constructor's PersonId for a new
        // record, so the entity is tied to that person on save.
        if (!Equals(Item.PersonID, PersonID))
            Item.PersonID = PersonID;
        if (!Equals(Item.RentenanstaltID, RentenanstaltID))
            Item.RentenanstaltID = RentenanstaltID;
        if (string.Compare(Item.RentenanstaltRentenart, RentenanstaltRentenart) != 0)
            Item.RentenanstaltRentenart = RentenanstaltRentenart;
        if (!Equals(Item.RentenanstaltRentenbezug, RentenanstaltRentenbezug))
            Item.RentenanstaltRentenbezug = RentenanstaltRentenbezug;
        if (!Equals(Item.RentenanstaltRentenbezugAb, RentenanstaltRentenbezugAb))
            Item.RentenanstaltRentenbezugAb = RentenanstaltRentenbezugAb;
        if (Item.RentenanstaltZeitraum != RentenanstaltZeitraum)
            Item.RentenanstaltZeitraum = new(RentenanstaltZeitraum);
        if (string.Compare(Item.Rentenversicherungsnummer, Rentenversicherungsnummer) != 0)
            Item.Rentenversicherungsnummer = Rentenversicherungsnummer;
        if (string.Compare(Item.RvATAD, RvATAD) != 0)
            Item.RvATAD = RvATAD;
        if (string.Compare(Item.RvBereichsnummer, RvBereichsnummer) != 0)
            Item.RvBereichsnummer = RvBereichsnummer;
        if (string.Compare(Item.RvDF, RvDF) != 0)
            Item.RvDF = RvDF;
        if (string.Compare(Item.RvMSATNR, RvMSATNR) != 0)
            Item.RvMSATNR = RvMSATNR;
        if (string.Compare(Item.Schuhgröße, Schuhgröße) != 0)
            Item.Schuhgröße = Schuhgröße;
        if (!Equals(Item.SchwerbehindertenAusweisBeantragt, SchwerbehindertenAusweisBeantragt))
            Item.SchwerbehindertenAusweisBeantragt = SchwerbehindertenAusweisBeantragt;
        if (!Equals(Item.SchwerbehindertenAusweisGueltigBis, SchwerbehindertenAusweisGueltigBis))
            Item.SchwerbehindertenAusweisGueltigBis = SchwerbehindertenAusweisGueltigBis;
        // Compared like the other strings, so a number changed only from null to empty, or the
        // reverse, is still written.
        if (string.Compare(Item.SchwerbehindertenAusweisNr, SchwerbehindertenAusweisNr) != 0)
            Item.SchwerbehindertenAusweisNr = SchwerbehindertenAusweisNr;
        if (!Equals(Item.SchwerbehindertenAusweisUnbefristet, SchwerbehindertenAusweisUnbefristet))
            Item.SchwerbehindertenAusweisUnbefristet = SchwerbehindertenAusweisUnbefristet;
        if (!Equals(Item.SchwerbehindertenAusweisVorhanden, SchwerbehindertenAusweisVorhanden))
            Item.SchwerbehindertenAusweisVorhanden = SchwerbehindertenAusweisVorhanden;
        if (!Equals(Item.SchwerbehinderungGdB, SchwerbehinderungGdB))
            Item.SchwerbehinderungGdB = SchwerbehinderungGdB;
        if (!Equals(Item.SchwerbehinderungGdS, SchwerbehinderungGdS))
            Item.SchwerbehinderungGdS = SchwerbehinderungGdS;
        if (!Equals(Item.SchwerbehinderungGleichstellung, SchwerbehinderungGleichstellung))
            Item.SchwerbehinderungGleichstellung = SchwerbehinderungGleichstellung;
        if (Item.SchwerbehinderungGültigkeit != SchwerbehinderungGültigkeit)
            Item.SchwerbehinderungGültigkeit = new(SchwerbehinderungGültigkeit);
        if (!Equals(Item.SchwerbehinderungVorhanden, SchwerbehinderungVorhanden))
            Item.SchwerbehinderungVorhanden = SchwerbehinderungVorhanden;
        if (!Equals(Item.SVAnmeldungErfolgt, SVAnmeldungErfolgt))
            Item.SVAnmeldungErfolgt = SVAnmeldungErfolgt;
        if (!Equals(Item.SVAnmeldungErfolgtAm, SVAnmeldungErfolgtAm))
            Item.SVAnmeldungErfolgtAm = SVAnmeldungErfolgtAm;
        if (!Equals(Item.SVAnmeldungErforderlich, SVAnmeldungErforderlich))
            Item.SVAnmeldungErforderlich = SVAnmeldungErforderlich;
        if (string.Compare(Item.SVNr, SVNr) != 0)
            Item.SVNr = SVNr;
        if (!Equals(Item.VersorgungsamtID, VersorgungsamtID))
            Item.VersorgungsamtID = VersorgungsamtID;
        if (!Equals(Item.VersorgungsamtMerkzeichen1KL, VersorgungsamtMerkzeichen1KL))
            Item.VersorgungsamtMerkzeichen1KL = VersorgungsamtMerkzeichen1KL;
        if (!Equals(Item.VersorgungsamtMerkzeichenAG, VersorgungsamtMerkzeichenAG))
            Item.VersorgungsamtMerkzeichenAG = VersorgungsamtMerkzeichenAG;
        if (!Equals(Item.VersorgungsamtMerkzeichenB, VersorgungsamtMerkzeichenB))
            Item.VersorgungsamtMerkzeichenB = VersorgungsamtMerkzeichenB;
        if (!Equals(Item.VersorgungsamtMerkzeichenBL, VersorgungsamtMerkzeichenBL))
            Item.VersorgungsamtMerkzeichenBL = VersorgungsamtMerkzeichenBL;
        if (!Equals(Item.VersorgungsamtMerkzeichenG, VersorgungsamtMerkzeichenG))
            Item.VersorgungsamtMerkzeichenG = VersorgungsamtMerkzeichenG;
        if (!Equals(Item.VersorgungsamtMerkzeichenGL, VersorgungsamtMerkzeichenGL))
            Item.VersorgungsamtMerkzeichenGL = VersorgungsamtMerkzeichenGL;
        if (!Equals(Item.VersorgungsamtMerkzeichenH, VersorgungsamtMerkzeichenH))
            Item.VersorgungsamtMerkzeichenH = VersorgungsamtMerkzeichenH;
        if (!Equals(Item.VersorgungsamtMerkzeichenRF, VersorgungsamtMerkzeichenRF))
            Item.VersorgungsamtMerkzeichenRF = VersorgungsamtMerkzeichenRF;
        // TechDaten is not compared like the fields above. The entity's and the view model's
        // values both go to WriteTechDaten, which decides what to write.
        WriteTechDaten(Item.TechDaten, TechDaten);
        #endregion
        // Runs last, after every field has been written, as at the end of ReadValues.
        ResetChangeTracker();
    } // WriteValues
} // class PersonInfoViewModel
