/*
 * Inverts a boolean input and passes the result on to NextMember when one follows. Null and
 * non-bool inputs go through unchanged, so true becomes false but a string stays as it is.
 */
using System.Collections.Generic;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathLogicNot : MemberPathBase
        {
            internal MemberPathLogicNot(PathObserver Parent, MemberPathBase NextMember) : base(Parent, NextMember) { }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                if (Value != null && Value is bool)
                    Value = !(bool)Value;
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                return Value;
            }

            /// <summary>
            /// Renders Not followed by the rest of the chain.
            /// </summary>
            public override string ToString() => "Not " + (this.NextMember == null ? "" : "." + this.NextMember.ToString());
        }
    }
}
