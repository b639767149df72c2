/*
 * Message holding one tab item name, set by the constructor and readable only inside this
 * assembly.
 */
namespace Priletra.life
{
    public class BackstageNavigationMessage
    {
        internal string TabItemName { get; set; }

        public BackstageNavigationMessage(string TabItemName)
        {
            this.TabItemName = TabItemName;
        }
    }
}
