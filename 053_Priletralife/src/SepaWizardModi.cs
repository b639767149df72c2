/*
 * SEPA wizard modes, with NichtGewählt at 0 as the unset default.
 */
namespace Priletra.life
{
    public enum SepaWizardModi
    {
        NichtGewählt,
        Lastschrift,
        Überweisung,
        Umsatzimport,
        Zahlungsimport
    }
}
