using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Verwendungszweck eines Zertifikats
    /// </summary>
    public enum ZertifikatVerwendungszweck
    {
        /// <summary>
        ///  Digitale Zertifikate für EMAW-Signatur von Anhängen und Dokumenten.
        /// </summary>
        [EnumIcon(iconName: "EmawLogo")]
        [Display2("Digitale Signatur von Dokumenten für EMAW")]
        EMAW = 0,

        /// <summary>
        /// Authentifizierung für LBR
        /// </summary>
        [EnumIcon(iconName: "DrvLogo")]
        [Display2("Authentifizierung für LBR")]
        LBR = 1,

        /// <summary>
        /// Authentifizierung für das BAMF
        /// </summary>
        [EnumIcon(iconName: "BAMF")]
        [Display2("Authentifizierung für BAMF")]
        BAMF = 2
    }
}
