namespace Priletra.life
{
    /// <summary>
    /// Implicit values follow declaration order, so Delete = 0 is the default.
    /// </summary>
    public enum CategoryCommandTypes
    {
        Delete,
        Window,
        Close,
        /// <summary>
        /// Command will deselect all categories (no filter)
        /// </summary>
        DeselectAll
    }
  public enum CategorySelectionModes
  {
    Single,
    Multiple
  }
  public enum CatregoryModes
  {
    Small,
    Large,
    LargeBarItem,
    SmallStandalone
  }
}
