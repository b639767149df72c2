/*
 * Class attribute, repeatable and inherited, holding either a count or a parameter name; each
 * constructor fills one and leaves the other 0 or null.
 */
using System;

namespace Priletra.life.data.ZottelOrm {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class TOP : Attribute {
        public TOP(int Count)
            : base() {
            this.Count = Count;
        }

        public TOP(string Param)
            : base() {
            this.Param = Param;
        }

        public int Count;
        public string Param;
    }
}
