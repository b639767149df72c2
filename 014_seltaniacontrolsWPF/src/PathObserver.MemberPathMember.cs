/*
 * Reads a field from the input object by reflection and can pick one element of the field's value
 * by an index computed from a separate chain. The result goes on to NextMember when one follows.
 * Properties use the derived MemberPathProperty, which replaces this evaluation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Raldero.Infrastructure.Extensions;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathMember : MemberPathBase
        {
            protected MemberInfo Member;
            protected MemberPathBase Parameter;

            internal MemberPathMember(PathObserver Parent, MemberPathBase NextMember, MemberInfo Member, MemberPathBase? Parameter = null) : base(Parent, NextMember) {
                this.Member = Member;
                this.Parameter = Parameter;
            }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                // Tracking runs before the null check, so a null input still drops the
                // registration on the previous object.
                if (IsSource)
                    this.ListenToCollection(Value);
                if (Value == null)
                    return null;
                var Result = ((FieldInfo)this.Member).GetValue(Value);
                if (this.Parameter != null) {
                    // The index chain runs on this node's input, not on the field's value.
                    // Convert.ToInt32 turns a null index into 0, and ElementAtOrDefault gives null
                    // for an index outside the sequence, e.g. 5 on three elements.
                    Result = ((IEnumerable)Result).ToIEnumerable<object>().ElementAtOrDefault(Convert.ToInt32(this.Parameter.GetValueIntern(Value, Scoop, IsSource, Parameter)));
                }
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Result, Scoop, IsSource, Parameter);
                return Result;
            }

            public override string ToString() => Member.Name + (Parameter == null ? "" : $"({Parameter.ToString()})") + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            public override void SubDispose() {
                this.Member = null;
                if (Parameter != null) {
                    this.Parameter.Dispose();
                    this.Parameter = null;
                }
                base.SubDispose();
            }
        }
    }
}
