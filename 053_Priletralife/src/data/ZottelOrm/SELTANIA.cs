/*
 * Names eight entries valued 0 to 7, every name beginning with Priletra.
 */
namespace Priletra.life.data.ZottelOrm;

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
