using System.Runtime.Serialization;

namespace Priletra.emaw.data
{
  /// <summary>
  /// This list is used prior to .net 4
  /// </summary>
  [CollectionDataContract(ItemName = "ObjectValue")]
  public class ObjectList : List<object>
  {
  }
}
