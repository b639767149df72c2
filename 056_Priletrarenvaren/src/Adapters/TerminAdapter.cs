/*
 * Declares an empty internal adapter class with no members.
 */
using Priletra.renvaren.Data;

namespace Priletra.renvaren.Adapters {

    internal class TerminAdapter
    {
    }
}
