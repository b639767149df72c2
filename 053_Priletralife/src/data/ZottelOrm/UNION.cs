/*
 * Interface attribute, repeatable and inherited, that stores any number of subquery types in the
 * order given.
 */
using System;

namespace Priletra.life.data.ZottelOrm {
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
    public class UNION : Attribute {
        public UNION(params Type[] SubQueries)
            : base() {
            this.SubQueries = SubQueries;
        }

        public Type[] SubQueries;
    }
}
