/*
 * Picks the DATEV exchange wizard's mode: four exports, then three imports matching every export
 * except Rechnungen.
 */
namespace Priletra.life
{
    public enum DatevAustauschWizardModi
    {
        ExportRechnungen,
        ExportBuchungsstapel,
        ExportKontobeschriftungen,
        ExportDebitorenKreditoren,
        ImportBuchungsstapel,
        ImportKontobeschriftungen,
        ImportDebitorenKreditoren,
    }
}
