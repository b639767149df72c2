/*
 * Evaluates a comparison node. Left and Right are separate member-path chains run against the same
 * input value, and Compare orders their results or reports them as incomparable. The operator kind
 * then turns that into a bool, or into a null bool for an ordering test on incomparable values.
 * The outcome replaces the input and is handed to NextMember when one follows.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberBinaryMember : MemberPathBase
        {
            private ExpressionType Type;
            private MemberPathBase Left;
            private MemberPathBase Right;
            internal MemberBinaryMember(PathObserver Parent, MemberPathBase NextMember, ExpressionType Type, MemberPathBase Left, MemberPathBase Right) : base(Parent, NextMember) {
                this.Type = Type;
                this.Left = Left;
                this.Right = Right;
            }

            /// <summary>
            /// Returns negative, zero or positive like CompareTo, or null when the values can be
            /// neither ordered nor shown equal. The == test is reference equality, so two
            /// separately boxed 5s go past it to CompareTo.
            /// </summary>
            private int? Compare(object left, object right)
            {
                // If they're the same instance (including both being null), they're the same
                if (left == right)
                    return 0;
                // if neither instance is null (we know they're not both null)
                // then any non-null value is bigger than a null
                if (left == null)
                    return -1;
                if (right == null)
                    return 1;
                // Left's runtime type is the same as or a base of right's. If left implements
                // IComparable, found by interface name, CompareTo orders the values, e.g. 3 and 5
                // give a negative number; otherwise Equals gives 0, and unequal values give null.
                if (left.GetType().IsAssignableFrom(right.GetType())) {
                    if(left.GetType().GetInterface(typeof(IComparable).Name) != null)
                        return ((IComparable)left).CompareTo(right);
                    try {
                        return left.Equals(right)?0:null;
                    }catch(Exception) { return null; }
                }
                // Mirror case with right as the wider type: CompareTo runs on right, so its sign
                // is negated to keep the left-versus-right meaning.
                if (right.GetType().IsAssignableFrom(left.GetType())) {
                    if (right.GetType().GetInterface(typeof(IComparable).Name) != null) {
                        return -((IComparable)right).CompareTo(left);
                    }
                    try {
                        return right.Equals(left)?0:null;
                    }
                    catch (Exception) { return null; }
                }
                // Unrelated runtime types, e.g. a boxed int and a boxed long, are reported as
                // incomparable.
                return null;
            }

            /// <summary>
            /// Both operands are computed before the Value parameter is overwritten, so each sees
            /// the node's original input.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                var left = Left.GetValueIntern(Value, Scoop, IsSource, Parameter);
                var right = Right.GetValueIntern(Value, Scoop, IsSource, Parameter);
                var result = Compare(left, right);
                // Incomparable values: Equal gives false, NotEqual gives true, and the ordering
                // kinds give a null bool?.
                if (result== null) {
                    switch (this.Type) {
                        case ExpressionType.Equal:
                            Value = false;
                            break;
                        case ExpressionType.NotEqual:
                            Value = true;
                            break;
                        default:
                            Value = default(bool?);
                            break;
                    }
                }
                else {
                    // A null counts as smaller than any value, so null < 5 gives true, and two
                    // nulls are Equal.
                    switch (this.Type) {
                        case ExpressionType.LessThan:
                            Value = (result < 0);
                            break;
                        case ExpressionType.LessThanOrEqual:
                            Value = (result <= 0);
                            break;
                        case ExpressionType.GreaterThan:
                            Value = (result > 0);
                            break;
                        case ExpressionType.GreaterThanOrEqual:
                            Value = (result >= 0);
                            break;
                        case ExpressionType.Equal:
                            Value = (result == 0);
                            break;
                        case ExpressionType.NotEqual:
                            Value = (result != 0);
                            break;
                    }
                }
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                return Value;
            }

            public override string ToString() => this.Left.ToString() + " " + this.Type.ToString() + " " + this.Right.ToString() +
                        (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            public override void SubDispose() {
                this.Type = ExpressionType.Add;
                if (this.Left != null) {
                    this.Left.Dispose();
                    this.Left = null;
                }

                if (this.Right != null) {
                    this.Right.Dispose();
                    this.Right = null;
                }

                base.SubDispose();
            }
        }
    }
}
