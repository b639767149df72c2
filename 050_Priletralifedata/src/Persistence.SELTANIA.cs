/*
 * Lists eight SELTANIA names, all prefixed Priletra, covering activation numbers, installations,
 * invoices, reports, statistics and contracts.
 */
namespace Priletra.life.data;

public enum SELTANIA
{
    PriletraAktivierungsnummern,
    PriletraAktivierungsnummernDbReg,
    PriletraInstallations,
    PriletraRechnungenTn,
    PriletraSupportReports,
    PriletraTnStatistik,
    PriletraVerträgeBedingungen,
    PriletraVerträgeDatenbanken    
}
