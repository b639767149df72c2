/*
 * Start modes for the Tn order wizard, with explicit values 0 to 6 that stay stable if reordered.
 */
namespace Priletra.life
{
    public enum TnOrderWizardStartModes
    {
        ContactFeedback = 0,
        JoinOrder = 1,
        AsaExtendPhaseOne = 2,
        AsaExitPhaseOne = 3,
        AghPrematureExit = 4,
        AghNoJoinOrder = 5,
        ExitOrder = 6
    }
}
