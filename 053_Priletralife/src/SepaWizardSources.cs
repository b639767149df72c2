/*
 * Source for the SEPA wizard: Rechnungsschreibung (0) or AghAbrechnungen (1).
 */
namespace Priletra.life
{
    public enum SepaWizardSources
    {
        Rechnungsschreibung = 0,
        AghAbrechnungen = 1
    }
}
