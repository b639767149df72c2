/*
 * Runs a lambda's body chain with its parameter bound to the input value. It can also wrap the
 * same evaluation in a typed delegate for method and indexer arguments that expect one.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathLambda : MemberPathBase
        {
            private MemberPathVariable Variable;
            /// <summary>
            /// Variable for the lambda's second parameter, bound to the Parameter argument; null
            /// for lambdas with fewer parameters.
            /// </summary>
            private readonly MemberPathVariable Parameter;
            private MemberPathBase? Body;
            /// <summary>
            /// The lambda's return type, used as T when GetFunction builds its delegate.
            /// </summary>
            private Type? DataType;

            internal MemberPathLambda(PathObserver Parent, MemberPathBase NextMember, MemberPathVariable Variable,
                MemberPathVariable Parameter, MemberPathBase Body, Type? DataType) : base(Parent, NextMember) {
                this.Variable = Variable;
                this.Parameter = Parameter;
                this.Body = Body;
                this.DataType = DataType;
            }

            /// <summary>
            /// When IsSource is set, the lambda's input is tracked for collection changes before
            /// the body runs.
            /// </summary>
            internal override object GetValueIntern(object? Value, Dictionary<MemberPathVariable, object?> Scoop, bool IsSource, object? Parameter) {
                if (IsSource)
                    ListenToCollection(Value);
                var Copy = new Dictionary<MemberPathVariable, object?>();
                foreach (var i in Scoop) {
                    Copy.Add(i.Key, i.Value);
                }

                // Bindings are added before the body runs and removed afterwards, so the outer
                // Scoop is restored for sibling evaluations.
                Scoop.Add(this.Variable, Value);
                if (this.Parameter != null)
                    Scoop.Add(this.Parameter, Parameter);
                var Result = this.Body.GetValueIntern(Value, Scoop, IsSource, Parameter);
                if (this.Parameter != null)
                    Scoop.Remove(this.Parameter);
                Scoop.Remove(this.Variable);
                return Result;
            }

            /// <summary>
            /// Builds a Func&lt;object?, T&gt; by reflection with T taken from DataType, e.g.
            /// Func&lt;object?, bool&gt; for a lambda returning bool.
            /// </summary>
            internal object? GetFunction(Dictionary<MemberPathVariable, object?> Scoop, bool IsSource, object? Parameter) {
                var x = this.GetType().GetMethod("GetFunctionIntern", BindingFlags.NonPublic | BindingFlags.Instance);
                var generic = x.MakeGenericMethod(DataType);
                var result = generic.Invoke(this, [Scoop, IsSource, Parameter]);
                return result;
            }
            private Func<object?, T> GetFunctionIntern<T>(
                Dictionary<MemberPathVariable, object?> Scoop,
                bool IsSource,
                object? Parameter) {
                // The delegate keeps the Scoop dictionary itself, so each call binds its argument
                // there and sees the bindings present at call time.
                return (object x) => (T)this.GetValueIntern(x, Scoop, IsSource, Parameter);
            }

            /// <summary>
            /// Renders as name =&gt; {body} followed by the rest of the chain.
            /// </summary>
            public override string ToString() => this.Variable.Name + " => {" + this.Body.ToString() + "}" + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            public override void SubDispose() {
                this.Variable = null;
                if (this.Body != null) {
                    this.Body.Dispose();
                    this.Body = null;
                }

                this.DataType = null;
                base.SubDispose();
            }
        }
    }
}
