/*
 * Names three sources a Faktura action can come from: Invoices, AghAccounting, Leistungen.
 */
namespace Priletra.life.Content.Faktura
{
    public enum ExecutionSources
    {
        Invoices,
        AghAccounting,
        Leistungen
    }
}
