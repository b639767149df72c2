using Priletra.life.data.EntityClasses;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;

namespace Priletra.life.Managers.Cases;

/// <summary>
/// Definition für AdressenDaten.
/// </summary>
public interface IAdressenBaseViewModel
{
    /// <summary>
    /// Id and Anzeigename identify and label one address of an addressable entity.
    /// </summary>
    int Id { get; set; }
    string Anzeigename { get; set; }
    int? BundeslandId { get; set; }
    string Eigenschaften { get; set; }
    bool IstHauptanschrift { get; set; }
    bool IstKorrespondenzanschrift { get; set; }
    int? LandId { get; set; }
    Raldero.Types.Enums.RechnungenSchnittstellenArt? RechnungSchnittstellenArt { get; set; }

    ZeitraumTypeViewModel Gültigkeit { get; set; }
    KommunikationTypeViewModel Kommunikation { get; set; }
    AdressenTypeViewModel Anschrift { get; set; }

    System.Collections.ObjectModel.ObservableCollection<FilterfelderAdressen> FilterfelderAdressen { get; set; }
    System.Collections.ObjectModel.ObservableCollection<ReferenznummerViewModel> Referenznummern { get; set; }
    /// <summary>
    /// Ids of reference numbers removed in the editor, kept so the deletion can be carried out on
    /// save.
    /// </summary>
    List<long> DeletedRefNummernIds { get; set; }

    // Methoden zum Prüfen auf Änderungen
    bool HasChanges { get; }
    /// <summary>
    /// HasChanges is a property while these are methods; the shown contract does not say how they
    /// differ.
    /// </summary>
    bool HasUnsavedChanges();
    bool AnyFilterfeldChanged();
    /// <summary>
    /// Resets edited values to those held when the data was loaded.
    /// </summary>
    void RestoreOriginalValues();
    /// <summary> The address entity in Context with the values written into it: a new one for a new address. </summary>
    AdressenBase GetDataSource(Priletra.life.data.QlDataContext Context);
}

/// <summary>
/// Federführender Falldatenstruktur, welche aktuell für Teilnehmer (Personen), Mitarbeiter (Personen), Kontakte (Personen) und Mitglieder (Kontakte) übergreifend angewendet wird.
/// </summary>
public interface IAddressableData
{
    public int Id { get; set; }
    public string DisplayName { get; set; }
    public IAdressenBaseViewModel[] Addresses { get; set; }

    /// <summary>
    /// Ha and Ka are read-only views derived from Addresses.
    /// </summary>
    public IAdressenBaseViewModel Ha { get; }
    public IAdressenBaseViewModel Ka { get; }
    public Raldero.Components.UI.ViewModelBase Parent { get; set; }
}

/// <summary>
/// Federführender Falldatenstruktur, welche aktuell für Teilnehmer, Mitarbeiter & Mitglieder angewendet wird.
/// </summary>
public interface IPersonData : IAddressableData
{
    /// <summary>
    /// Extends addressable data with name and photo for person-based case types.
    /// </summary>
    NameTypeViewModel Name { get; set; }
    byte[] PhotoData { get; set; }
    /// <summary>
    /// Placeholder sign used when PhotoData holds no image.
    /// </summary>
    Raldero.Components.Imaging.EmptyImageSign EmptyPhotoSign { get; }
}
