/*
 * Empty abstract base from which the shown value types derive.
 */
namespace Priletra.emaw.data.ValueTypeClasses
{

  public abstract class CommonValueTypeBase
  {
  }
}
