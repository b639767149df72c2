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
        [EnumIcon(TemplateRessourceKeyName: "EmawLogo")]
        [Display2("Digitale Signatur von Dokumenten für EMAW")]
        EMAW = 0,

        /// <summary>
        /// Authentifizierung für LBR
        /// </summary>
        [EnumIcon(TemplateRessourceKeyName: "DrvLogo")]
        [Display2("Authentifizierung für LBR")]
        LBR = 1,

        /// <summary>
        /// Authentifizierung für das BAMF
        /// </summary>
        [EnumIcon(TemplateRessourceKeyName: "BAMF")]
        [Display2("Authentifizierung für BAMF")]
        BAMF = 2
    }
}
