/*
 * Internal resource kinds 0 to 3, each with a German text in System.ComponentModel's Description
 * attribute; Allgemein is the default 0.
 */
namespace Raldero.Types.Enums
{
    public enum RessourcenartenInternArt
    {
        [System.ComponentModel.Description("Allgemeine Ressource")]
        Allgemein = 0,
        [System.ComponentModel.Description("Arbeitsstelle")]
        Arbeitsstellen = 1,
        [System.ComponentModel.Description("Priletra.class-Raum")]
        PriletraClassRoom = 2,
        [System.ComponentModel.Description("Raum")]
        Room = 3,
    }
}
