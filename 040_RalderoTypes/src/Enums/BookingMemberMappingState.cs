/*
 * Mapping states of booking members. Each member has a Description matching its Display name, plus
 * an icon name and a brush resource key for display.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum BookingMemberMappingState
{
    /// <summary>
    /// Every member has ShortName "W", so ShortName cannot distinguish these states; only Name,
    /// Description and the icon can.
    /// </summary>
    [Description("Nicht zugeordnet")]
    [Display(ShortName = "W", Name = "Nicht zugeordnet")]
    [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlGrayMedium")]
    NotMapped = 0,

    /// <summary>
    /// MappedAuto and Ready share the same icon and brush (symbol-ok-small, QlGreenDark), while
    /// MappedManual uses that icon in QlRedDark.
    /// </summary>
    [Description("Automatisch zugeordnet")]
    [Display(ShortName = "W", Name = "Automatisch zugeordnet")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
    MappedAuto = 1,

    [Description("Manuell zugeordnet")]
    [Display(ShortName = "W", Name = "Manuell zugeordnet")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlRedDark")]
    MappedManual = 2,

    /// <summary>
    /// NoMemberAssignment has the question-mark icon of NotMapped, but with a red brush instead of
    /// gray.
    /// </summary>
    [Description("Mitglied nicht zugeordnet")]
    [Display(ShortName = "W", Name = "Mitglied nicht zugeordnet")]
    [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlRedDark")]
    NoMemberAssignment = 3,

    [Description("Mitglied remote nicht gefunden")]
    [Display(ShortName = "W", Name = "Mitglied remote nicht gefunden")]
    [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlRedDark")]
    MemberNotFoundRemote = 4,

    [Description("Mitglied lokal nicht gefunden")]
    [Display(ShortName = "W", Name = "Mitglied lokal nicht gefunden")]
    [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlRedDark")]
    MemberNotFoundLocal = 5,

    /// <summary>
    /// IsBusy is the only member in QlYellowDark. MemberNotFoundRemote and MemberNotFoundLocal
    /// share its update icon, but in red.
    /// </summary>
    [Description("In Bearbeitung...")]
    [Display(ShortName = "W", Name = "In Bearbeitung...")]
    [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlYellowDark")]
    IsBusy = 6,

    [Description("Fertig.")]
    [Display(ShortName = "W", Name = "Fertig.")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
    Ready = 7,

    [Description("Es trat hier ein Fehler auf.")]
    [Display(ShortName = "W", Name = "Es trat hier ein Fehler auf.")]
    [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
    Error = 8
}
