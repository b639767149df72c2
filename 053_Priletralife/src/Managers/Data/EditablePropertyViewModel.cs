using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Data;

/// <summary>
/// Die View-Model nur für das Fenster zum Editieren der Statusdaten. 
/// </summary>
public class EditablePropertyViewModel : ViewModelBase
{
    #region private
    /// <summary>
    /// The editor holds plain values only; no change tracking is kept.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
    #endregion

    #region boilerplate
    /// <summary>
    /// Decides which of Datum or Status is meaningful and which editor IsDate and IsStatus show.
    /// </summary>
    public enum DataType
    {
        Datum,
        Teilnahmestatus
    }

    /// <summary>
    /// Plain fields, not properties, so WPF cannot bind to them; they only tell the caller where to
    /// write the edited value back.
    /// </summary>
    public DataType Type;
    public ViewMode Source;
    public string Prop;
    #endregion

    #region Properties
    /// <summary>
    /// Schreibgeschützter Bezeichner der Eigenschaft (für die Anzeige)
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Änderbarer Wert; gültig, wenn <see cref="IsDate"/> vorliegt
    /// </summary>
    public DateTime? Datum { get; set; }

    /// <summary>
    /// Änderbarer Wert; gültig, wenn <see cref="IsStatus"/> vorliegt
    /// </summary>
    public Raldero.Types.Enums.Teilnahmestatus Status { get; set; }
    
    /// <summary>
    /// UI-Proxy : es handelt sich um einen Datumswert
    /// </summary>
    public bool IsDate => Type == DataType.Datum;

    /// <summary>
    /// UI-Proxy: es handelt sich um eine Teilnahmestatusdefinition
    /// </summary>
    public bool IsStatus => Type == DataType.Teilnahmestatus;

    #endregion
}
