/*
 * Produces a fixed value taken from the expression tree, ignoring the incoming input, and passes
 * it to NextMember when one follows.
 */
using System.Collections.Generic;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathConstant : MemberPathBase
        {
            private object Value;

            internal MemberPathConstant(PathObserver Parent, MemberPathBase NextMember, object Value) : base(Parent, NextMember) {
                this.Value = Value;
            }

            /// <summary>
            /// this.Value is the stored constant and Value is the unused input, so a constant 5
            /// yields 5 whatever object is observed.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(this.Value, Scoop, IsSource, Parameter);
                return this.Value;
            }

            public override string ToString() => this.Value.ToString() + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            public override void SubDispose() {
                this.Value = null;
                base.SubDispose();
            }
        }
    }
}
