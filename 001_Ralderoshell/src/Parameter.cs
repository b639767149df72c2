/*
 * Empty common base that lets URIs and instance switches share one argument array.
 */
namespace Raldero.shell;

internal class Parameter
{
}
