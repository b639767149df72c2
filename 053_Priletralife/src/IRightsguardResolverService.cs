/*
 * Answers permission questions: whether a routed command may run and whether a page may be viewed
 * or saved.
 */
using System.Windows.Input;
namespace Priletra.life
{
    public interface IRightsguardResolverService
    {
        bool AllowCommand(RoutedCommand Command);

        bool AllowSavePage();

        bool AllowViewPage();
    }
}
