/*
 * Subclasses the grid look-up editor without adding any members or behavior.
 */
namespace Raldero.Components.Editors
{
  public class LookUpEdit: DevExpress.Xpf.Grid.LookUp.LookUpEdit
  {
  }
}
