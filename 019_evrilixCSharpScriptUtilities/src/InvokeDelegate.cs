/*
 * A parameterless void callback, accepted by one of the Invoke overloads on ICSharpDomainProxy.
 */
namespace evrilix.CSharpScript.Utilities
{
  public delegate void InvokeDelegate();
}
