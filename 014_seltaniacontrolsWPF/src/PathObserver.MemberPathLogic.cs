/*
 * Combines the boolean results of the Left and Right chains, both run on the same input value,
 * with And, Or, AndAlso or OrElse, and replaces the input with the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        /// <summary>
        /// Boolean logic node. Null operands count as false. The result is passed on to
        /// NextMember when there is one.
        /// </summary>
        protected class MemberPathLogic : MemberPathBase
        {
            private ExpressionType Type;
            private MemberPathBase Left;
            private MemberPathBase Right;
            internal MemberPathLogic(PathObserver Parent, MemberPathBase NextMember, ExpressionType Type, MemberPathBase Left, MemberPathBase Right) : base(Parent, NextMember) {
                this.Type = Type;
                this.Left = Left;
                this.Right = Right;
            }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                // Left always runs; the operator decides whether Right does.
                var Left = ((bool?)this.Left.GetValueIntern(Value, Scoop, IsSource, Parameter)).GetValueOrDefault();

                // Any other operator kind leaves the input value unchanged.
                switch (this.Type) {
                    case ExpressionType.And:
                    case ExpressionType.Or:
                        // And and Or evaluate Right even when Left already decides, so Right's
                        // nodes still refresh their listeners.
                        var Right = ((bool?)this.Right.GetValueIntern(Value, Scoop, IsSource, Parameter)).GetValueOrDefault();
                        if (this.Type == ExpressionType.And)
                            Value = Left && Right;
                        else
                            Value = Left || Right;
                        break;
                    case ExpressionType.AndAlso:
                        // AndAlso short-circuits: when Left is false, Right is not evaluated and
                        // the result is false.
                        Value = Left && ((bool?)this.Right.GetValueIntern(Value, Scoop, IsSource, Parameter)).GetValueOrDefault();
                        break;
                    case ExpressionType.OrElse:
                        // OrElse skips Right once Left is true.
                        Value = Left || ((bool?)this.Right.GetValueIntern(Value, Scoop, IsSource, Parameter)).GetValueOrDefault();
                        break;
                }
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                return Value;
            }

            /// <summary>
            /// Renders as left Kind right, e.g. a AndAlso b.
            /// </summary>
            public override string ToString() => this.Left.ToString() + " " + this.Type.ToString() + " " +
                this.Right.ToString() + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            /// <summary>
            /// Both operand chains are disposed before Type is reset to Add and the base disposes
            /// the rest.
            /// </summary>
            public override void SubDispose() {
                this.Left.Dispose();
                this.Right.Dispose();
                this.Left = null;
                this.Right = null;
                this.Type = ExpressionType.Add;
                base.SubDispose();
            }
        }
    }
}
