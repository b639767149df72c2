/*
 * Declares an empty internal adapter class with no members.
 */
namespace Priletra.renvaren.Adapters {

    internal class BildungshistorieAdapter
    {
    }
}
