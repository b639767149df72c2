using System.Windows.Controls;

namespace Raldero.Components.Editors
{
  // Use this class instead of the original DX ListBoxEdit. Type inference of generics doesn't work with custom editors in dx grid
  public class ListBoxEdit(): DevExpress.Xpf.Editors.ListBoxEdit
  {
  }
}
