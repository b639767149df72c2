/*
 * Maps bank accounts to the catalog's banking entries, copying only the account number and bank
 * code. Only accounts whose Gültigkeit Von/Bis range Valid accepts for the current local time are
 * kept. Null input gives null rather than an empty array.
 */
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet {
    class BankingTypeAdapater {
        internal static typeSUPPLIEREXTENDED_INFOBANKING[] Adapt(IEnumerable<Bankverbindungen> Banken) {
            if(Banken is null) return null;
            return Banken.Where(x=>Raldero.Infrastructure.Extensions.DateTimeExtensions.Valid(System.DateTime.Now, x.Gültigkeit.Von, x.Gültigkeit.Bis))
                .Select(x=> new typeSUPPLIEREXTENDED_INFOBANKING() {
                    ACCOUNT_NUMBER = x.Konto.Nummer,
                    BANK_CODE = x.Konto.Bankleitzahl
                }).ToArray();

        }
    }
}
