/*
 * SEPA mandate kinds. SEPAFirmen is declared after SEPABasisCORE but has value 1, so
 * Enum.GetValues lists COR1, Firmen and CORE in that order, then 3 to 5.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum BankverbindungMandatsart
{
    [Description("SEPA-Basislastschrift mit verkürzter Laufzeit (SEPA COR1 Direct Debit)")]
    SEPABasisCOR1 = 0,

    [Description("SEPA-Basislastschrift (SEPA CORE Direct Debit)")]
    SEPABasisCORE = 2,

    [Description("SEPA-Firmenlastschrift (SEPA Business to business Direct Debit)")]
    SEPAFirmen = 1,
    B2BDirectDebitMandate = 3,
    CoreDirectDebitMandate = 4,
    CoreDirectDebitMandateBasedOnEbics = 5
}
