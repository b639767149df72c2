using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Data;

using System;
using System.Linq;

using Raldero.Components.UI;


/// <summary>
/// ViewModele eines einzelnen Datensatzes des FPP. 
/// </summary>
/// <remarks>
/// Hierbei handelt es sich nicht um einen "echte" ViewModel, da die nötige Kommunikation noch nicht erstellt wurde; 
/// der Klassenname dient aber dazu, eventuell frühzeitig die entsprechende View auf einen erweiterten Datenkontext vorzubereiten. 
/// </remarks>
public class DataItemViewModel : ViewModelBase
{
    #region private
    /// <summary>
    /// Change tracking is off because this row is only displayed, never saved from here.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
    #endregion

    #region boilerplate
    /// <summary>
    /// Always set by every constructor; Teilnahme and Abschnitt stay null unless built from those
    /// entities.
    /// </summary>
    public Priletra.life.data.EntityClasses.PersonenBase Person { get; set; }

    /// <summary>
    /// Alle Teilnahmeverläufe des gleichen Datensatzes; So kann die Sicht korrigiert werden, um die nachgelagerten Verläufe zu berücksichtigen
    /// </summary>
    public Teilnahmeverlauf[] PersonTeilnahmen { get; set; }

    public Priletra.life.data.EntityClasses.Teilnahmeverlauf Teilnahme { get; set; }
    public TeilnahmeverlaufsStufen Abschnitt { get; set; }
    #endregion

    #region Properties
    /// <summary>
    /// Technische Daten des entsprechenden EF-Datenobjekts
    /// </summary>
    public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten
    {
        get => GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>();
        set => SetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>(value);
    }

    /// <summary>
    /// Only created by the stage constructor; null for person and participation rows.
    /// </summary>
    public AbschnittDataItemViewModel AbschnittDisplay { get; set; }

    /// <summary>
    /// Referenzwert je RefereenzArtID
    /// </summary>
    /// <param name="ArtID">Referenzart Id</param>
    /// <returns>Referenzwert (oder null)</returns>
    public string? this[int ArtID]
        => Person.Referenznummern.Where(r => r.ArtID == ArtID && !r.TechDaten.Geloescht).Select(r => r.Wert).FirstOrDefault();
    #endregion

    public DataItemViewModel(Priletra.life.data.EntityClasses.PersonenBase tn)
        => Person = tn;

    /// <summary>
    /// Chains to the person constructor so Person is the participation's participant.
    /// </summary>
    public DataItemViewModel(Priletra.life.data.EntityClasses.Teilnahmeverlauf tv)
        : this(tv.Teilnehmer)
        => this.Teilnahme = tv;

    /// <summary>
    /// The person comes from the stage's Registrierung; the stage also gets its own display row.
    /// </summary>
    public DataItemViewModel(data.EntityClasses.TeilnahmeverlaufsStufen stufe)
        : this(stufe.Registrierung)
    {
        this.Abschnitt = stufe;
        this.AbschnittDisplay = new AbschnittDataItemViewModel(stufe);
    }

    /// <summary>
    /// Interner (Database) Proxy, um von einem Nachfahren die Eigenschaftenänderung an die View weiterzuleiten
    /// </summary>
    /// <param name="PropertyName">Eigenschaft, die sich geändert hat</param>
    internal void Changed(string PropertyName)
        => RaisePropertyChanged(PropertyName);


    /// <summary>
    /// Elementsicht (FKP, FTP, FPP) hat sich geändert
    /// </summary>
    /// <param name="viewMode">Sicht</param>
    /// <remarks>
    /// Ändert nur die TechDaten Eigenschaft, die technischen Daten sind im Kontext der jeweiligen Sicht anzuzeigen
    /// </remarks>
    public void ApplyViewChange(ViewMode viewMode)
        => this.TechDaten = viewMode switch
        {
            ViewMode.Personen => this.Person.TechDaten,
            ViewMode.Teilnahme => this.Teilnahme.TechDaten,
            ViewMode.Abschnitt => this.Abschnitt.TechDaten,
            _ => throw new ArgumentOutOfRangeException(nameof(viewMode), viewMode, null)
        };
}
