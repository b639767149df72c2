/*
 * Context mode with no members, registered and activated by every new ContextManager.
 */
namespace Raldero.Infrastructure.ContextManager;

internal class ShellContextMode : IContextMode
{
}
