using Raldero.Infrastructure.Extensions;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Options;

/// <summary>
/// Edit copy of a school-leaving qualification; values are copied in by ReadValues and written back
/// by WriteValues.
/// </summary>
public class AbschlussViewModel : SingleDbDataItemViewModel<Schulabschluesse>
{
    /// <summary>
    /// Initialisiert eine neue Instanz von <see cref="AbschlussViewModel" />.
    /// </summary>
    public AbschlussViewModel()
    {
    }

    /// <summary>
    /// Initialisiert eine neue Instanz von <see cref="AbschlussViewModel" />.
    /// </summary>
    /// <inheritdoc />
    public AbschlussViewModel(Schulabschluesse Item)
    {
        OriginalItem = Item;
        ReadValues(Item);
    }

    /// <inheritdoc />
    public override bool SupportsTechDaten { get; } = true;

    /// <inheritdoc />
    public override void ReadValues(Schulabschluesse Item)
    {
        // A null item leaves every property at its default, e.g. ID 0 and a null name.
        if (Item == null) return;

        Bezeichnung = Item.Bezeichnung;
        MandantID = Item.MandantID;
        ID = Item.ID;
        Reihenfolge = Item.Reihenfolge;
        TechDaten = Item.TechDaten;
    }

    /// <inheritdoc />
    public override void WriteValues(Schulabschluesse Item)
    {
        // Each field is assigned only when it differs, so unchanged fields are not touched on the
        // entity.
        if (!Equals(Item.Bezeichnung, Bezeichnung))
            Item.Bezeichnung = Bezeichnung;
        if (!Equals(Item.ID, ID))
            Item.ID = ID;
        if (!Equals(Item.MandantID, MandantID))
            Item.MandantID = MandantID;
        if (!Equals(Item.Reihenfolge, Reihenfolge))
            Item.Reihenfolge = Reihenfolge;

        // Technical data is merged through the base helper rather than replaced as a whole.
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    /// <summary>
    /// Die ID <br/> Gehört zu <see cref="Schulabschluesse.ID"/>
    /// </summary>
    public int ID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    /// Die Reihenfolge <br/> Gehört zu <see cref="Schulabschluesse.Reihenfolge"/>
    /// </summary>
    public int Reihenfolge
    {
        get => GetValue<int>();
        set => SetValue(value);
    }
    /// <summary>
    /// IsObsolete
    /// </summary>
    public bool IsObsolete
    {
        get => GetValue<bool>();
        // Also raises a change for ObsoleteVisibility, because that property is derived from this
        // one and has no setter.
        set => SetValue(value, () => { RaisePropertyChanged(nameof(ObsoleteVisibility)); });
    }

    /// <summary>
    /// Gibt an, ob die Sichtbarkeit für das veraltete Feld aktiviert werden soll
    /// </summary>
    public Visibility ObsoleteVisibility
    {
        get => IsObsolete.ToVisibility();
    }

    /// <summary>
    /// ObsoleteNote
    /// </summary>
    public string ObsoleteNote
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Spezifiziert den Abschluß. <br/> Gehört zu <see cref="Schulabschluesse.Bezeichnung"/>
    /// </summary>
    [Required(ErrorMessage = "Geben Sie eine Bezeichnung ein, bevor Sie fortfahren.")]
    [MaxLength(150, ErrorMessage = "Das Feld Bezeichnung hat eine maximale Länge von 150 Zeichen. Kürzen Sie den eingegebenen Text.")]
    public string Bezeichnung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }


    /// <summary>
    /// Gibt an, ob der bestimmte Abschluss bei allen Mandanten verfügbar ist
    /// </summary>
    public int? MandantID
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    /// Gibt den Namen des zugrunde liegende Mandanten an
    /// </summary>
    public string Mandant
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// TechDaten
    /// </summary>
    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }
}
