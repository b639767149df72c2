/*
 * Classifies internal resources as general, job or AGH placement, each with a Display2 short code,
 * name and description.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;
namespace Raldero.Types.Enums;

public enum InternalResourceType
{

    [Display2(
        ShortName = "AR",
        Name = "Allgemeine Ressource",
        Description = "Allgemeine Ressourcenart ohne spezifische Zugehörigkeit")]
    General = 0,

    [Display2(
         ShortName = "AS",
        Name = "Arbeitsstelle",
        Description = "Eine Ressourcenart vom Typ Arbeitsstelle")]
    Job = 1,

    [Display2(
         ShortName = "AGH",
        Name = "AGH-Einsatzstelle",
        Description = "Eine Ressourcenart vom Typ AGH-Einsatzstelle")]
    AghEinsatzstelle = 2,
    /// <summary>
    /// Undefined, value 3, has no Display2 attribute. General is 0 and therefore the type's default
    /// value.
    /// </summary>
    Undefined = 3
}
