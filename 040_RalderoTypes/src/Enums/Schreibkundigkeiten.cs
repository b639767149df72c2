/*
 * Literacy codes whose member names repeat their numeric values 59 to 63, each with the same
 * German text in Display and Description; no member is 0, so default(Schreibkundigkeiten) is an
 * unnamed value.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum Schreibkundigkeiten
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "nicht ausreichend alphabetisiert")]
        [Description("nicht ausreichend alphabetisiert")]
        Code59 = 59,

        [System.ComponentModel.DataAnnotations.Display(Name = "Zweitschriftlerner")]
        [Description("Zweitschriftlerner")]
        Code60 = 60,

        [System.ComponentModel.DataAnnotations.Display(Name = "Nicht alphabetisiert")]
        [Description("Nicht alphabetisiert")]
        Code61 = 61,

        [System.ComponentModel.DataAnnotations.Display(Name = "Nicht lateinisch alphabetisiert (alt)")]
        [Description("Nicht lateinisch alphabetisiert (alt)")]
        Code62 = 62,

        [System.ComponentModel.DataAnnotations.Display(Name = "Lateinisch alphabetisiert")]
        [Description("Lateinisch alphabetisiert")]
        Code63 = 63,
        /// <summary>
        /// Zweitschriftlerner (64) carries no attributes, while Code60 (60) displays the same word;
        /// the two remain distinct values.
        /// </summary>
        Zweitschriftlerner = 64
    }
}
