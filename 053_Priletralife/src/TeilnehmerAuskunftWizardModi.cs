/*
 * Single-member enum, so InGe is both the only mode and the default value 0.
 */
namespace Priletra.life
{
    public enum TeilnehmerAuskunftWizardModi
    {
        InGe
    }
}
