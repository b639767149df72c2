/*
 * Class attribute, repeatable and inherited, naming a subquery, given as a type or as a string,
 * with alias As; each constructor sets only one of SubQuery and SubQueryString.
 */
using System;

namespace Priletra.life.data.ZottelOrm {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class WITHSUB : Attribute {
        public WITHSUB(Type SubQuery, string As)
            : base() {
            this.SubQuery = SubQuery;
            this.As = As;
        }

        public WITHSUB(string SubQuery, string As)
            : base() {
            this.SubQueryString = SubQuery;
            this.As = As;
        }

        public string As;
        public Type SubQuery;
        public string SubQueryString;

    }

}
