/*
 * Exposes a string-keyed bag of extra values; the property is get-only, but the dictionary's
 * contents can change.
 */
using System.Collections.Generic;
namespace Priletra.life
{
  public interface ISupportsAdditionalProperties
  {
    Dictionary<string, object> AdditionalProperties { get; }
  }
}
