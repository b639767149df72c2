/*
 * Contract for setting fields from a list of name–value pairs; a list can repeat names.
 */
using System.Collections.Generic;

namespace evrilix.CSharpScript.Utilities
{
  public interface ICSharpDomainFieldInitializerProxy
  {
    void InitializeFields(List<KeyValuePair<string, object>> fieldValues);
  }
}
