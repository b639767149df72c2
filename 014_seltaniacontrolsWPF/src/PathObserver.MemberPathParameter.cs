/*
 * Yields the current value of a lambda variable from Scoop in place of the input, and passes it on
 * to NextMember when one follows.
 */
using System.Collections.Generic;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathParameter : MemberPathBase
        {
            private MemberPathVariable Variable;
            internal MemberPathParameter(PathObserver Parent, MemberPathBase NextMember, MemberPathVariable Variable) : base(Parent, NextMember) {
                this.Variable = Variable;
            }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                // Scoop is keyed by the MemberPathVariable instance, so an enclosing lambda's
                // evaluation must have bound the variable; otherwise the dictionary indexer throws
                // KeyNotFoundException.
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Scoop[this.Variable], Scoop, IsSource, Parameter);
                return Scoop[this.Variable];
            }

            public override string ToString() => this.Variable.Name + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            public override void SubDispose() {
                this.Variable = null;
                base.SubDispose();
            }
        }
    }
}
