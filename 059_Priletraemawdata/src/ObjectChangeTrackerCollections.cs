using System.Runtime.Serialization;

namespace Priletra.emaw.data
{
  /// <summary>
  /// Objects added to collection properties, keyed by the property name.
  /// </summary>
  [CollectionDataContract(ItemName = "AddedObjectsForProperty", KeyName = "CollectionPropertyName", ValueName = "AddedObjects")]
  public class ObjectsAddedToCollectionProperties : Dictionary<string, ObjectList>
  {
  }

  /// <summary>
  /// Objects removed from collection properties, keyed by the property name.
  /// </summary>
  [CollectionDataContract(ItemName = "DeletedObjectsForProperty", KeyName = "CollectionPropertyName", ValueName = "DeletedObjects")]
  public class ObjectsRemovedFromCollectionProperties : Dictionary<string, ObjectList>
  {
  }

  /// <summary>
  /// First recorded value of each changed property, keyed by the property name.
  /// </summary>
  [CollectionDataContract(ItemName = "OriginalValues", KeyName = "Name", ValueName = "OriginalValue")]
  public class OriginalValuesDictionary : Dictionary<string, object>
  {
  }

  /// <summary>
  /// Extra values set by a context partial class, keyed by name.
  /// </summary>
  [CollectionDataContract(ItemName = "ExtendedProperties", KeyName = "Name", ValueName = "ExtendedProperty")]
  public class ExtendedPropertiesDictionary : Dictionary<string, object>
  {
  }

  public static class ObjectWithChangeTrackerExtensions
  {
    /// <summary>
    /// Turns change tracking on for the item.
    /// </summary>
    public static void StartTracking(this IObjectWithChangeTracker trackingItem)
    {
      trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
    }
  }
}
