using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Seltania.Verträge.Models;
using Priletra.life.Content.Seltania.Verträge.ViewModels;
using System.Linq;

namespace Priletra.life.Content.Seltania.Verträge.ViewModels;

/// <summary>
///     ViewModel für eine Priletra-Vertragsbedingung (<see cref="PriletraVerträgeBedingungen" />).
/// </summary>
/// <remarks>
///     Ein <see cref="VertragBearbeitenPageViewModel" /> verwaltet eine Liste von Bedingungen;
///     jede Bedingung wird als eigenständiges ViewModel repräsentiert.
/// </remarks>
public class PriletraVertragsBedingungViewModel : SingleDbDataItemViewModel<PriletraVerträgeBedingungen>, ISupportsProductSelection
{
    /// <summary>
    ///     Initialisiert eine neue Instanz von <see cref="PriletraVertragsBedingungViewModel" />.
    /// </summary>
    /// <param name="parent">Das übergeordnete Vertrag-ViewModel.</param>
    /// <param name="item">Das <see cref="PriletraVerträgeBedingungen" />-Entity, das gekapselt wird.</param>
    public PriletraVertragsBedingungViewModel(VertragBearbeitenPageViewModel parent, PriletraVerträgeBedingungen item) : base(item)
    {
        // Parent must be set and hold a Vertrag, since PredefinedReferenceDate reads
        // Parent.Vertrag without a null check.
        Parent = parent;
    }

    /// <summary>
    ///     Das übergeordnete <see cref="VertragBearbeitenPageViewModel" />, zu dem diese Bedingung gehört.
    /// </summary>
    public VertragBearbeitenPageViewModel Parent
    {
        get => GetValue<VertragBearbeitenPageViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    ///     ID der Bedingung
    /// </summary>
    public int Id
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Version des zugeordneten Vertrags
    /// </summary>
    public int VertragVersion
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Vertragsnummer des zugeordneten Vertrags
    /// </summary>
    public int VertragsNr
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Technische Daten der Vertragsbedingung
    /// </summary>
    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Speicherplatz der Vertragsbedingung
    /// </summary>
    public int Speicherplatz
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Die ID des Produktes, das als Basisprodukt zugeordnet ist
    /// </summary>
    public int? BasisProduktId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Die ID des Produktes, das als Modulprodukt zugeordnet ist
    /// </summary>
    public int? ModulProduktId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Die ID des Produktes, das als Speicherprodukt zugeordnet ist
    /// </summary>
    public int? SpeicherProduktId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Das in <see cref="BasisProduktId" /> hinterlegte Produkt
    /// </summary>
    public ProduktViewModel BasisProdukt
    {
        get => GetValue<ProduktViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Das in <see cref="ModulProduktId" /> hinterlegte Produkt
    /// </summary>
    public ProduktViewModel ModulProdukt
    {
        get => GetValue<ProduktViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Das in <see cref="SpeicherProduktId" /> hinterlegte Produkt
    /// </summary>
    public ProduktViewModel SpeicherProdukt
    {
        get => GetValue<ProduktViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Produkt, für welches die Bedingung gültig ist.
    /// </summary>
    public string Modul
    {
        get => GetValue<string>();
        set => SetValue(value,
                        () =>
                        {
                            // Title is built from Modul, so it has to be refreshed when Modul
                            // changes; a change of Gültigkeitszeitraum does not raise this
                            // notification.
                            RaisePropertiesChanged(nameof(Title));
                        });
    }

    /// <summary>
    ///     Id des Mandanten, für welchen die Bedingung gültig ist.
    ///     Null, wenn Bedingung für alle Mandanten gültig ist.
    /// </summary>
    public int? MandantId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung sich auf die Berechnung der Teilnehmer bezieht.
    /// </summary>
    public bool IstTnBedingung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung sich auf die Berechnung der Texte bezieht.
    /// </summary>
    public bool IstTextBedingung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung sich auf die Berechnung der Plätze bezieht.
    /// </summary>
    public bool IstStoBedingung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung sich auf die einmalig berechneten Teilnehmer bezieht.
    /// </summary>
    public bool IstNichtTnvBedingung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung sich auf die Berechnung der Mitarbeiter bezieht.
    /// </summary>
    public bool IstMitarbeiterBedingung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung sich auf die Berechnung der gleichzeitigen Benutzer bezieht.
    /// </summary>
    public bool IstBenutzerBedingung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung ohne Abhängigkeiten aktiv ist.
    /// </summary>
    public bool IstAktivBedingung
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Von- und Bis-Datum, in welchem die Bedingung gültig ist.
    /// </summary>
    public ZeitraumType Gültigkeitszeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }

    /// <summary>
    ///     ID der Datenbank.
    /// </summary>
    public int? DatenbankId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Eine Beschreibung der Bedingung.
    /// </summary>
    public string Beschreibung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Anzahl der zum Mandanten gehörenden Lizenzen.
    /// </summary>
    public int? AnzahlLizenzen
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Anzahl der inkludierten Lizenzen des Mandanten.
    /// </summary>
    public int? AnzahlInklLizenzen
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ein kommaseparierter String von Modulen, durch welchen die Eigenschaften der Bedingung definiert werden.
    /// </summary>
    public string Eigenschaften
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Die von der Bedingung abgedeckten Berechnungsgrundlagen.
    /// </summary>
    /// <remarks>
    ///     Die Einträge sind <see cref="BedingungBerechnungsgrundlage" />-Werte, die aus den Ist…Bedingung-Feldern
    ///     gebildet werden.
    /// </remarks>
    public List<object> AdditionalModuleSettings
    {
        // WriteValues reads this list without a null check, so it must be set, as ReadValues does,
        // before any write.
        get => GetValue<List<object>>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Ob die Bedingung abgelaufen (Bis-Datum ist in der Vergangenheit) ist.
    /// </summary>
    public bool IsObsolete
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Anzeigename der Bedingung.
    /// </summary>
    public string Title => $"Modul: {Modul ?? "Nicht ausgewählt"}{(Gültigkeitszeitraum.Von == null && Gültigkeitszeitraum.Bis == null ? "" : $" ({Gültigkeitszeitraum})")} ";

    /// <inheritdoc />
    public override void ReadValues(PriletraVerträgeBedingungen? Item)
    {
        // A null entity leaves all current values untouched, including IsObsolete and
        // AdditionalModuleSettings.
        if (Item == null)
        {
            return;
        }

        // Every property is overwritten from the entity, so any unsaved edits in this view model
        // are lost when ReadValues runs again.
        Eigenschaften = Item.Eigenschaften;
        AnzahlInklLizenzen = Item.AnzahlInklLizenzen;
        AnzahlLizenzen = Item.AnzahlLizenzen;
        Beschreibung = Item.Beschreibung;
        DatenbankId = Item.DatenbankID;
        Gültigkeitszeitraum = Item.Gültigkeitszeitraum;
        Id = Item.ID;
        IstAktivBedingung = Item.IstAktivBedingung;
        IstBenutzerBedingung = Item.IstBenutzerBedingung;
        IstMitarbeiterBedingung = Item.IstMitarbeiterBedingung;
        IstNichtTnvBedingung = Item.IstNichtTnvBedingung;
        IstStoBedingung = Item.IstStoBedingung;
        IstTextBedingung = Item.IstTextBedingung;
        IstTnBedingung = Item.IstTnBedingung;
        MandantId = Item.MandantID;
        Modul = Item.Modul;
        BasisProduktId = Item.BasisProduktId;
        ModulProduktId = Item.ModulProduktId;
        SpeicherProduktId = Item.SpeicherProduktId;
        Speicherplatz = Item.Speicherplatz;
        VertragsNr = Item.VertragsNr;
        VertragVersion = Item.VertragVersion;

        // A condition counts as obsolete only when it has an end date strictly before today; an
        // open end (Bis is null) or an end date of today keeps it current.
        IsObsolete = Item.Gültigkeitszeitraum.Bis is { } bis && bis < DateTime.Today;
        // The flags are collected in a fixed order (text, participants, participants once,
        // employees, places, simultaneous users, active without dependencies), so the list order
        // does not follow the order in which the user ticked them.
        var settings = new List<BedingungBerechnungsgrundlage>();
        if (IstTextBedingung)
        {
            settings.Add(BedingungBerechnungsgrundlage.Text);
        }
        if (IstTnBedingung)
        {
            settings.Add(BedingungBerechnungsgrundlage.ActiveParticipants);
        }
        if (IstNichtTnvBedingung)
        {
            settings.Add(BedingungBerechnungsgrundlage.ParticipantCalculatedOnce);
        }
        if (IstMitarbeiterBedingung)
        {
            settings.Add(BedingungBerechnungsgrundlage.ActiveEmployees);
        }
        if (IstStoBedingung)
        {
            settings.Add(BedingungBerechnungsgrundlage.ActivePlaces);
        }
        if (IstBenutzerBedingung)
        {
            settings.Add(BedingungBerechnungsgrundlage.SimultanUsers);
        }
        if (IstAktivBedingung)
        {
            settings.Add(BedingungBerechnungsgrundlage.WithoutDependenciesActive);
        }
        // The list is exposed as object entries for the selection control; the write methods
        // recover the flags with OfType, so entries that are not BedingungBerechnungsgrundlage
        // values are ignored there.
        AdditionalModuleSettings = settings.OfType<object>().ToList();

        // A fresh TechDatenType is filled from the entity, so edits in the view model do not reach
        // Item.TechDaten until WriteValues copies them back.
        TechDaten = new TechDatenType();
        WriteTechDaten(TechDaten, Item.TechDaten);
    }

    /// <inheritdoc />
    public override void WriteValues(PriletraVerträgeBedingungen? Item)
    {
        // Item is dereferenced without a null check, so callers must pass an entity even though
        // the parameter is declared nullable.
        if (!Equals(Item.AnzahlInklLizenzen, AnzahlInklLizenzen))
        {
            Item.AnzahlInklLizenzen = AnzahlInklLizenzen;
        }

        if (!Equals(Item.DatenbankID, DatenbankId))
        {
            Item.DatenbankID = DatenbankId;
        }

        if (!Equals(Item.AnzahlLizenzen, AnzahlLizenzen))
        {
            Item.AnzahlLizenzen = AnzahlLizenzen;
        }

        if (!Equals(Item.Beschreibung, Beschreibung))
        {
            Item.Beschreibung = Beschreibung;
        }

        if (!Equals(Item.Eigenschaften, Eigenschaften))
        {
            Item.Eigenschaften = Eigenschaften;
        }

        // Each field is assigned only when it differs, so unchanged fields are not written to the
        // entity; Equals handles null on both sides, so null to null counts as unchanged.
        if (!Equals(Item.Modul, Modul))
        {
            Item.Modul = Modul;
        }

        // Whether an unchanged period is detected depends on how ZeitraumType defines equality.
        if (!Equals(Item.Gültigkeitszeitraum, Gültigkeitszeitraum))
        {
            Item.Gültigkeitszeitraum = Gültigkeitszeitraum;
        }

        // The Ist…Bedingung flags are written from AdditionalModuleSettings, not from the bool
        // properties of this view model; a flag set only on the property is not saved unless the
        // list also holds the matching value.
        if (!Equals(Item.IstAktivBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.WithoutDependenciesActive)))
        {
            // Each Ist…Bedingung flag becomes true if its value appears in the list at least once;
            // duplicates have no further effect and an empty list clears all seven flags.
            Item.IstAktivBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.WithoutDependenciesActive);
        }

        if (!Equals(Item.IstBenutzerBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.SimultanUsers)))
        {
            Item.IstBenutzerBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.SimultanUsers);
        }

        if (!Equals(Item.IstMitarbeiterBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveEmployees)))
        {
            Item.IstMitarbeiterBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveEmployees);
        }

        if (!Equals(Item.IstNichtTnvBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ParticipantCalculatedOnce)))
        {
            Item.IstNichtTnvBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ParticipantCalculatedOnce);
        }

        if (!Equals(Item.IstStoBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActivePlaces)))
        {
            Item.IstStoBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActivePlaces);
        }

        if (!Equals(Item.IstTextBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.Text)))
        {
            Item.IstTextBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.Text);
        }

        if (!Equals(Item.IstTnBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveParticipants)))
        {
            Item.IstTnBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveParticipants);
        }

        if (!Equals(Item.MandantID, MandantId))
        {
            Item.MandantID = MandantId;
        }

        if (!Equals(Item.BasisProduktId, BasisProduktId))
        {
            Item.BasisProduktId = BasisProduktId;
        }

        if (!Equals(Item.ModulProduktId, ModulProduktId))
        {
            Item.ModulProduktId = ModulProduktId;
        }

        if (!Equals(Item.SpeicherProduktId, SpeicherProduktId))
        {
            Item.SpeicherProduktId = SpeicherProduktId;
        }

        if (!Equals(Item.Speicherplatz, Speicherplatz))
        {
            Item.Speicherplatz = Speicherplatz;
        }
    }

    /// <summary>
    ///     Schreibt die Werte in das Entity und meldet jede Änderung an <paramref name="HistoryWriterAction" />.
    /// </summary>
    public void WriteValues(PriletraVerträgeBedingungen? Item, Action<string>? HistoryWriterAction = null)
    {
        // This overload also writes VertragsNr, VertragVersion and TechDaten, which the override
        // above does not write back.
        if (!Equals(Item.AnzahlInklLizenzen, AnzahlInklLizenzen))
        {
            // The message is built from the old entity value before the assignment; swapping the
            // two lines would log the new value twice.
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die Anzahl der inkl. Lizenzen von {Item.AnzahlInklLizenzen} zu {AnzahlInklLizenzen} wurde geändert");
            Item.AnzahlInklLizenzen = AnzahlInklLizenzen;
        }

        if (!Equals(Item.DatenbankID, DatenbankId))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die Datenbank wurde geändert (ID:{Item.DatenbankID} ->{DatenbankId}");
            Item.DatenbankID = DatenbankId;
        }

        if (!Equals(Item.AnzahlLizenzen, AnzahlLizenzen))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die Anzahl der Lizenzen von {Item.AnzahlLizenzen} zu {AnzahlLizenzen} wurde geändert");
            Item.AnzahlLizenzen = AnzahlLizenzen;
        }

        if (!Equals(Item.Beschreibung, Beschreibung))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die Beschreibung wurde geändert ({Item.Beschreibung} -> {Beschreibung})");
            Item.Beschreibung = Beschreibung;
        }

        if (!Equals(Item.Eigenschaften, Eigenschaften))
        {
            // Unlike the other entries, this message holds no old and new value, only the fact
            // that Eigenschaften changed.
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die Eigenschaften wurden geändert");
            Item.Eigenschaften = Eigenschaften;
        }

        if (!Equals(Item.Modul, Modul))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Das Modul wurde geändert ({Item.Modul} -> {Modul})");
            Item.Modul = Modul;
        }

        if (!Equals(Item.Gültigkeitszeitraum, Gültigkeitszeitraum))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Der Gültigkeitszeitraum wurde geändert ({Item.Gültigkeitszeitraum} -> {Gültigkeitszeitraum})");
            Item.Gültigkeitszeitraum = Gültigkeitszeitraum;
        }

        // The comparison uses the flag derived from AdditionalModuleSettings; since the branch only
        // runs when the entity value differs, the message shows the negated old entity value, which
        // is the value actually written. The same holds for the other six flags below.
        if (!Equals(Item.IstAktivBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.WithoutDependenciesActive)))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - IstAktivBedingung wurde geändert ({Item.IstAktivBedingung} -> {!Item.IstAktivBedingung})");
            Item.IstAktivBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.WithoutDependenciesActive);
        }

        if (!Equals(Item.IstBenutzerBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.SimultanUsers)))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - IstBenutzerBedingung wurde geändert ({Item.IstBenutzerBedingung} -> {!Item.IstBenutzerBedingung})");
            Item.IstBenutzerBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.SimultanUsers);
        }

        if (!Equals(Item.IstMitarbeiterBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveEmployees)))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - IstMitarbeiterBedingung wurde geändert ({Item.IstMitarbeiterBedingung} -> {!Item.IstMitarbeiterBedingung})");
            Item.IstMitarbeiterBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveEmployees);
        }

        if (!Equals(Item.IstNichtTnvBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ParticipantCalculatedOnce)))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - IstNichtTnvBedingung wurde geändert ({Item.IstNichtTnvBedingung} -> {!Item.IstNichtTnvBedingung})");
            Item.IstNichtTnvBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ParticipantCalculatedOnce);
        }

        if (!Equals(Item.IstStoBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActivePlaces)))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - IstStoBedingung wurde geändert ({Item.IstStoBedingung} -> {!Item.IstStoBedingung})");
            Item.IstStoBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActivePlaces);
        }

        if (!Equals(Item.IstTextBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.Text)))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - IstTextBedingung wurde geändert ({Item.IstTextBedingung} -> {!Item.IstTextBedingung})");
            Item.IstTextBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.Text);
        }

        if (!Equals(Item.IstTnBedingung, AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveParticipants)))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - IstTnBedingung wurde geändert ({Item.IstTnBedingung} -> {!Item.IstTnBedingung})");
            Item.IstTnBedingung = AdditionalModuleSettings.OfType<BedingungBerechnungsgrundlage>().Any(x => x == BedingungBerechnungsgrundlage.ActiveParticipants);
        }

        if (!Equals(Item.MandantID, MandantId))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die MandantenId wurde geändert ({Item.MandantID} -> {MandantId})");
            Item.MandantID = MandantId;
        }

        if (!Equals(Item.BasisProduktId, BasisProduktId))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die BasisProduktId wurde geändert ({Item.BasisProduktId} -> {BasisProduktId})");
            Item.BasisProduktId = BasisProduktId;
        }

        if (!Equals(Item.ModulProduktId, ModulProduktId))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die ModulProduktId wurde geändert ({Item.ModulProduktId} -> {ModulProduktId})");
            Item.ModulProduktId = ModulProduktId;
        }

        if (!Equals(Item.SpeicherProduktId, SpeicherProduktId))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Die SpeicherProduktId wurde geändert ({Item.SpeicherProduktId} -> {SpeicherProduktId})");
            Item.SpeicherProduktId = SpeicherProduktId;
        }

        if (!Equals(Item.Speicherplatz, Speicherplatz))
        {
            HistoryWriterAction?.Invoke($"PriletraBedingung {Id} - Der Speicherplatz wurde geändert ({Item.Speicherplatz} -> {Speicherplatz})");
            Item.Speicherplatz = Speicherplatz;
        }

        // VertragsNr and VertragVersion are updated without a history entry.
        if (!Equals(Item.VertragsNr, VertragsNr))
        {
            Item.VertragsNr = VertragsNr;
        }

        if (!Equals(Item.VertragVersion, VertragVersion))
        {
            Item.VertragVersion = VertragVersion;
        }

        // TechDaten is copied back into the entity's existing object rather than replacing it, and
        // always runs, with no history entry, whether or not anything changed.
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    /// <summary>
    ///     Q-Life-Bedingungen verfügen über TechDaten.
    /// </summary>
    public override bool SupportsTechDaten => true;

    /// <summary>
    ///     <para>
    ///         Der Startzeitpunkt des Vertragszeitraums wird genutzt, um den für den Zeitraum relevante Produktpreis
    ///         abzurufen.
    ///     </para>
    ///     <para>
    ///         Ist kein Startzeitpunkt hinterlegt, wird stattdessen das Auftragsdatum verwendet.
    ///     </para>
    /// </summary>
    public DateTime? PredefinedReferenceDate =>
        Parent.Vertrag.Vertragszeitraum.Von
        ?? Parent.Vertrag.Auftragsdatum;
}
