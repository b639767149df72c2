namespace Priletra.emaw.data
{
  /// <summary>
  /// This class is used when ObjectState has changed
  /// </summary>
  public class ObjectStateChangingEventArgs : EventArgs
  {
    /// <summary>
    /// The state that is about to be set; the old state is still in State while the handler runs.
    /// </summary>
    public ObjectState NewState { get; set; }
  }
}
