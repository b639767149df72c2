/*
 * Contract with two Invoke overloads, one taking a string and one a delegate, plus
 * host-application setup.
 */
namespace evrilix.CSharpScript.Utilities
{
  public interface ICSharpDomainProxy
  {
    void Invoke(string mi);
    void InitializeHostApplications(string hostName, object dispatch, uint pid);
    void Invoke(InvokeDelegate invokeDelegate);
  }
}
