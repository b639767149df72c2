/*
 * Converts the input value to the node's target type when needed and passes the result on to
 * NextMember when one follows.
 */
using System;
using System.Collections.Generic;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathConverter : MemberPathBase
        {
            private Type DataType;
            internal MemberPathConverter(PathObserver Parent, MemberPathBase NextMember, Type DataType) : base(Parent, NextMember) {
                this.DataType = DataType;
            }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                // A null input passes through unchanged. So does a value that is already of
                // DataType, a subclass of it, or an implementer of an interface with that name.
                if (Value != null && DataType != null && (Value.GetType() != DataType) && !Value.GetType().IsSubclassOf(DataType) && Value.GetType().GetInterface(this.DataType.Name) == null) {
                    // Nullable targets are unwrapped, so int? converts to int. Enums use
                    // Enum.ToObject, e.g. a boxed 2 becomes the member with value 2; other types
                    // use Convert.ChangeType, e.g. int 3 becomes double 3.0.
                    Type TargetType = Nullable.GetUnderlyingType(this.DataType) ?? this.DataType;
                    if (TargetType.IsEnum)
                        Value = Enum.ToObject(TargetType, Value);
                    else if (Value.GetType() != TargetType)
                        Value = Convert.ChangeType(Value, TargetType);
                }
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                return Value;
            }

            public override string ToString() => "(as " + this.DataType.Name + ")" + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            public override void SubDispose() {
                this.DataType = null;
                base.SubDispose();
            }
        }
    }
}
