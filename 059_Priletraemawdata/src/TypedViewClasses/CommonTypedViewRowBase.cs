/*
 * Empty abstract row base, serialized as a data contract preserving references.
 */
using System.Runtime.Serialization;

namespace Priletra.emaw.data.TypedViewClasses
{
  [DataContract(IsReference = true)]
  [Serializable()]
  public abstract class CommonTypedViewRowBase
  {
  }
}
