/*
 * Internal template uses numbered in hundreds; 100, 200 and 300 carry a Display2 name and
 * description, while 301 to 305 sit in the 300 range without attributes.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum TemplateInternalUsageType
    {
        [Display2(Name = "Allgemein", Description = "Allgemeine Vorlagen")]
        Allgemein = 100,
        [Display2(Name = "Ziele und Kompetenzen (LUV)", Description = "LUV-Vorlagen für Ziele und Kompetenzen.")]
        ZieleKompetenzenLUV = 200,
        [Display2(Name = "AGH-Berichte", Description = "Berichtsvorlagen für AGH-Berichte.")]
        AghBerichte = 300,
        AGHAnwaltsbericht = 301,
        AghBericht = 302,
        AuftragsIndikatorTemplate = 303,
        LuvIntern = 304,
        Rechnung = 305
    }
}
