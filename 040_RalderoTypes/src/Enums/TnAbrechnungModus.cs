/*
 * Participant billing modes; 0, 1, 2 and 4 carry Display2 names, 100, 200 and 201 are also marked
 * EnumExclude, and 202 to 225 are bare codes.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum TnAbrechnungModus
    {
        [Display2(Name = "keine Angabe", ShortName = "kein")]
        Kein = 0,
        
        [Display2(Name = "Aktivierungs- und Vermittlungsgutschein", ShortName = "AVGS")]
        AVGS = 1,
        
        [Display2(Name = "Bildungsgutschein", ShortName = "BGS")]
        BGS = 2,

        /// <summary>
        /// Standard is 4, which leaves 3 without a member, so casting 3 gives an unnamed value.
        /// </summary>
        [Display2(Name = "Standard", ShortName = "STD")]
        Standard = 4,

        [EnumExclude]
        [Display2(Name = "Reha-Leistungsabrechnung", ShortName = "LBR")]
        LBR = 100,

        [EnumExclude]
        [Display2(Name = "AsA flex-Leistungsabrechnung vor 2024", ShortName = "AsA")]
        AsA = 200, // AsA vor 2024

        [EnumExclude]
        [Display2(Name = "AsA flex-Leistungsabrechnung ab 2024", ShortName = "AsA-24")]
        Asa24 = 201, // AsA ab 2024
        /// <summary>
        /// Names are case sensitive here, so AsaFlex (205) and AsAFlex (206), or AVGS (1) and Avgs
        /// (209), are distinct values.
        /// </summary>
        AnerkennungsVG7Abs2 = 202,
        Asa2024GrundBildung2025 = 203,
        Asa2024Heam2025 = 204,
        AsaFlex = 205,
        AsAFlex = 206,
        AsaFlexU = 207,
        AVG = 208,
        Avgs = 209,
        Bgs = 210,
        Bildungsgutschein = 211,
        Deaktiviert = 212,
        FestbetragEinzelleistungen = 213,
        FestbetragNebenkontakte = 214,
        Gemischter = 215,
        Gs = 216,
        Kml = 217,
        nichtAbrechenbar = 218,
        NotSet = 219,
        StandardLbr = 220,
        StandardUE = 221,
        Std = 222,
        TnLbrBasierend = 223,
        UEM = 224,
        Unbekannt = 225
    }
}
