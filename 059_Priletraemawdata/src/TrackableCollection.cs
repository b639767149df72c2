using System.Collections.ObjectModel;

namespace Priletra.emaw.data
{
  /// <summary>
  /// This class facilitates change tracking for collections.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class TrackableCollection<T> : ObservableCollection<T>
  {
    protected override void ClearItems()
    {
      // Items are copied first because Remove changes the collection during the loop; removing one
      // by one raises a Remove notification per item instead of a single Reset.
      var items = new List<T>(this);
      items.ForEach(t => Remove(t));
    }

    protected override void InsertItem(int index, T item)
    {
      // Duplicates are skipped silently, so the collection behaves as a set.
      if (!Contains(item))
      {
        base.InsertItem(index, item);
      }
    }
  }
}
