/*
 * Tests the input value's runtime type against DataType, replaces the value with the resulting
 * bool and passes it on to NextMember when one follows.
 */
using System;
using System.Collections.Generic;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberIsTypeConverter : MemberPathBase
        {
            private Type DataType;
            internal MemberIsTypeConverter(PathObserver Parent, MemberPathBase NextMember, Type DataType) : base(Parent, NextMember) {
                this.DataType = DataType;
            }

            /// <summary>
            /// A match is the exact type, a subclass of it, or any implemented interface whose
            /// simple name equals DataType's. For example, a List&lt;int&gt; tested against IList
            /// gives true.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                // A null value never matches the type.
                if (Value == null)
                    Value = false;
                else
                    Value=((Value.GetType() == this.DataType) || Value.GetType().IsSubclassOf(DataType) || (Value.GetType().GetInterface(this.DataType.Name) != null));
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                return Value;
            }

            /// <summary>
            /// Renders like the conversion node, as (as Name).
            /// </summary>
            public override string ToString() => "(as " + this.DataType.Name + ")" + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            public override void SubDispose() {
                this.DataType = null;
                base.SubDispose();
            }
        }
    }
}
