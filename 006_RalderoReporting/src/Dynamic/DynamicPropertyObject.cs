/*
 * Abstract DynamicObject base that makes subclasses supply member lookup, member names and a
 * by-name value getter for dynamic access.
 */
using System.Dynamic;

namespace Raldero.Reporting.Dynamic
{
  public abstract class DynamicPropertyObject : DynamicObject
  {
    #region Dynamic dispatch

    public abstract object GetDynamicValue(string Propertyname);

    public override abstract bool TryGetMember(GetMemberBinder binder, out object result);

    public override abstract IEnumerable<string> GetDynamicMemberNames();

    #endregion

  }
}
