/*
 * Invokes a method on the input object by reflection, with arguments computed on each call, and
 * passes the return value on to NextMember when one follows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathMethod : MemberPathBase
        {
            private MemberInfo Member;
            private IEnumerable<MemberPathBase> Parameters;

            internal MemberPathMethod(PathObserver Parent, MemberPathBase NextMember, MemberInfo Member, IEnumerable<MemberPathBase> Parameters) : base(Parent, NextMember) {
                this.Member = Member;
                this.Parameters = Parameters;
            }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                if (IsSource)
                    this.ListenToCollection(Value);
                // A null target yields null without invoking and skips NextMember.
                if (Value == null)
                    return null;
                // Each argument chain runs on the target object. A lambda argument is turned into
                // a delegate by GetFunction, and null Parameters invokes with no arguments.
                Value = ((MethodInfo)this.Member).Invoke(Value, Parameters == null ? null : Parameters.Select(x => { return x is MemberPathLambda ? ((MemberPathLambda)x).GetFunction(Scoop, IsSource, Parameter) : x.GetValueIntern(Value, Scoop, IsSource, Parameter); }).ToArray());
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                return Value;
            }

            /// <summary>
            /// Renders as Name(arg1,arg2) followed by the rest of the chain, with empty parentheses
            /// when there are no arguments.
            /// </summary>
            public override string ToString() => Member.Name + "(" +
                (Parameters == null || !Parameters.Any() ? "" : Parameters.Select(x => x.ToString()).Aggregate((x, y) => x + "," + y)) + ")" +
                (this.NextMember == null ? "" : ("." + this.NextMember.ToString()));

            /// <summary>
            /// Every argument chain is disposed before the base disposes the rest.
            /// </summary>
            public override void SubDispose() {
                this.Member = null;
                if (this.Parameters != null) {
                    foreach (var i in Parameters) i.Dispose();
                    Parameters = null;
                }
                base.SubDispose();
            }
        }
    }
}
