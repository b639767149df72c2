/*
 * Callback an implementer receives when the weekly hours change.
 */
namespace Priletra.life
{
    public interface IStundenzahlChanged
    {
        void WochenStundenChanged();
    }
}
