/*
 * Two feed kinds, with News as the default 0 and Help as 1.
 */
using System.Runtime.CompilerServices;
using Priletra.life.Types;

namespace Priletra.life
{
    public enum InfocenterKindOfFeed
    {
        News,
        Help,
    }
}
