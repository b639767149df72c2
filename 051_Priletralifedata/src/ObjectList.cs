/*
 * List of arbitrary objects whose data contract serialization names each element ObjectValue.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priletra.life.data
{
    [CollectionDataContract(ItemName = "ObjectValue")]
    public class ObjectList : List<object>
    {
    }
}
