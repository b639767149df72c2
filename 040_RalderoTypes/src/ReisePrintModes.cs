/*
 * Chooses how a route printout looks: map only, text only, or both, with the implicit values 0, 1
 * and 2, and AlleReisen set explicitly to 3. The first three share the same EnumIcon and repeat
 * one label in both Display and Description.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types
{
    public enum ReisePrintModes {

        [EnumIcon("map-itinary")]
        [Display(ShortName = "Nur Karte",Name="Nur Karte")]
        [Description("Nur Karte")]
        Map,

        [EnumIcon("map-itinary")]
        [Display(ShortName = "Nur Text", Name = "Nur Text")]
        [Description("Nur Text")]
        Text,

        [EnumIcon("map-itinary")]
        [Display(ShortName = "Karte und Text", Name = "Karte und Text")]
        [Description("Karte und Text")]
        MapText,
        AlleReisen = 3

    }
}
