/*
 * Editable view model for one Positionen row. ReadValues copies fields in from the entity, and
 * WriteCurrentValues copies them back. Bezeichnung, Beschreibung and TechDaten are stored through
 * the base class's GetValue/SetValue. ID is a plain property that is read but never written back.
 * When writing, each field is compared with static Equals, which handles nulls, and is assigned
 * only when it differs. TechDaten goes back field by field into the entity's existing TechDaten
 * object rather than replacing it.
 */
using Raldero.Components.Editors;
using Raldero.Infrastructure.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

#nullable disable warnings
public class PositionItemViewModel : SelectEditBaseModel, IReadWriteData<Positionen>
{
    #region Constructiors
    public PositionItemViewModel()
    {
    }
    /// <summary>
    /// Fills the model from Entry at once, so Entry must not be null.
    /// </summary>
    public PositionItemViewModel(Positionen Entry)
    {
        ReadValues(Entry);
    }
    #endregion

    #region Strings
    /// <summary>
    /// Plain auto-property outside GetValue/SetValue; WriteCurrentValues does not copy it to the
    /// entity.
    /// </summary>
    public int ID { get; set; }
    public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }
    public string Beschreibung { get => GetValue<string>(); set => SetValue(value); }
    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
    #endregion

    #region Methoden
    public virtual void ReadValues(Positionen DbItem)
    {
        Bezeichnung = DbItem.Bezeichnung;
        Beschreibung = DbItem.Beschreibung;
        ID = DbItem.ID;
        TechDaten = DbItem.TechDaten;
    }
    /// <summary>
    /// Requires both DbItem.TechDaten and this model's TechDaten to be non-null, because their
    /// members are read without checks. Only the Archiviert*, Geloescht* and Geaendert* fields of
    /// TechDaten are transferred.
    /// </summary>
    public virtual void WriteCurrentValues(Positionen DbItem)
    {
        if (!Equals(DbItem.Bezeichnung, Bezeichnung))
            DbItem.Bezeichnung = Bezeichnung;
        if (!Equals(DbItem.Beschreibung, Beschreibung))
            DbItem.Beschreibung = Beschreibung;
        if (!Equals(DbItem.TechDaten.Archiviert, TechDaten.Archiviert))
            DbItem.TechDaten.Archiviert = TechDaten.Archiviert;
        if (!Equals(DbItem.TechDaten.ArchiviertUser, TechDaten.ArchiviertUser))
            DbItem.TechDaten.ArchiviertUser = TechDaten.ArchiviertUser;
        if (!Equals(DbItem.TechDaten.ArchiviertDatum, TechDaten.ArchiviertDatum))
            DbItem.TechDaten.ArchiviertDatum = TechDaten.ArchiviertDatum;
        if (!Equals(DbItem.TechDaten.Geloescht, TechDaten.Geloescht))
            DbItem.TechDaten.Geloescht = TechDaten.Geloescht;
        if (!Equals(DbItem.TechDaten.GeloeschtUser, TechDaten.GeloeschtUser))
            DbItem.TechDaten.GeloeschtUser = TechDaten.GeloeschtUser;
        if (!Equals(DbItem.TechDaten.GeloeschtDatum, TechDaten.GeloeschtDatum))
            DbItem.TechDaten.GeloeschtDatum = TechDaten.GeloeschtDatum;
        if (!Equals(DbItem.TechDaten.GeaendertUser, TechDaten.GeaendertUser))
            DbItem.TechDaten.GeaendertUser = TechDaten.GeaendertUser;
        if (!Equals(DbItem.TechDaten.GeaendertDatum, TechDaten.GeaendertDatum))
            DbItem.TechDaten.GeaendertDatum = TechDaten.GeaendertDatum;
    }
    #endregion
}
