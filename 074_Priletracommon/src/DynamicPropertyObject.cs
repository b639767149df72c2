/*
 * Abstract DynamicObject base that forces subclasses to provide member lookup, the list of dynamic
 * member names and a by-name value getter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.CompilerServices;

namespace Priletra.common
{
    public abstract class DynamicPropertyObject : System.Dynamic.DynamicObject
    {
        public abstract object GetDynamicValue(string Propertyname);

        public abstract override bool TryGetMember(GetMemberBinder binder, out object result);

        public abstract override IEnumerable<string> GetDynamicMemberNames();
    }
}
