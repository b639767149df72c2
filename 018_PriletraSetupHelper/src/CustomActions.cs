/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace Priletra.Setup.Helper
{
    public class CustomActions
    {
        public CustomActions()
        {
        }
    }
}
