/*
 * Print data for an address: a company name paired with an address.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Ziele;

using Priletra.life.data;

public class AdressePrintModel
{
    public FirmennameType Name { get; set; } = new();
    public AdressenType Adresse { get; set; } = new();
}
