/*
 * Concrete SmartCollection holding KategorieModel items, with no behaviour of its own.
 */
namespace Priletra.text.common.Collections
{
    using Priletra.text.common.Models;

    public class KategorienCollection : SmartCollection<KategorieModel>
    {
        public KategorienCollection() : base() { }
    }
}
