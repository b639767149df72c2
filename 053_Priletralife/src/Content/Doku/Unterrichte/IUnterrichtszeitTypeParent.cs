namespace Priletra.life.Content.Doku.Unterrichte
{
  /// <summary>
  /// Interface eines Elternelements UnterrichtsZeitTypItemViewModel,
  /// mit Werten, auf die dieses Element zugreifen kann.
  /// </summary>
  public interface IUnterrichtszeitTypeParent
  {
    bool IsReadOnly { get; set; }
    bool IsPlanung { get; }

    /// <summary>
    /// Internal members can only be implemented and called inside this assembly.
    /// </summary>
    internal int GetTnvId();
    internal void OnUeChanged();
  }
}
