/*
 * Payment execution mode; the default value 0 of this type is EinmaligeZahlung.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum BankverbindungAusführungsmodalität
{
    [Description("Einmalige Zahlung")]
    EinmaligeZahlung = 0,

    [Description("Wiederkehrende Zahlung")]
    WiederkehrendeZahlung = 1
}
