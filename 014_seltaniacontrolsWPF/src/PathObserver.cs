/*
 * Builds a chain of member-path nodes from a LINQ expression tree and acts as the observer that
 * owns it. InternGetMemberPath turns each supported expression kind into a node. The nodes read
 * values by reflection and register for collection and property notifications, which call the
 * abstract CheckValue. GetValue returns the cached value or recomputes it through GetRawValue.
 * Observers sharing a source object are kept in a static registry, so StartAllListenerFromSource
 * and StopAllListenerFromSource can switch all their chains at once through the ListenToChanges
 * event.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver : IDisposable
    {
        #region ChangedToIsObjectComparer

        /// <summary>
        /// Maps each source object to its observers and is guarded by locking the dictionary; a
        /// source's entry exists only while its list is non-empty.
        /// </summary>
        private static readonly Dictionary<object, List<PathObserver>> ObserverSources = new(new IsObjectComparer<object>());

        #endregion ChangedToIsObjectComparer

        /// <summary>
        /// Held by GetValue and ToString, and while Dispose tears down the chain.
        /// </summary>
        internal readonly Lock LockObject = new Lock();

        /// <summary>
        /// Head of the chain, which is the innermost part of the expression; evaluation starts here
        /// and flows through NextMember.
        /// </summary>
        protected MemberPathBase? MemberPath;

        /// <summary>
        /// Tells GetValue whether _LastValue may be returned; PropChanged clears it before calling
        /// CheckValue.
        /// </summary>
        protected bool _LastValueSet;
        protected object? _LastValue;
        private object? ObserverSource;
        #region Constructors
        /// <summary>
        /// An observer built without a source joins no group until SetObserverSource is called.
        /// </summary>
        protected PathObserver()
        {
        }

        /// <summary>
        /// Registers the new observer in its source's list, creating the list on first use.
        /// </summary>
        protected PathObserver(object? ObserverSource)
        {
            this.ObserverSource = ObserverSource;
            if (ObserverSource != null)
                lock (ObserverSources) {
                    if (!ObserverSources.ContainsKey(ObserverSource))
                        ObserverSources.Add(ObserverSource, []);
                    ObserverSources[ObserverSource].Add(this);
                }
        }

        /// <summary>
        /// Moves the observer between source lists in one locked step. Passing the current source,
        /// compared by reference, changes nothing, and null only leaves the old group.
        /// </summary>
        public void SetObserverSource(object? ObserverSource) {
            lock (ObserverSources) {
                if (this.ObserverSource != ObserverSource) {
                    if (this.ObserverSource != null) {
                        ObserverSources[this.ObserverSource].Remove(this);
                        if (!ObserverSources[this.ObserverSource].Any())
                            ObserverSources.Remove(this.ObserverSource);
                    }

                    if (ObserverSource != null) {
                        if (!ObserverSources.ContainsKey(ObserverSource))
                            ObserverSources.Add(ObserverSource, []);
                        ObserverSources[ObserverSource].Add(this);
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <param name="ReturnCachedValue">LastValue oder aktuell gewünschte Property</param>
        public object? GetValue(bool ReturnCachedValue = true)
        {
            // Returns the cached value only when ReturnCachedValue is true and the cache is
            // flagged as set. Otherwise it computes afresh through GetRawValue and does not store
            // the result.
            using (LockObject.EnterScope()) {
                if (ReturnCachedValue && _LastValueSet) return _LastValue;
                return GetRawValue();
            }
        }
        private delegate void ListenToChangesEventHandler(bool Listen);
        /// <summary>
        /// Called from the collection and property change handlers, on whichever thread raised the
        /// event, and by StartListenToChanges.
        /// </summary>
        public abstract void CheckValue();
        protected abstract object GetRawValue();
        protected abstract void SubDispose();

        /// <summary>
        /// Every node subscribes in its constructor and unsubscribes when disposed, so one raise
        /// reaches the whole chain.
        /// </summary>
        private event ListenToChangesEventHandler ListenToChanges;

        /// <summary>
        /// Nodes drop their notification registrations but keep LastValue.
        /// </summary>
        public void StopListenToChanges() => ListenToChanges?.Invoke(false);
        /// <summary>
        /// Nodes re-register on the values they saw before, then CheckValue picks up changes missed
        /// while stopped.
        /// </summary>
        public void StartListenToChanges()
        {
            ListenToChanges?.Invoke(true);
            CheckValue();
        }

        #endregion

        #region Public Override Methods

        /// <summary>
        /// Text of the chain, or null when no path is set.
        /// </summary>
        public override string ToString()
        {
            using (LockObject.EnterScope()) {
                return MemberPath == null ? null : $"{MemberPath}";
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Returns a snapshot array, so starting or stopping runs outside the lock; an unknown
        /// source gives an empty sequence.
        /// </summary>
        private static IEnumerable<PathObserver> GetMemberPath(object ObserverSource) {
            lock (ObserverSources) {
                return ObserverSources.ContainsKey(ObserverSource) ? ObserverSources[ObserverSource].ToArray() : [];
            }
        }

        public static void StartAllListenerFromSource(object ObserverSource) {
            foreach (var i in GetMemberPath(ObserverSource)) {
                i.StartListenToChanges();
            }
        }

        public static void StopAllListenerFromSource(object ObserverSource) {
            foreach (var i in GetMemberPath(ObserverSource)) {
                i.StopListenToChanges();
            }
        }

        #endregion

        #region Protected Static

        /// <summary>
        /// Walks the expression from the outside in. Each new node takes the previous result as its
        /// NextMember, so the chain runs inside out. For x =&gt; x.A.B, the body yields a node for
        /// B, then one for A pointing to B, then the x node pointing to A. Evaluated on o, x yields
        /// o from Scoop, A reads o.A and B reads o.A.B. Parameters, constants and kinds with their
        /// own operand chains end the walk.
        /// </summary>
        protected static MemberPathBase InternGetMemberPath(Expression? currentExpression, Dictionary<ParameterExpression, MemberPathVariable>? Params,
            PathObserver Parent)
        {
            MemberPathBase? result = null;
            while (currentExpression != null) {
                switch (currentExpression.NodeType) {
                    case ExpressionType.Lambda:
                        // The one-parameter limit applies only when nodes already exist in this
                        // walk. A lambda that starts a walk, outermost or as an argument, may also
                        // take a second parameter, which is bound to the Parameter argument.
                        if (result != null && ((LambdaExpression)currentExpression).Parameters.Count != 1)
                            throw new NotImplementedException("Mehr als 1 Parameter pro Lambdaausdruck zur Zeit nicht möglich");
                        var LambdaParams = ((LambdaExpression)currentExpression).Parameters;
                        // Only the first parameter names the variable here. A lambda with zero
                        // parameters gets a variable without a name.
                        var pValue = new MemberPathVariable { Name = LambdaParams.Count > 0 ? LambdaParams[0].Name : null };
                        MemberPathVariable? pParam = null;
                        if (LambdaParams != null) {
                            if (LambdaParams.Any()) {
                                if (Params == null)
                                    Params = [];
                                // Each ParameterExpression is mapped to a fresh
                                // MemberPathVariable, so Parameter nodes in the body can find
                                // their Scoop key.
                                Params.Add(LambdaParams[0], pValue);
                                if (LambdaParams.Count > 1) {
                                    pParam = new MemberPathVariable { Name = LambdaParams[1].Name };
                                    Params.Add(LambdaParams[1], pParam);
                                }
                            }
                        }
                        // The body is built after the bindings exist and gets its own chain;
                        // ReturnType becomes the delegate's result type in GetFunction.
                        result = new MemberPathLambda(Parent, result, pValue, pParam,
                            InternGetMemberPath(((LambdaExpression)currentExpression).Body, Params, Parent),
                            ((LambdaExpression)currentExpression).ReturnType);
                        // The bindings are removed again, so expressions outside this lambda
                        // cannot resolve its parameters.
                        if (LambdaParams != null) {
                            if (LambdaParams.Any()) {
                                Params.Remove(LambdaParams[0]);
                                if (pParam != null)
                                    Params.Remove(LambdaParams[1]);
                            }
                        }

                        return result;
                    case ExpressionType.Constant:
                        // A constant ends the walk and becomes the head, feeding its value to the
                        // nodes built so far.
                        result = new MemberPathConstant(Parent, result, ((ConstantExpression)currentExpression).Value);
                        return result;
                    case ExpressionType.Parameter:
                        // An enclosing lambda must have bound the parameter, otherwise the Params
                        // lookup throws.
                        result = new MemberPathParameter(Parent, result, Params[(ParameterExpression)currentExpression]);
                        return result;
                    case ExpressionType.MemberAccess:
                        // Properties and fields get separate node types. The walk continues with
                        // the owning expression, which is evaluated earlier.
                        var member = ((MemberExpression)currentExpression).Member;
                        if (member is PropertyInfo)
                            result = new MemberPathProperty(Parent, result, (PropertyInfo)member);
                        else
                            result = new MemberPathMember(Parent, result, member);
                        currentExpression = ((MemberExpression)currentExpression).Expression;
                        break;
                    case ExpressionType.Call:
                        var method = ((MethodCallExpression)currentExpression).Method;
                        // A property getter call, such as get_Item for an indexer, becomes a
                        // property node whose arguments are separate chains. If no property of
                        // that name is found, it is handled as an ordinary call.
                        if (method.IsSpecialName && method.Name.StartsWith("get_")) {
                            var PropName = method.Name.Substring(4);
                            var Props = method.DeclaringType.GetProperty(PropName,
                                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                            if (Props != null) {
                                result = new MemberPathProperty(Parent, result, Props,
                                    null, ((MethodCallExpression)currentExpression).Arguments.Select(x =>
                                        InternGetMemberPath(x, Params, Parent)).ToArray());

                                currentExpression = ((MethodCallExpression)currentExpression).Object;

                                break;
                            }
                        }

                        // Any other call becomes a method node. Each argument gets its own chain,
                        // and the walk continues with the call's target.
                        result = new MemberPathMethod(Parent, result, ((MethodCallExpression)currentExpression).Method,
                            ((MethodCallExpression)currentExpression).Arguments.Select(x =>
                                InternGetMemberPath(x, Params, Parent)).ToArray());

                        currentExpression = ((MethodCallExpression)currentExpression).Object;
                        break;
                    case ExpressionType.ArrayIndex:
                        // For x.Items[2] the array side must be a member access. Its member gets a
                        // node indexed by the chain for 2, and the walk continues with x.
                        var Array = ((BinaryExpression)currentExpression).Left;
                        var Index = ((BinaryExpression)currentExpression).Right;
                        var member2 = ((MemberExpression)Array).Member;
                        var indexof = InternGetMemberPath(Index, Params, Parent);
                        if (member2 is PropertyInfo)
                            result = new MemberPathProperty(Parent, result, (PropertyInfo)member2, indexof);
                        else
                            result = new MemberPathMember(Parent, result, member2, indexof);
                        currentExpression = ((MemberExpression)Array).Expression;
                        break;
                    case ExpressionType.ArrayLength:
                        throw new Exception("Array.Length wird Leider noch nicht unterstützt");
                    case ExpressionType.Equal:
                    case ExpressionType.NotEqual:
                    case ExpressionType.GreaterThan:
                    case ExpressionType.GreaterThanOrEqual:
                    case ExpressionType.LessThan:
                    case ExpressionType.LessThanOrEqual:
                        // Comparisons, conditionals, logic and arithmetic end the walk: each
                        // builds its operand chains with the same bindings and becomes the head.
                        result = new MemberBinaryMember(Parent, result, currentExpression.NodeType,
                            InternGetMemberPath(((BinaryExpression)currentExpression).Left, Params, Parent),
                            InternGetMemberPath(((BinaryExpression)currentExpression).Right, Params, Parent));
                        return result;
                    case ExpressionType.Conditional:
                        result = new MemberIfMember(Parent, result,
                            InternGetMemberPath(((ConditionalExpression)currentExpression).Test, Params, Parent),
                            InternGetMemberPath(((ConditionalExpression)currentExpression).IfTrue, Params, Parent),
                            InternGetMemberPath(((ConditionalExpression)currentExpression).IfFalse, Params, Parent));
                        return result;
                    case ExpressionType.Convert:
                    case ExpressionType.ConvertChecked:
                        // The conversion node is created before its operand's nodes, so the
                        // operand is evaluated first and its result converted to the expression's
                        // type.
                        result = new MemberPathConverter(Parent, result,
                            ((UnaryExpression)currentExpression).Type);
                        currentExpression = ((UnaryExpression)currentExpression).Operand;
                        break;
                    case ExpressionType.TypeIs:
                        // As with conversions, the type test runs on the operand's result.
                        result = new MemberIsTypeConverter(Parent, result,
                            ((TypeBinaryExpression)currentExpression).Type);
                        currentExpression = ((TypeBinaryExpression)currentExpression).Expression;
                        break;
                    case ExpressionType.Not:
                        // The negation is applied after the operand chain.
                        result = new MemberPathLogicNot(Parent, result);
                        currentExpression = ((UnaryExpression)currentExpression).Operand;
                        break;
                    case ExpressionType.AndAlso:
                    case ExpressionType.OrElse:
                    case ExpressionType.And:
                    case ExpressionType.Or:
                        result = new MemberPathLogic(Parent, result, currentExpression.NodeType,
                            InternGetMemberPath(((BinaryExpression)currentExpression).Left, Params, Parent),
                            InternGetMemberPath(((BinaryExpression)currentExpression).Right, Params, Parent));
                        return result;
                    case ExpressionType.Add:
                    case ExpressionType.Subtract:
                    case ExpressionType.Multiply:
                    case ExpressionType.Divide:
                        result = new MemberPathMath(Parent, result, currentExpression.NodeType,
                            InternGetMemberPath(((BinaryExpression)currentExpression).Left, Params, Parent),
                            InternGetMemberPath(((BinaryExpression)currentExpression).Right, Params, Parent));
                        return result;
                    case ExpressionType.AddChecked:
                    case ExpressionType.SubtractChecked:
                    case ExpressionType.MultiplyChecked:
                        // Checked kinds reuse MemberPathMath.
                        result = new MemberPathMath(Parent, result, currentExpression.NodeType,
                            InternGetMemberPath(((BinaryExpression)currentExpression).Left, Params, Parent),
                            InternGetMemberPath(((BinaryExpression)currentExpression).Right, Params, Parent));
                        return result;
                    default:
                        // Any other expression kind is rejected.
                        throw new NotImplementedException("Nicht Kompatible Lambda-Funktion");
                }
            }
            // Reached when a member or call has no owning expression, which ends the walk with the
            // chain built so far.
            return result;
        }

        #endregion

        /// <summary>
        /// There is no Equals override, so Scoop and Params lookups use instance identity; Name
        /// serves only ToString.
        /// </summary>
        protected class MemberPathVariable
        {
            public string Name;
        }
    }
}
