/*
 * Evaluates a conditional node. The Test chain decides from the input value which of the IfTrue or
 * IfFalse chains runs on that same input, and the chosen result goes on to NextMember when one
 * follows.
 */
using System.Collections.Generic;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberIfMember : MemberPathBase
        {
            private MemberPathBase Test;
            private MemberPathBase IfTrue;
            private MemberPathBase IfFalse;
            internal MemberIfMember(PathObserver Parent, MemberPathBase NextMember, MemberPathBase Test, MemberPathBase IfTrue, MemberPathBase IfFalse) : base(Parent, NextMember) {
                this.Test = Test;
                this.IfTrue = IfTrue;
                this.IfFalse = IfFalse;
            }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                // A null test result counts as false, so the IfFalse branch runs.
                var Result = ((bool?)this.Test.GetValueIntern(Value, Scoop, IsSource, Parameter)).GetValueOrDefault();
                // Only the chosen branch is evaluated, so only its nodes refresh their change
                // listeners on this pass.
                Value = Result ? this.IfTrue.GetValueIntern(Value, Scoop, IsSource, Parameter) : this.IfFalse.GetValueIntern(Value, Scoop, IsSource, Parameter);
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                return Value;
            }

            /// <summary>
            /// Renders as IF(test, true, false) followed by the rest of the chain.
            /// </summary>
            public override string ToString() => "IF(" + this.Test.ToString() + ", " + this.IfTrue.ToString() + ", " + this.IfFalse.ToString() + 
                (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            /// <summary>
            /// Each branch chain is disposed before the base disposes the rest of the chain.
            /// </summary>
            public override void SubDispose() {
                if (this.Test != null) {
                    this.Test.Dispose();
                    this.Test = null;
                }

                if (this.IfTrue != null) {
                    this.IfTrue.Dispose();
                    this.IfTrue = null;
                }

                if (this.IfFalse != null) {
                    this.IfFalse.Dispose();
                    this.IfFalse = null;
                }

                base.SubDispose();
            }
        }
    }
}
