/*
 * Message carrying a single action string set at construction.
 */
namespace Priletra.life
{
    public class ViewOperationMessage
    {
        public string Action;

        public ViewOperationMessage(string Action)
        {
            this.Action = Action;
        }
    }
}
