using DevExpress.Mvvm;
using System;

namespace Priletra.life.Ribbon.Customization;

/// <summary>
/// Wraps one profile for the edit dialog; the filter action is supplied by the caller.
/// </summary>
public class RibbonProfileEditViewModel : ViewModelBase
{
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonProfileEditViewModel"/>-Klasse.
    /// </summary>
    /// <param name="Profile">Ribbon-Konfi, die bearbeitet werden soll.</param>
    public RibbonProfileEditViewModel(RibbonProfileViewModel Profile)
    {
        this.Profile = Profile;
    }

    /// <summary>
    /// Ruft das zu bearbeitende Profil ab oder legt es fest.
    /// </summary>
    public RibbonProfileViewModel Profile
    {
        get { return GetValue<RibbonProfileViewModel>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft die auszuführende <see cref="Action"/> für die Filteraktion ab oder legt sie fest.
    /// </summary>
    public Action ApplyFilterAction { get; set; }
}
