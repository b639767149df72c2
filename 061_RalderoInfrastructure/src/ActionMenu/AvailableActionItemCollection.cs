using System.Collections.ObjectModel;
using System.Reflection;

namespace Raldero.Infrastructure.ActionMenu
{
  /// <summary>Listenelement AvailableActionItemBase</summary>
  [DefaultMember("Item")]
  public sealed class AvailableActionItemCollection : ObservableCollection<AvailableActionItemBase>
  {
  }
}
