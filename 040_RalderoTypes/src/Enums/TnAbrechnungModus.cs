using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Value 3 is skipped, Standard is 4.
    /// </summary>
    public enum TnAbrechnungModus
    {
        [Display2(Name = "keine Angabe", ShortName = "kein")]
        Kein = 0,
        
        [Display2(Name = "Aktivierungs- und Vermittlungsgutschein", ShortName = "AVGS")]
        AVGS = 1,
        
        [Display2(Name = "Bildungsgutschein", ShortName = "BGS")]
        BGS = 2,

        [Display2(Name = "Standard", ShortName = "STD")]
        Standard = 4,

        /// <summary>
        /// The excluded modes stay valid values but are left out of enum listings.
        /// </summary>
        [EnumExclude]
        [Display2(Name = "Reha-Leistungsabrechnung", ShortName = "LBR")]
        LBR = 100,

        /// <summary>
        /// AsA and Asa24 are split by year with values 200 and 201.
        /// </summary>
        [EnumExclude]
        [Display2(Name = "AsA flex-Leistungsabrechnung vor 2024", ShortName = "AsA")]
        AsA = 200, // AsA vor 2024

        [EnumExclude]
        [Display2(Name = "AsA flex-Leistungsabrechnung ab 2024", ShortName = "AsA-24")]
        Asa24 = 201, // AsA ab 2024
    }
}
