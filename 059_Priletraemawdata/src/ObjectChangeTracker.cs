using System.Runtime.Serialization;

namespace Priletra.emaw.data
{
  /// <summary>
  /// This maintains an internal state for the object. Is also 
  ///   leveraged to check for state changes to the object graph.
  /// </summary>
  [DataContract(IsReference = true)]
  public class ObjectChangeTracker
  {

    /// <summary>
    /// Fires when the ObjectState of ObjectState has changed.
    /// </summary>
    public event EventHandler<ObjectStateChangingEventArgs> ObjectStateChanging;

    /// <summary>
    /// This is called by ObjectState when the state is changing.
    /// </summary>
    /// <param name="newState"></param>
    protected virtual void OnObjectStateChanging(ObjectState newState)
    {
      if (ObjectStateChanging != null)
      {
        ObjectStateChanging(this, new ObjectStateChangingEventArgs
                                  {NewState = newState});
      }
    }

    /// <summary>
    /// Called when deserialization starts.
    /// </summary>
    [OnDeserializing]
    public void OnDeserializingMethod(StreamingContext context)
    {
      _isDeserializing = true;
    }

    /// <summary>
    /// Called when deserialization has finished.
    /// </summary>
    [OnDeserialized]
    public void OnDeserializedMethod(StreamingContext context)
    {
      _isDeserializing = false;
    }

    /// <summary>
    /// Accept the current state as accurate, resets everything
    /// </summary>
    public void AcceptChanges()
    {
      // Listeners see Unchanged before the original values and collection lists are cleared, so a
      // handler can still read what is about to be discarded.
      OnObjectStateChanging(ObjectState.Unchanged);
      // clear original values collection
      OriginalValues.Clear();

      // clear object lists
      ObjectsAddedToCollectionProperties.Clear();
      ObjectsRemovedFromCollectionProperties.Clear();

      // Accepting changes always leaves tracking on, whatever it was before.
      ChangeTrackingEnabled = true;
      _objectState = ObjectState.Unchanged;
    }

    /// <summary>
    /// used for setting state when graph is being fixedup
    /// </summary>
    internal void FixupSingleEntity(IObjectWithChangeTracker relatedEntity, IObjectWithChangeTracker previousValue,
                                    string propertyName)
    {
      if (ChangeTrackingEnabled)
      {
        // if OriginalValue already contains this original value, we know that 
        // the value has been changed before and we want to retain the first original value
        // as it is the correct value
        if (OriginalValues.ContainsKey(propertyName) &&
            OriginalValues[propertyName] == relatedEntity)
        {
          // The property is back to its first recorded value, so the entry is dropped rather than
          // kept as a change.
          OriginalValues.Remove(propertyName);
        }
        else
        {
          // if this is the first time this property has changed, save off the original property reference
          RecordOriginalValue(propertyName, previousValue);
        }

        if (relatedEntity != null)
        {
          // A newly linked entity starts tracking too, so later edits to it are recorded.
          if (!relatedEntity.ChangeTracker.ChangeTrackingEnabled)
            relatedEntity.StartTracking();
        }
      }
    }

    /// <summary>
    /// Only the first value per property is kept, and nothing is recorded while the object is
    /// Added, since an insert has no original row.
    /// </summary>
    internal void RecordOriginalValue(string propertyName, object value)
    {
      // don't record value changes on insert or when disabled
      if (_changeTrackingEnabled && _objectState != ObjectState.Added)
      {
        // only keep first value set
        if (!OriginalValues.ContainsKey(propertyName)) OriginalValues[propertyName] = value;
      }
    }

    internal void RecordAdditionToCollectionProperties(string propertyName, object value)
    {
      if (_changeTrackingEnabled)
      {
        // An addition that undoes an earlier removal cancels it instead of being listed twice; an
        // empty list removes its key.
        if (ObjectsRemovedFromCollectionProperties.ContainsKey(propertyName) &&
            (ObjectsRemovedFromCollectionProperties[propertyName].Contains(value)))
        {
          ObjectsRemovedFromCollectionProperties[propertyName].Remove(value);

          if (ObjectsRemovedFromCollectionProperties[propertyName].Count == 0)
            ObjectsRemovedFromCollectionProperties.Remove(propertyName);
        }
        else
        {
          if (ObjectsAddedToCollectionProperties.ContainsKey(propertyName))
            ObjectsAddedToCollectionProperties[propertyName].Add(value);
          else
          {
            ObjectsAddedToCollectionProperties[propertyName] = new ObjectList {value};
          }
        }
      }
    }

    internal void RecordRemovalFromCollectionProperties(string propertyName, object value)
    {
      if (_changeTrackingEnabled)
      {
        // A removal that undoes an earlier addition cancels it, so an item added and removed again
        // leaves no trace.
        if (ObjectsAddedToCollectionProperties.ContainsKey(propertyName) &&
            (ObjectsAddedToCollectionProperties[propertyName].Contains(value)))
        {
          ObjectsAddedToCollectionProperties[propertyName].Remove(value);

          if (ObjectsAddedToCollectionProperties[propertyName].Count == 0)
            ObjectsAddedToCollectionProperties.Remove(propertyName);
        }
        else
        {
          if (ObjectsRemovedFromCollectionProperties.ContainsKey(propertyName))
          {
            // A value is never listed twice as removed from the same property.
            if (!(ObjectsRemovedFromCollectionProperties[propertyName].Contains(value)))
            {
              ObjectsRemovedFromCollectionProperties[propertyName].Add(value);
            }
          }
          else
          {
            ObjectsRemovedFromCollectionProperties[propertyName] = new ObjectList {value};
          }
        }
      }
    }

    #region Private State

    /// <summary>
    /// New instances start as Added with tracking off until StartTracking or AcceptChanges turns it
    /// on.
    /// </summary>
    private ObjectState _objectState = ObjectState.Added;
    private bool _isDeserializing;

    // these are lazy instantiated
    private ObjectsAddedToCollectionProperties _objectsAddedToCollections = new ObjectsAddedToCollectionProperties();
    private ObjectsRemovedFromCollectionProperties _objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties();
    private bool _changeTrackingEnabled;
    private OriginalValuesDictionary _originalValues;
    private ExtendedPropertiesDictionary _extendedProperties;

    #endregion Private State

    #region Public Accessors

    /// <summary>
    /// Returns the current state of the Object.
    /// </summary>
    [DataMember]
    public ObjectState State
    {
      get { return _objectState; }
      set
      {
        // setting record state to changed or deleted is only allowed when change tracking
        // is enabled or during deserialization
        if (_isDeserializing || _changeTrackingEnabled)
        {
          OnObjectStateChanging(value);
          _objectState = value;
        }
      }
    }

    /// <summary>
    /// Turns change tracking on or off.
    /// </summary>
    public bool ChangeTrackingEnabled
    {
      get { return _changeTrackingEnabled; }
      set { _changeTrackingEnabled = value; }
    }

    /// <summary>
    /// contains the navigation properties that have been removed
    /// from sets. The key is the set name and value is the object
    /// that was removed.
    /// </summary>
    [DataMember]
    public ObjectsRemovedFromCollectionProperties ObjectsRemovedFromCollectionProperties
    {
      // The fields can be null after deserialization, since field initializers do not run then, so
      // each getter recreates its collection on demand.
      get { return _objectsRemovedFromCollections ?? (_objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties()); }
    }

    /// <summary>
    /// Original values recorded during object operations
    /// </summary>
    [DataMember]
    public OriginalValuesDictionary OriginalValues
    {
      get { return _originalValues ?? (_originalValues = new OriginalValuesDictionary()); }
    }

    /// <summary>
    /// contains extended properties that are set by a context partial class.
    /// </summary>
    [DataMember]
    public ExtendedPropertiesDictionary ExtendedProperties
    {
      get { return _extendedProperties ?? (_extendedProperties = new ExtendedPropertiesDictionary()); }
    }

    /// <summary>
    /// Contains the navigation properties that have been added to collections
    /// The key is the name of the set and the value is the related object.
    /// </summary>
    [DataMember]
    public ObjectsAddedToCollectionProperties ObjectsAddedToCollectionProperties
    {
      get { return _objectsAddedToCollections ?? (_objectsAddedToCollections = new ObjectsAddedToCollectionProperties()); }
    }

    #endregion Public Accessors
  }
}
