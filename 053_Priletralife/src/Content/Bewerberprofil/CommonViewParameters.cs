/*
 * Carries one active registration id, which only code inside the record can change after
 * construction.
 */
namespace Priletra.life.Content.Bewerberprofil
{
    public record CommonViewParameters
    {
        public CommonViewParameters(int activeRegId)
        {
            ActiveRegistrationId = activeRegId;
        }

        public int ActiveRegistrationId { get; private set; }
    }
}
