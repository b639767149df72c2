/*
 * Three internal wizard modes, with NichtGewählt as the default value 0.
 */
using Priletra.life.Types;
namespace Priletra.life
{
    internal enum SepaConvertWizardModi
    {
        NichtGewählt,
        AktMandant,
        AlleMandanten
    }
}
