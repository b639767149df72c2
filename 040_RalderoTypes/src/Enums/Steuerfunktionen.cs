/*
 * Tax functions; 0 to 2 carry German Description texts for no, general and reduced VAT, while 3
 * and 4 are bare codes.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum Steuerfunktionen
    {
        [Description("Keine Mehrwertsteuer")]
        KeineSteuer = 0,
        [Description("Allgemeiner Mehrwertsteuer")]
        AllgemeineSteuer = 1,
        [Description("Ermäßigte Mehrwertsteuer")]
        ErmäßigteSteuer = 2,
        Mehrwertsteuer = 3,
        Vorsteuer = 4
    }
}
