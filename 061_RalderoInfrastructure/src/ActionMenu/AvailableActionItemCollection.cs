using System.Collections.ObjectModel;
using System.Reflection;
using Raldero.Infrastructure.Types.Tools;

namespace Raldero.Infrastructure.ActionMenu
{
  /// <summary>Listenelement AvailableActionItemBase</summary>
  [DefaultMember("Item")]
  public sealed class AvailableActionItemCollection : ObservableCollection<AvailableActionItemBase>
  {
  }
}
