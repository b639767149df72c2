using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Active is 0, so an unset state counts as active and its assignments are shown.
    /// </summary>
    public enum ResponsibilityState
    {
        /// <summary>
        /// The Contract/Teach-In/... is active and thus its resource assignments will be DISPLAYED
        /// </summary>        
        [Display2(ShortName = "A", Name = "Aktiv")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlYellowDark)]
        Active = 0,
        /// <summary>
        /// The Contract/Teach-In/... is NOT active and thus its resource assignments will NOT be DISPLAYED
        /// </summary>
        [Display2(ShortName = "NA", Name = "Inaktiv")]
        [EnumIcon("button-cancel-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        Inactive = 1
    }
}
