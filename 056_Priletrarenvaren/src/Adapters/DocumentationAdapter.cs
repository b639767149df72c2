/*
 * Declares an empty internal adapter class with no members.
 */
using Priletra.renvaren.AdapterModels;
using Priletra.renvaren.Data;
using System.Security.Cryptography;

namespace Priletra.renvaren.Adapters
{
    internal class DocumentationAdapter
    {

    }
}
