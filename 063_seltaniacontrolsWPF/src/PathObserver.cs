/*
 * Turns a LINQ expression tree into a chain of evaluation nodes that watches the objects it reads,
 * so a subclass can re-evaluate when something along the path changes. InternGetMemberPath walks
 * the expression outside-in and puts each new node in front of the previous one, so evaluation
 * starts at the parameter or constant and each node hands its result to NextMember. With IsSource
 * set, nodes register their inputs in static PropertyChanged and CollectionChanged registries
 * whose handlers call CheckValue on the owning observers. ListenToChanges pauses or resumes an
 * observer's nodes; ObserverSources groups observers by source.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Die <see cref="PathObserver"/> ist eine Basisklasse für Path-Observer und beinhaltet fast alle Funktionen für die Abfrage an einem Objekt.
    /// 
    /// Die <see cref="PathObserver"/> verrechnet Ausdrücke (<see cref="PathObserver.MemberPathLambda"/> : <see cref="PathObserver.MemberPathBase"/>) 
    /// und überwacht alle Objekte im Pfad.
    /// </summary>
    public abstract class PathObserver : IDisposable
    {
        /// <summary>
        /// Per-instance lock taken by GetValue, ToString and Dispose, so the cache and MemberPath
        /// are not read while Dispose tears the chain down.
        /// </summary>
        private readonly object LockObject = new object();
        /// <summary>
        /// Static registry shared by all observers that maps a source object, compared with
        /// IsObjectComparer, to the observers attached to it. Every access locks the dictionary
        /// itself. SetObserverSource and Dispose remove a bucket as soon as its list becomes empty,
        /// so ContainsKey tells whether any observer is still attached.
        /// </summary>
        private static readonly Dictionary<object, List<PathObserver>> ObserverSources = new Dictionary<object, List<PathObserver>>(new IsObjectComparer<object>());

        /// <summary>
        /// Head of the node chain; evaluation starts here and follows NextMember. ToString renders
        /// the chain through it, and Dispose disposes the whole chain through it.
        /// </summary>
        protected MemberPathBase MemberPath;
        /// <summary>
        /// Cache flag read by GetValue; PropChanged clears it before calling CheckValue.
        /// </summary>
        protected bool _LastValueSet;
        /// <summary>
        /// Last computed value, returned by GetValue while _LastValueSet is true; Dispose sets it
        /// to null.
        /// </summary>
        protected object _LastValue;
        /// <summary>
        /// Key of the bucket this observer sits in within ObserverSources; null means it is in no
        /// bucket. SetObserverSource and Dispose use it to find the bucket to leave.
        /// </summary>
        private object ObserverSource;
        private bool disposedValue;

        /// <summary>
        /// Raised with true to resume and false to pause. Every MemberPathBase subscribes in its
        /// constructor, so one Invoke reaches all nodes built with this observer as Parent,
        /// including the nodes of lambda bodies, operands and arguments.
        /// </summary>
        private delegate void ListenToChangesEventHandler(bool Listen);
        private event ListenToChangesEventHandler ListenToChanges;

        /// <summary>
        /// Re-evaluates the path; the static change handlers and StartListenToChanges call it.
        /// </summary>
        public abstract void CheckValue();
        /// <summary>
        /// Computes the current value without the cache; GetValue falls back to it.
        /// </summary>
        protected abstract object GetRawValue();
        /// <summary>
        /// Subclass teardown; Dispose calls it under LockObject, before the node chain is disposed.
        /// </summary>
        protected abstract void SubDispose();

        /// <summary>
        /// Creates an observer that is not attached to any source; SetObserverSource can attach it
        /// later.
        /// </summary>
        protected PathObserver()
        {
        }

        /// <summary>
        /// Attaches the observer to the bucket for ObserverSource in the shared registry and
        /// creates the bucket on first use. A null source leaves the observer unregistered.
        /// </summary>
        protected PathObserver(object ObserverSource)
        {
            this.ObserverSource = ObserverSource;
            if (ObserverSource != null)
            {
                // The registry is static, so all registration goes through a lock on it.
                lock (ObserverSources)
                {
                    if (ObserverSources.ContainsKey(ObserverSource) == false)
                    {
                        ObserverSources.Add(ObserverSource, new List<PathObserver>());
                    }
                    ObserverSources[ObserverSource].Add(this);
                }
            }
        }

        /// <summary>
        /// Ordnet den Observer einer anderen Quelle zu.
        /// </summary>
        public void SetObserverSource(object ObserverSource)
        {
            // Moves the observer from its current bucket to the one for ObserverSource under the
            // registry lock. The same source, compared by reference, changes nothing. Leaving a
            // bucket removes it once it is empty, and passing null only detaches.
            lock (ObserverSources)
            {
                if (this.ObserverSource != ObserverSource)
                {
                    if (this.ObserverSource != null)
                    {
                        ObserverSources[this.ObserverSource].Remove(this);
                        // Dropping empty buckets keeps the registry from holding on to a source
                        // object that no observer uses.
                        if (ObserverSources[this.ObserverSource].Any() == false)
                        {
                            ObserverSources.Remove(this.ObserverSource);
                        }
                    }
                    if (ObserverSource != null)
                    {
                        if (ObserverSources.ContainsKey(ObserverSource) == false)
                        {
                            ObserverSources.Add(ObserverSource, new List<PathObserver>());
                        }
                        ObserverSources[ObserverSource].Add(this);
                    }
                    // The field is updated last because the removal above still needs the old key.
                    this.ObserverSource = ObserverSource;
                }
            }
        }

        /// <summary>
        /// Liefert den aktuellen Wert, bei Bedarf aus dem Zwischenspeicher.
        /// </summary>
        public object GetValue(bool ReturnCachedValue = true)
        {
            // Returns the cached value when the caller allows it and the cache is set, otherwise
            // evaluates through GetRawValue. Both paths run under LockObject, so a concurrent
            // Dispose cannot clear the chain midway. This method only reads the cache and never
            // fills it.
            lock (LockObject)
            {
                if (ReturnCachedValue == true && _LastValueSet == true)
                {
                    return _LastValue;
                }
                return GetRawValue();
            }
        }

        /// <summary>
        /// Pauses every node of this observer. Each node drops its PropertyChanged and
        /// CollectionChanged registrations but keeps LastValue, so listening can later resume on
        /// the same objects.
        /// </summary>
        public void StopListenToChanges()
        {
            ListenToChanges?.Invoke(false);
        }

        public void StartListenToChanges()
        {
            // The nodes first register again on the objects they last saw. CheckValue then
            // re-evaluates, so a change made while listening was paused is picked up.
            ListenToChanges?.Invoke(true);
            CheckValue();
        }

        public override string ToString()
        {
            // Renders the chain; for example the lambda x => x.Name gives "x => {x.Name}". Returns
            // null when no chain is set.
            lock (LockObject)
            {
                return MemberPath == null ? null : MemberPath.ToString();
            }
        }

        /// <summary>
        /// Returns a copy of the observers attached to ObserverSource, or an empty array for an
        /// unknown source. With the copy, callers can iterate without the lock while observers
        /// attach or detach.
        /// </summary>
        private static IEnumerable<PathObserver> GetMemberPath(object ObserverSource)
        {
            lock (ObserverSources)
            {
                if (ObserverSources.ContainsKey(ObserverSource))
                {
                    return ObserverSources[ObserverSource].ToArray();
                }
                return Array.Empty<PathObserver>();
            }
        }

        /// <summary>
        /// Resumes listening for every observer attached to ObserverSource; an unknown source does
        /// nothing.
        /// </summary>
        public static void StartAllListenerFromSource(object ObserverSource)
        {
            foreach (PathObserver Observer in GetMemberPath(ObserverSource))
            {
                Observer.StartListenToChanges();
            }
        }

        /// <summary>
        /// Pauses listening for every observer attached to ObserverSource; an unknown source does
        /// nothing.
        /// </summary>
        public static void StopAllListenerFromSource(object ObserverSource)
        {
            foreach (PathObserver Observer in GetMemberPath(ObserverSource))
            {
                Observer.StopListenToChanges();
            }
        }

        /// <summary>
        /// Erstellt aus einem Ausdruck den überwachten Objektpfad.
        /// </summary>
        protected static MemberPathBase InternGetMemberPath(Expression currentExpression, Dictionary<ParameterExpression, MemberPathVariable> Params, PathObserver Parent)
        {
            // Result is the chain built so far. Member access, call, array index, convert, TypeIs
            // and Not wrap Result as their NextMember and move the loop on to their inner
            // expression. Lambda, constant, parameter, comparison, logic, math and conditional
            // nodes return at once. Example: for x.A.B the loop creates B, then A with NextMember
            // B, then the parameter node with NextMember A, so evaluation runs x, then A, then B.
            MemberPathBase Result = null;
            while (currentExpression != null)
            {
                switch (currentExpression.NodeType)
                {
                    // A lambda gets its own variables and a separately built Body chain. The
                    // lambda node is returned with Result as its NextMember.
                    case ExpressionType.Lambda:
                        {
                            var Lambda = (LambdaExpression)currentExpression;
                            if (Result != null && Lambda.Parameters.Count != 1)
                            {
                                throw new NotImplementedException("Mehr als 1 Parameter pro Lambdaausdruck zur Zeit nicht möglich");
                            }
                            ReadOnlyCollection<ParameterExpression> LambdaParams = Lambda.Parameters;
                            // Each lambda parameter is bound to a fresh MemberPathVariable. The
                            // Parameter case looks the parameter up in Params, and during
                            // evaluation the variable serves as the key in Scoop.
                            var Variable = new MemberPathVariable() { Name = LambdaParams.Count > 0 ? LambdaParams[0].Name : null };
                            MemberPathVariable ParameterVariable = null;
                            if (LambdaParams != null && LambdaParams.Any())
                            {
                                if (Params == null)
                                {
                                    Params = new Dictionary<ParameterExpression, MemberPathVariable>();
                                }
                                Params.Add(LambdaParams[0], Variable);
                                // A second lambda parameter is bound to ParameterVariable, which
                                // MemberPathLambda fills with the extra Parameter argument of
                                // GetValueIntern. Parameters after the second are not bound.
                                if (LambdaParams.Count > 1)
                                {
                                    ParameterVariable = new MemberPathVariable() { Name = LambdaParams[1].Name };
                                    Params.Add(LambdaParams[1], ParameterVariable);
                                }
                            }
                            // The body is built while the parameters are in Params, so expressions
                            // and nested lambdas inside the body can resolve them.
                            Result = new MemberPathLambda(Parent, Result, Variable, ParameterVariable, InternGetMemberPath(Lambda.Body, Params, Parent), Lambda.ReturnType);
                            // Removing the parameters afterwards limits them to this body, so
                            // Params holds only the parameters of enclosing lambdas.
                            if (LambdaParams != null && LambdaParams.Any())
                            {
                                Params.Remove(LambdaParams[0]);
                                if (ParameterVariable != null)
                                {
                                    Params.Remove(LambdaParams[1]);
                                }
                            }
                            return Result;
                        }
                    case ExpressionType.Constant:
                        // The constant ignores the incoming value and feeds its stored value into
                        // Result.
                        Result = new MemberPathConstant(Parent, Result, ((ConstantExpression)currentExpression).Value);
                        return Result;
                    case ExpressionType.Parameter:
                        // Looks up the variable bound by an enclosing lambda; an unbound parameter
                        // makes the indexer throw KeyNotFoundException.
                        Result = new MemberPathParameter(Parent, Result, Params[(ParameterExpression)currentExpression]);
                        return Result;
                    case ExpressionType.MemberAccess:
                        {
                            var MemberExpr = (MemberExpression)currentExpression;
                            MemberInfo Member = MemberExpr.Member;
                            // Properties get MemberPathProperty, which can listen for
                            // PropertyChanged. Any other member gets MemberPathMember, which reads
                            // the member as FieldInfo.
                            if (Member is PropertyInfo)
                            {
                                Result = new MemberPathProperty(Parent, Result, (PropertyInfo)Member, null, null);
                            }
                            else
                            {
                                Result = new MemberPathMember(Parent, Result, Member, null);
                            }
                            // The loop continues with the object the member is read from. For a
                            // static member Expression is null, so the loop ends with this node at
                            // the head of the chain.
                            currentExpression = MemberExpr.Expression;
                            break;
                        }
                    case ExpressionType.Call:
                        {
                            var Call = (MethodCallExpression)currentExpression;
                            MethodInfo Method = Call.Method;
                            // A getter call, such as an indexer read expressed as a call to
                            // get_Item, is mapped back to its property so the node can listen for
                            // PropertyChanged on it. The argument expressions become separate
                            // Parameters chains.
                            if (Method.IsSpecialName && Method.Name.StartsWith("get_"))
                            {
                                string PropertyName = Method.Name.Substring(4);
                                PropertyInfo Property = Method.DeclaringType.GetProperty(PropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                                if (Property != null)
                                {
                                    Result = new MemberPathProperty(Parent, Result, Property, null, Call.Arguments.Select(x => InternGetMemberPath(x, Params, Parent)).ToArray());
                                    currentExpression = Call.Object;
                                    break;
                                }
                            }
                            // Any other call becomes a method node whose arguments are built as
                            // separate chains. A lambda argument becomes a MemberPathLambda, which
                            // is handed to the method as a delegate.
                            Result = new MemberPathMethod(Parent, Result, Call.Method, Call.Arguments.Select(x => InternGetMemberPath(x, Params, Parent)).ToArray());
                            // The loop continues with the target object. A static call has no
                            // target, so the loop ends and the method node heads the chain.
                            currentExpression = Call.Object;
                            break;
                        }
                    case ExpressionType.ArrayIndex:
                        {
                            var Binary = (BinaryExpression)currentExpression;
                            // The array must be read from a member, as in x.Items[2]. The index
                            // expression becomes its own chain, and the node for the array member
                            // picks the element.
                            MemberInfo ArrayMember = ((MemberExpression)Binary.Left).Member;
                            MemberPathBase Index = InternGetMemberPath(Binary.Right, Params, Parent);
                            if (ArrayMember is PropertyInfo)
                            {
                                Result = new MemberPathProperty(Parent, Result, (PropertyInfo)ArrayMember, Index, null);
                            }
                            else
                            {
                                Result = new MemberPathMember(Parent, Result, ArrayMember, Index);
                            }
                            currentExpression = ((MemberExpression)Binary.Left).Expression;
                            break;
                        }
                    case ExpressionType.ArrayLength:
                        throw new Exception("Array.Length wird Leider noch nicht unterstützt");
                    case ExpressionType.Equal:
                    case ExpressionType.GreaterThan:
                    case ExpressionType.GreaterThanOrEqual:
                    case ExpressionType.LessThan:
                    case ExpressionType.LessThanOrEqual:
                    case ExpressionType.NotEqual:
                        // A comparison evaluates both sides as independent chains from the same
                        // input and ends the loop.
                        Result = new MemberBinaryMember(Parent, Result, currentExpression.NodeType, InternGetMemberPath(((BinaryExpression)currentExpression).Left, Params, Parent), InternGetMemberPath(((BinaryExpression)currentExpression).Right, Params, Parent));
                        return Result;
                    case ExpressionType.Conditional:
                        {
                            var Conditional = (ConditionalExpression)currentExpression;
                            // At run time only the branch that Test selects is evaluated.
                            Result = new MemberIfMember(Parent, Result, InternGetMemberPath(Conditional.Test, Params, Parent), InternGetMemberPath(Conditional.IfTrue, Params, Parent), InternGetMemberPath(Conditional.IfFalse, Params, Parent));
                            return Result;
                        }
                    case ExpressionType.Convert:
                    case ExpressionType.ConvertChecked:
                        // The converter sits after its operand in the chain and converts whatever
                        // the operand yields to the expression's type.
                        Result = new MemberPathConverter(Parent, Result, ((UnaryExpression)currentExpression).Type);
                        currentExpression = ((UnaryExpression)currentExpression).Operand;
                        break;
                    case ExpressionType.TypeIs:
                        // Yields true or false depending on whether the operand's value matches
                        // TypeOperand.
                        Result = new MemberIsTypeConverter(Parent, Result, ((TypeBinaryExpression)currentExpression).TypeOperand);
                        currentExpression = ((TypeBinaryExpression)currentExpression).Expression;
                        break;
                    case ExpressionType.Not:
                        // Negates the operand's value, which reaches this node as its input.
                        Result = new MemberPathLogicNot(Parent, Result);
                        currentExpression = ((UnaryExpression)currentExpression).Operand;
                        break;
                    case ExpressionType.And:
                    case ExpressionType.AndAlso:
                    case ExpressionType.Or:
                    case ExpressionType.OrElse:
                        // Both operands are built as separate chains; MemberPathLogic decides at
                        // run time whether the right one is evaluated.
                        Result = new MemberPathLogic(Parent, Result, currentExpression.NodeType, InternGetMemberPath(((BinaryExpression)currentExpression).Left, Params, Parent), InternGetMemberPath(((BinaryExpression)currentExpression).Right, Params, Parent));
                        return Result;
                    case ExpressionType.Add:
                    case ExpressionType.Divide:
                    case ExpressionType.Multiply:
                    case ExpressionType.Subtract:
                    case ExpressionType.AddChecked:
                    case ExpressionType.MultiplyChecked:
                    case ExpressionType.SubtractChecked:
                        Result = new MemberPathMath(Parent, Result, currentExpression.NodeType, InternGetMemberPath(((BinaryExpression)currentExpression).Left, Params, Parent), InternGetMemberPath(((BinaryExpression)currentExpression).Right, Params, Parent));
                        return Result;
                    default:
                        // Any node type not handled above, such as New, Coalesce or Modulo, throws
                        // NotImplementedException.
                        throw new NotImplementedException("Nicht Kompatible Lambda-Funktion");
                }
            }
            return Result;
        }

        /// <summary>
        /// The teardown runs only once. With disposing set it disposes the subclass, then the node
        /// chain under LockObject, and then leaves the shared registry. With disposing false it
        /// only clears the fields.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue == false)
            {
                if (disposing)
                {
                    // SubDispose runs before MemberPath.Dispose, so a subclass still sees the
                    // chain during its own teardown.
                    lock (LockObject)
                    {
                        SubDispose();
                        MemberPath.Dispose();
                    }
                    // Registry removal runs outside LockObject but under the registry lock, and a
                    // bucket that becomes empty is removed.
                    if (ObserverSource != null)
                    {
                        lock (ObserverSources)
                        {
                            ObserverSources[ObserverSource].Remove(this);
                            if (ObserverSources[ObserverSource].Any() == false)
                            {
                                ObserverSources.Remove(ObserverSource);
                            }
                        }
                    }
                }
                // Clearing the references lets the chain and the source be collected even while
                // the observer object itself stays referenced.
                _LastValue = null;
                MemberPath = null;
                ObserverSource = null;
            }
            // The flag is set after the block, so a second call skips all teardown.
            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Die Systemschnittstelle für die Observer-Pfade.
        /// </summary>
        protected abstract class MemberPathBase : IDisposable
        {
            /// <summary>
            /// Observer that owns this node. Change handlers call CheckValue on it, and its
            /// ListenToChanges event pauses or resumes the node.
            /// </summary>
            protected PathObserver Parent;
            /// <summary>
            /// Node that receives this node's result as its input; null at the end of a chain.
            /// </summary>
            public MemberPathBase NextMember;
            /// <summary>
            /// Static registry shared by all nodes of all observers. Each observed collection maps
            /// to one list entry per registering node, holding that node's observer. The static
            /// CollectionChanged handler is subscribed when a collection's list is created and
            /// removed when the list empties, so each collection carries one subscription however
            /// many nodes watch it.
            /// </summary>
            private static readonly Dictionary<INotifyCollectionChanged, List<PathObserver>> ListenCollectionDict = new Dictionary<INotifyCollectionChanged, List<PathObserver>>(new IsObjectComparer<INotifyCollectionChanged>());
            /// <summary>
            /// Guards IsListening, LastValue and the registration flags of this node. Locks are
            /// re-entrant, so the helpers below can take this lock again while a caller already
            /// holds it.
            /// </summary>
            protected object IsListeningSyncObject = new object();
            /// <summary>
            /// Nodes start out listening, so the first evaluation with IsSource set registers them
            /// without any Start call.
            /// </summary>
            protected bool IsListening = true;
            /// <summary>
            /// Tells whether LastValue is currently registered in ListenCollectionDict. A removal
            /// is only made while this is true, which keeps the registry counts balanced.
            /// </summary>
            private bool HasListenToCollection = false;
            protected MemberPathBase(PathObserver Parent, MemberPathBase NextMember)
            {
                this.Parent = Parent;
                this.NextMember = NextMember;
                Parent.ListenToChanges += ListenChanged;
            }
            /// <summary>
            /// Pausing removes the collection registration but keeps LastValue. Resuming registers
            /// LastValue again if it is a collection. When the requested state equals the current
            /// one nothing happens, so repeated Start or Stop calls add no duplicate registrations.
            /// </summary>
            protected virtual void ListenChanged(bool Listen)
            {
                lock (IsListeningSyncObject)
                {
                    if (IsListening != Listen)
                    {
                        IsListening = Listen;
                        if (Listen == true)
                        {
                            if (HasListenToCollection == false && LastValue is INotifyCollectionChanged)
                            {
                                AddCollectionListener((INotifyCollectionChanged)LastValue);
                            }
                        }
                        else
                        {
                            if (HasListenToCollection == true)
                            {
                                RemoveCollectionListener((INotifyCollectionChanged)LastValue);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Input object this node last read while listening; it changes only through
            /// ListenToCollection.
            /// </summary>
            private object _LastValue = null;

            internal object LastValue
            {
                get
                {
                    return _LastValue;
                }
                private set
                {
                    _LastValue = value;
                }
            }

            /// <summary>
            /// Tracks a new input object while listening. When it differs from LastValue, the old
            /// collection registration is removed and Value is registered if it raises
            /// CollectionChanged. Both checks matter for boxed values: two boxed 5s are different
            /// references, but Equals is true, so nothing is registered again. While paused nothing
            /// is recorded, so LastValue keeps the object seen before the pause.
            /// </summary>
            protected void ListenToCollection(object Value)
            {
                lock (IsListeningSyncObject)
                {
                    if (IsListening == true && LastValue != Value)
                    {
                        if (LastValue == null || LastValue.Equals(Value) == false)
                        {
                            if (HasListenToCollection == true)
                            {
                                RemoveCollectionListener((INotifyCollectionChanged)LastValue);
                            }
                            if (Value != null && Value is INotifyCollectionChanged)
                            {
                                AddCollectionListener((INotifyCollectionChanged)Value);
                            }

                            // LastValue is updated for any new value, including null and objects
                            // that are not collections.
                            LastValue = Value;
                        }
                    }
                }
            }

            /// <summary>
            /// Adds this node's observer to the collection's list. The same observer can appear
            /// several times when several of its nodes watch one collection, and each removal takes
            /// out only one entry.
            /// </summary>
            private void AddCollectionListener(INotifyCollectionChanged Value)
            {
                lock (IsListeningSyncObject)
                {
                    HasListenToCollection = true;
                    lock (ListenCollectionDict)
                    {
                        if (ListenCollectionDict.ContainsKey(Value) == false)
                        {
                            ListenCollectionDict.Add(Value, new List<PathObserver>());
                            // The static handler is subscribed only with the first entry, so one
                            // change event causes one handler call for the collection.
                            Value.CollectionChanged += CollectionChanged;
                        }
                        ListenCollectionDict[Value].Add(Parent);
                    }
                }
            }

            /// <summary>
            /// Removes one entry for this observer. When no entries remain, the collection and its
            /// subscription are dropped. Callers check HasListenToCollection first, because the
            /// indexer throws for an unregistered collection.
            /// </summary>
            private void RemoveCollectionListener(INotifyCollectionChanged Value)
            {
                lock (IsListeningSyncObject)
                {
                    HasListenToCollection = false;
                    lock (ListenCollectionDict)
                    {
                        ListenCollectionDict[Value].Remove(Parent);
                        if (ListenCollectionDict[Value].Any() == false)
                        {
                            ListenCollectionDict.Remove(Value);
                            Value.CollectionChanged -= CollectionChanged;
                        }
                    }
                }
            }

            /// <summary>
            /// Handles CollectionChanged of every watched collection. The observers are copied
            /// under the registry lock and called afterwards, so changes that CheckValue makes to
            /// the registry do not disturb the loop. Distinct gives each observer one CheckValue
            /// even when several of its nodes watch the same collection.
            /// </summary>
            private static void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                var Observers = Array.Empty<PathObserver>();
                lock (ListenCollectionDict)
                {
                    Observers = ListenCollectionDict[(INotifyCollectionChanged)sender].Distinct().ToArray();
                }

                foreach (PathObserver Observer in Observers)
                {
                    Observer.CheckValue();
                }
            }
            /// <summary>
            /// Evaluates this node for the input Value and passes the result on to NextMember.
            /// Scoop maps lambda variables to their current arguments. IsSource tells nodes to
            /// register listeners on the objects they read. Parameter is the value bound to a
            /// lambda's second parameter.
            /// </summary>
            internal abstract object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter);
            /// <summary>
            /// Hook for subclasses to dispose their child chains; Dispose calls it before it
            /// disposes NextMember.
            /// </summary>
            public virtual void SubDispose()
            {
            }

            #region IDisposable Support
            private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

            /// <summary>
            /// Steps in order: stop receiving ListenToChanges so that no pause or resume
            /// interleaves, remove the collection registration, let the subclass dispose its
            /// children, then dispose NextMember. Disposing NextMember disposes the rest of the
            /// chain recursively.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposedValue == false)
                {
                    if (disposing)
                    {
                        Parent.ListenToChanges -= ListenChanged;
                        lock (IsListeningSyncObject)
                        {
                            if (HasListenToCollection == true)
                            {
                                RemoveCollectionListener((INotifyCollectionChanged)LastValue);
                            }
                        }
                        SubDispose();
                        if (NextMember != null)
                        {
                            NextMember.Dispose();
                        }
                    }

                    // With the lock object set to null, any later call that locks it throws, so a
                    // disposed node cannot be evaluated again.
                    IsListeningSyncObject = null;
                    NextMember = null;
                    Parent = null;
                }
                disposedValue = true;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }
        /// <summary>
        /// Bearbeitet ein Lambda-Ausdruck.
        /// </summary>
        protected class MemberPathLambda : MemberPathBase
        {

            /// <summary>
            /// Variable bound to the lambda's first parameter; the argument is stored under it in
            /// Scoop.
            /// </summary>
            private MemberPathVariable Variable;
            /// <summary>
            /// Variable for a second lambda parameter, or null when the lambda has at most one.
            /// </summary>
            private readonly MemberPathVariable Parameter;
            /// <summary>
            /// Separately built chain of the lambda body; it reaches the argument through
            /// MemberPathParameter nodes.
            /// </summary>
            private MemberPathBase Body;
            /// <summary>
            /// Return type of the lambda; GetFunction uses it to build a typed delegate.
            /// </summary>
            private Type DataType;
            internal MemberPathLambda(PathObserver Parent, MemberPathBase NextMember, MemberPathVariable Variable, MemberPathVariable Parameter, MemberPathBase Body, Type DataType) : base(Parent, NextMember)
            {
                this.Variable = Variable;
                this.Parameter = Parameter;
                this.Body = Body;
                this.DataType = DataType;
            }
            /// <summary>
            /// Binds the argument, and Parameter if a second parameter is declared, in Scoop. It
            /// then evaluates Body and removes the bindings again, so the bindings last only for
            /// this call. The result of Body is returned as it is.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (IsSource == true)
                {
                    // When the source is evaluated, the argument itself is watched for
                    // CollectionChanged.
                    ListenToCollection(Value);
                }
                // Add throws ArgumentException if this variable is already bound in Scoop.
                Scoop.Add(Variable, Value);
                if (this.Parameter != null)
                {
                    Scoop.Add(this.Parameter, Parameter);
                }
                Value = Body.GetValueIntern(Value, Scoop, IsSource, Parameter);
                if (this.Parameter != null)
                {
                    Scoop.Remove(this.Parameter);
                }
                Scoop.Remove(Variable);
                return Value;
            }

            /// <summary>
            /// Turns the lambda into a Func&lt;object, T&gt;, where T is the lambda's return type;
            /// a predicate, for example, gives Func&lt;object, bool&gt;. Because T is only known at
            /// run time, GetFunctionIntern is invoked through reflection. The delegate captures
            /// Scoop, IsSource and Parameter, so each call evaluates the lambda against the current
            /// bindings.
            /// </summary>
            internal object GetFunction(Dictionary<MemberPathVariable, object> Scoop, bool IsSource, Object Parameter)
            {
                return this.GetType().GetMethod("GetFunctionIntern", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(DataType).Invoke(this, new object[] { Scoop, IsSource, Parameter });
            }

            private Func<Object, T> GetFunctionIntern<T>(Dictionary<MemberPathVariable, object> Scoop, bool IsSource, Object Parameter)
            {
                // Every call of the delegate runs GetValueIntern again and casts the result to T.
                // A null result with a value-type T throws on that cast.
                return (x) => (T)GetValueIntern(x, Scoop, IsSource, Parameter);
            }

            public override string ToString()
            {
                return Variable.Name + " => {" + Body.ToString() + "}" + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            /// <summary>
            /// Disposes the body chain; Variable and DataType are only cleared.
            /// </summary>
            public override void SubDispose()
            {
                Variable = null;
                if (Body != null)
                {
                    Body.Dispose();
                    Body = null;
                }
                DataType = null;
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse liefert einen konstanten Wert zurück.
        /// </summary>
        protected class MemberPathConstant : MemberPathBase
        {
            /// <summary>
            /// Value taken from the expression tree when the chain was built.
            /// </summary>
            object Value;
            internal MemberPathConstant(PathObserver Parent, MemberPathBase NextMember, object Value) : base(Parent, NextMember)
            {
                this.Value = Value;
            }
            /// <summary>
            /// The incoming value is ignored. The constant starts its own chain, so a member path
            /// that follows it reads from the constant.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(this.Value, Scoop, IsSource, Parameter);
                }
                return this.Value;
            }

            public override string ToString()
            {
                return Value.ToString() + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            public override void SubDispose()
            {
                Value = null;
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse vergleicht zwei Ausdrücke eines Objektes.
        /// </summary>
        protected class MemberBinaryMember : MemberPathBase
        {
            /// <summary>
            /// Which of the six comparison node types this node applies.
            /// </summary>
            private ExpressionType Type;
            private MemberPathBase Left;
            private MemberPathBase Right;
            internal MemberBinaryMember(PathObserver Parent, MemberPathBase NextMember, ExpressionType Type, MemberPathBase Left, MemberPathBase Right) : base(Parent, NextMember)
            {
                this.Type = Type;
                this.Left = Left;
                this.Right = Right;
            }

            /// <summary>
            /// Returns a signed number, or null when the two values cannot be ordered. Example:
            /// boxed 3 and 5 are different references of one type that implements IComparable, so
            /// CompareTo gives a negative number. Null against 5 gives -1. An int against a long
            /// gives null, because neither type is assignable from the other. Values of one type
            /// without IComparable give 0 when Equals is true and null otherwise.
            /// </summary>
            private int? Compare(object left, object right)
            {
                // The same reference, which includes both being null, counts as equal without
                // calling any method.
                if (left == right)
                {
                    return 0;
                }
                else if (left == null)
                {
                    return -1;
                }
                else if (right == null)
                {
                    return 1;
                }
                else if (left.GetType().IsAssignableFrom(right.GetType()))
                {
                    // IComparable is looked up by name on the left type. CompareTo is only called
                    // when the right value's type is assignable to the left value's type.
                    if (left.GetType().GetInterface(typeof(IComparable).Name) != null)
                    {
                        return (left as IComparable).CompareTo(right);
                    }
                    else
                    {
                        try
                        {
                            if (left.Equals(right))
                            {
                                return 0;
                            }
                        }
                        catch (Exception) { return null; }
                    }
                }
                else if (right.GetType().IsAssignableFrom(left.GetType()))
                {
                    if (right.GetType().GetInterface(typeof(IComparable).Name) != null)
                    {
                        // Here the right value compares itself with the left one, so the sign is
                        // flipped to keep the meaning of left compared with right.
                        return -((right as IComparable).CompareTo(left));
                    }
                    else
                    {
                        try
                        {
                            if (right.Equals(left))
                            {
                                return 0;
                            }
                        }
                        catch (Exception) { return null; }
                    }
                }
                return null;
            }
            /// <summary>
            /// Both sides are evaluated from the same input. The comparison result is passed on as
            /// a boxed bool, or as null.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                Object o1 = Left.GetValueIntern(Value, Scoop, IsSource, Parameter);
                Object o2 = Right.GetValueIntern(Value, Scoop, IsSource, Parameter);
                var c = Compare(o1, o2);
                // Values that cannot be ordered count as unequal: Equal gives false, NotEqual
                // gives true, and the ordering comparisons give null.
                if (c == null)
                {
                    switch (Type)
                    {
                        case ExpressionType.Equal:
                            Value = false;
                            break;
                        case ExpressionType.NotEqual:
                            Value = true;
                            break;
                        default:
                            Value = null;
                            break;
                    }
                }
                else
                {
                    // Example: Compare gives a negative number for 3 and 5, so LessThan yields
                    // true and GreaterThanOrEqual yields false.
                    switch (Type)
                    {
                        case ExpressionType.LessThan:
                            Value = c < 0;
                            break;
                        case ExpressionType.LessThanOrEqual:
                            Value = c <= 0;
                            break;
                        case ExpressionType.GreaterThan:
                            Value = c > 0;
                            break;
                        case ExpressionType.GreaterThanOrEqual:
                            Value = c >= 0;
                            break;
                        case ExpressionType.Equal:
                            Value = c == 0;
                            break;
                        case ExpressionType.NotEqual:
                            Value = c != 0;
                            break;
                    }
                }
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                }
                return Value;
            }


            public override string ToString()
            {
                return Left.ToString() + " " + Type.ToString() + " " + Right.ToString() + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            /// <summary>
            /// Disposes both operand chains and resets Type to a default value.
            /// </summary>
            public override void SubDispose()
            {
                Type = ExpressionType.Add;
                if (Left != null)
                {
                    Left.Dispose();
                    Left = null;
                }
                if (Right != null)
                {
                    Right.Dispose();
                    Right = null;
                }
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse verwendet eine If-Then-Else Struktur.
        /// </summary>
        protected class MemberIfMember : MemberPathBase
        {
            private MemberPathBase Test;
            private MemberPathBase IfTrue;
            private MemberPathBase IfFalse;
            internal MemberIfMember(PathObserver Parent, MemberPathBase NextMember, MemberPathBase Test, MemberPathBase IfTrue, MemberPathBase IfFalse) : base(Parent, NextMember)
            {
                this.Test = Test;
                this.IfTrue = IfTrue;
                this.IfFalse = IfFalse;
            }

            /// <summary>
            /// Test's result is cast to bool?, so null or false selects IfFalse, and a result that
            /// is not a bool makes the cast throw. Only the chosen branch is evaluated, so
            /// listeners in the other branch are not updated in this pass.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                Value = (((bool?)Test.GetValueIntern(Value, Scoop, IsSource, Parameter)) == true ? IfTrue : IfFalse).GetValueIntern(Value, Scoop, IsSource, Parameter);
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                }
                return Value;
            }

            public override string ToString()
            {
                return "IF(" + Test.ToString() + ", " + IfTrue.ToString() + ", " + IfFalse.ToString() + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            public override void SubDispose()
            {
                if (Test != null)
                {
                    Test.Dispose();
                    Test = null;
                }
                if (IfTrue != null)
                {
                    IfTrue.Dispose();
                    IfTrue = null;
                }
                if (IfFalse != null)
                {
                    IfFalse.Dispose();
                    IfFalse = null;
                }
                base.SubDispose();
            }
        }
        /// <summary>
        /// Findet die übergabe an den PathObserver.
        /// </summary>
        protected class MemberPathVariable
        {
            /// <summary>
            /// Serves only as a reference key in Scoop and Params. The class does not override
            /// Equals or GetHashCode, so two variables with the same Name stay distinct. Name is
            /// used by ToString.
            /// </summary>
            public string Name;
        }
        /// <summary>
        /// Diese Klasse findet den parameter.
        /// </summary>
        protected class MemberPathParameter : MemberPathBase
        {
            private MemberPathVariable Variable;
            internal MemberPathParameter(PathObserver Parent, MemberPathBase NextMember, MemberPathVariable Variable) : base(Parent, NextMember)
            {
                this.Variable = Variable;
            }
            /// <summary>
            /// Ignores the incoming value and reads the argument bound to Variable in Scoop; this
            /// is how a chain inside a lambda body reaches the lambda's argument. Outside the
            /// lambda that binds it, the lookup throws KeyNotFoundException.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(Scoop[Variable], Scoop, IsSource, Parameter);
                }
                return Scoop[Variable];
            }
            public override string ToString()
            {
                return Variable.Name + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            public override void SubDispose()
            {
                Variable = null;
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse verrechnet eine logische Und- bzw. Oder-Verknüpfung zwischen den Parametern.
        /// </summary>
        protected class MemberPathLogic : MemberPathBase
        {
            private ExpressionType Type;
            private MemberPathBase Left;
            private MemberPathBase Right;
            internal MemberPathLogic(PathObserver Parent, MemberPathBase NextMember, ExpressionType Type, MemberPathBase Left, MemberPathBase Right) : base(Parent, NextMember)
            {
                this.Type = Type;
                this.Left = Left;
                this.Right = Right;
            }
            /// <summary>
            /// Each operand result is cast to bool?, and null counts as false. And and Or always
            /// evaluate the right operand. AndAlso and OrElse skip it when the left one already
            /// decides the result, so listeners in a skipped right chain are not refreshed in this
            /// pass. Example: a false left operand with AndAlso yields false without evaluating the
            /// right chain.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                bool p = ((bool?)Left.GetValueIntern(Value, Scoop, IsSource, Parameter)) == true;
                switch (Type)
                {
                    case ExpressionType.And:
                    case ExpressionType.Or:
                        bool p1 = ((bool?)Right.GetValueIntern(Value, Scoop, IsSource, Parameter)) == true;
                        Value = (Type == ExpressionType.And ? p & p1 : p | p1);
                        break;
                    case ExpressionType.AndAlso:
                        Value = p && ((bool?)Right.GetValueIntern(Value, Scoop, IsSource, Parameter)) == true;
                        break;
                    case ExpressionType.OrElse:
                        Value = p || ((bool?)Right.GetValueIntern(Value, Scoop, IsSource, Parameter)) == true;
                        break;
                    default:
                        break;
                }
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                }
                return Value;
            }
            public override string ToString()
            {
                return Left.ToString() + " " + Type.ToString() + " " + Right.ToString() + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            /// <summary>
            /// Disposes both operand chains and then clears the fields.
            /// </summary>
            public override void SubDispose()
            {
                Left.Dispose();
                Right.Dispose();
                Left = null;
                Right = null;
                Type = ExpressionType.Add;
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse verrechnet eine rechnertische Verknüpfung miteinander.
        /// </summary>
        protected class MemberPathMath : MemberPathBase
        {
            private MemberPathBase Left;
            private MemberPathBase Right;
            private ExpressionType ExprType;
            internal MemberPathMath(PathObserver Parent, MemberPathBase NextMember, ExpressionType Type, MemberPathBase Left, MemberPathBase Right) : base(Parent, NextMember)
            {
                this.ExprType = Type;
                this.Left = Left;
                this.Right = Right;
            }

            /// <summary>
            /// Verrechnet zwischen zwei Objekten eine mathematische Summe.
            /// </summary>
            /// <param name="v1">Objekt1</param>
            /// <param name="v2">Objekt2</param>
            /// <param name="Expr">Der Typ der mathematischen Verrechnung.</param>
            /// <param name="t1">Typ 1</param>
            /// <param name="t2">Typ 2</param>
            private object EvalExpr(object v1, object v2, ExpressionType Expr, Type t1 = null, Type t2 = null)
            {
                // The operand types default to the runtime types, so a null operand without an
                // explicitly passed type throws here.
                if (t1 == null)
                {
                    t1 = v1.GetType();
                }
                if (t2 == null)
                {
                    t2 = v2.GetType();
                }

                // Nullable<T> is reduced to T, so the type switch below only has to handle the
                // underlying types.
                if (t1.IsGenericType && t1.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    t1 = t1.GetGenericArguments()[0];
                }

                if (t2.IsGenericType && t2.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    t2 = t2.GetGenericArguments()[0];
                }

                // Value types and strings are computed directly; other reference types go to the
                // branch at the end.
                if (t1.IsValueType || t1 == typeof(string))
                {
                    // String concatenation is checked first. A string left operand concatenates
                    // for every operator, and a string right operand concatenates only for Add.
                    // Example: "Nr" + 5 gives "Nr5", and 5 + "a" gives "5a". A null operand
                    // contributes an empty string when its type is string, and its type's name
                    // otherwise.
                    if (t1 == typeof(string) || (t2 == typeof(string) && (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked)))
                    {
                        return (v1 == null ? (t1 == typeof(string) ? string.Empty : t1.Name) : v1).ToString() + (v2 == null ? (t2 == typeof(string) ? string.Empty : t2.Name) : v2).ToString();
                    }
                    else if (t1 == typeof(DateTime) && t2 == typeof(DateTime))
                    {
                        // DateTime minus DateTime gives a TimeSpan. Any other operator on two
                        // DateTime values falls through to the exception at the end.
                        if (Expr == ExpressionType.Subtract || Expr == ExpressionType.SubtractChecked)
                        {
                            return (DateTime)v1 - (DateTime)v2;
                        }
                    }
                    else if (t1 == typeof(DateTime) && t2 == typeof(TimeSpan) && (Expr == ExpressionType.Subtract || Expr == ExpressionType.SubtractChecked || Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked))
                    {
                        // Subtraction adds the negated TimeSpan, so one expression serves both
                        // directions.
                        return (DateTime)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (TimeSpan)v2 : -(TimeSpan)v2);
                    }

                    else if (t2.IsValueType)
                    {
                        // Dispatches on the left type, then on the operator, then on the right
                        // type. The result type follows C# promotion for the chosen casts, so most
                        // integer results are at least int.
                        switch (t1)
                        {
                            case var leftType when leftType == typeof(short):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(short):
                                                        {
                                                            // Subtraction is done as addition of the negated
                                                            // right value; -(short)v2 is an int and is cast back
                                                            // to short. Example: 2 - 5 becomes 2 + (-5) = -3,
                                                            // returned as an int because short plus short is
                                                            // int.
                                                            return (short)v1 + (short)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (short)v2 : -(short)v2);
                                                        }

                                                    case var rightType when rightType == typeof(int) || rightType == typeof(ushort):
                                                        {
                                                            return Convert.ToInt32(v1) + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? Convert.ToInt32(v2) : -Convert.ToInt32(v2));
                                                        }

                                                    case var rightType when rightType == typeof(long) || rightType == typeof(uint):
                                                        {
                                                            return (long)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (long)v2 : -(long)v2);
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 + (float)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (float)v2 : -(float)v2);
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 + (double)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (double)v2 : -(double)v2);
                                                        }

                                                    // Right types not listed above fall back to decimal
                                                    // arithmetic through Convert.ToDecimal. For example,
                                                    // a short 2 plus a byte 3 gives 5m.
                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) + System.Convert.ToDecimal(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? v2 : -System.Convert.ToDecimal(v2));
                                                        }
                                                }
                                            }

                                        // Unless the right operand is float or decimal, division
                                        // goes through double, so integer division keeps its
                                        // fraction. Example: a short 7 divided by an int 2 gives
                                        // 3.5.
                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return Convert.ToSingle(v1) / (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) / System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(short):
                                                        {
                                                            return (short)v1 * (short)v2;
                                                        }

                                                    // An int or ushort right operand is multiplied in
                                                    // int arithmetic through Convert.ToInt32, so 3 * 4
                                                    // gives an int 12.
                                                    case var rightType when rightType == typeof(int) || rightType == typeof(ushort):
                                                        {
                                                            return Convert.ToInt32(v1) * Convert.ToInt32(v2);
                                                        }

                                                    case var rightType when rightType == typeof(long) || rightType == typeof(uint):
                                                        {
                                                            return (long)v1 * (long)v2;
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 * (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 * (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) * System.Convert.ToDecimal(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(int):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    // Short, ushort and int right operands are converted
                                                    // with Convert.ToInt32, so 5 + (short)2 gives an int
                                                    // 7.
                                                    case var rightType when rightType == typeof(short) || rightType == typeof(ushort) || rightType == typeof(int):
                                                        {
                                                            return (int)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? Convert.ToInt32(v2) : -Convert.ToInt32(v2));
                                                        }

                                                    case var rightType when rightType == typeof(long) || rightType == typeof(uint):
                                                        {
                                                            // An int plus a long or uint is computed in long
                                                            // arithmetic through Convert.ToInt64.
                                                            return Convert.ToInt64(v1) + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? Convert.ToInt64(v2) : -Convert.ToInt64(v2));
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 + (float)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (float)v2 : -(float)v2);
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return Convert.ToDouble(v1) + (double)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (double)v2 : -(double)v2);
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) + System.Convert.ToDecimal(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? v2 : -System.Convert.ToDecimal(v2));
                                                        }
                                                }
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 / (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) / System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(short) || rightType == typeof(ushort) || rightType == typeof(int):
                                                        {
                                                            return (int)v1 * Convert.ToInt32(v2);
                                                        }

                                                    case var rightType when rightType == typeof(long) || rightType == typeof(uint):
                                                        {
                                                            return (long)v1 * (long)v2;
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 * (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return Convert.ToDouble(v1) * (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) * System.Convert.ToDecimal(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(long):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(short) || rightType == typeof(ushort) || rightType == typeof(int) || rightType == typeof(uint) || rightType == typeof(long):
                                                        {
                                                            return (long)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (long)v2 : -(long)v2);
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 + (float)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (float)v2 : -(float)v2);
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 + (double)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (double)v2 : -(double)v2);
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) + System.Convert.ToDecimal(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? v2 : -System.Convert.ToDecimal(v2));
                                                        }
                                                }
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 / (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) / System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(short) || rightType == typeof(ushort) || rightType == typeof(int) || rightType == typeof(long) || rightType == typeof(uint):
                                                        {
                                                            // Integer right operands are converted to long, so
                                                            // 4L * 3 gives 12L.
                                                            return (long)v1 * Convert.ToInt64(v2);
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 * (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 * (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) * System.Convert.ToDecimal(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(ushort):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(ushort):
                                                        {
                                                            return (ushort)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (ushort)v2 : -(ushort)v2);
                                                        }

                                                    case var rightType when rightType == typeof(int) || rightType == typeof(short):
                                                        {
                                                            return (int)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (int)v2 : -(int)v2);
                                                        }

                                                    case var rightType when rightType == typeof(uint):
                                                        {
                                                            return (long)(uint)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (uint)v2 : -(long)(uint)v2);
                                                        }

                                                    case var rightType when rightType == typeof(long):
                                                        {
                                                            return (long)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (long)v2 : -(long)v2);
                                                        }

                                                    case var rightType when rightType == typeof(ulong):
                                                        {
                                                            throw new NotImplementedException("Hier muss was getan werden! (Convertierung VB=>C#");
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 + (float)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (float)v2 : -(float)v2);
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 + (double)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (double)v2 : -(double)v2);
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) + System.Convert.ToDecimal(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? v2 : -System.Convert.ToDecimal(v2));
                                                        }
                                                }
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 / (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) / System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(ushort):
                                                        {
                                                            return (ushort)v1 * (ushort)v2;
                                                        }

                                                    case var rightType when rightType == typeof(short) || rightType == typeof(int):
                                                        {
                                                            return (int)v1 * (int)v2;
                                                        }

                                                    case var rightType when rightType == typeof(uint):
                                                        {
                                                            return (uint)v1 * (uint)v2;
                                                        }

                                                    case var rightType when rightType == typeof(long):
                                                        {
                                                            return (long)v1 * (long)v2;
                                                        }

                                                    case var rightType when rightType == typeof(ulong):
                                                        {
                                                            return (ulong)v1 * (ulong)v2;
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 * (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 * (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) * System.Convert.ToDecimal(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(uint):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    // The conditional mixes uint and long and therefore
                                                    // has type long, so the sum is a long. Example: 2u -
                                                    // 5u gives -3L.
                                                    case var rightType when rightType == typeof(ushort) || rightType == typeof(uint):
                                                        {
                                                            return (uint)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? Convert.ToUInt32(v2) : -(long)Convert.ToUInt32(v2));
                                                        }

                                                    case var rightType when rightType == typeof(int) || rightType == typeof(short) || rightType == typeof(long):
                                                        {
                                                            return (long)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (long)v2 : -(long)v2);
                                                        }

                                                    case var rightType when rightType == typeof(ulong):
                                                        {
                                                            throw new NotImplementedException("Hier muss was getan werden! (Convertierung VB=>C#");
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 + (float)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (float)v2 : -(float)v2);
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 + (double)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (double)v2 : -(double)v2);
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) + System.Convert.ToDecimal(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? v2 : -System.Convert.ToDecimal(v2));
                                                        }
                                                }
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 / (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) / System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(ushort) || rightType == typeof(uint):
                                                        {
                                                            return (uint)v1 * (uint)v2;
                                                        }

                                                    case var rightType when rightType == typeof(short) || rightType == typeof(int) || rightType == typeof(long):
                                                        {
                                                            return (long)v1 * (long)v2;
                                                        }

                                                    case var rightType when rightType == typeof(ulong):
                                                        {
                                                            return (ulong)v1 * (ulong)v2;
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 * (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 * (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) * System.Convert.ToDecimal(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(ulong):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(ushort) || rightType == typeof(uint) || rightType == typeof(ulong):
                                                        {
                                                            throw new NotImplementedException("Hier muss was getan werden! (Convertierung VB=>C#");
                                                        }

                                                    case var rightType when rightType == typeof(int) || rightType == typeof(short) || rightType == typeof(long):
                                                        {
                                                            return (long)v1 + (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (long)v2 : -(long)v2);
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 + (float)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (float)v2 : -(float)v2);
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 + (double)(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? (double)v2 : -(double)v2);
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) + System.Convert.ToDecimal(Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked ? v2 : -System.Convert.ToDecimal(v2));
                                                        }
                                                }
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 / (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) / System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(ushort) || rightType == typeof(uint) || rightType == typeof(ulong):
                                                        {
                                                            return (ulong)v1 * (ulong)v2;
                                                        }

                                                    case var rightType when rightType == typeof(short) || rightType == typeof(int) || rightType == typeof(long):
                                                        {
                                                            return (long)v1 * (long)v2;
                                                        }

                                                    case var rightType when rightType == typeof(float):
                                                        {
                                                            return (float)v1 * (float)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 * (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDecimal(v1) * System.Convert.ToDecimal(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(float):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 + (decimal)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return Convert.ToDouble(v1) + (double)v2;
                                                        }

                                                    // Other right types are converted to float with
                                                    // Convert.ToSingle, so 1.5f + 2 gives 3.5f.
                                                    default:
                                                        {
                                                            return Convert.ToSingle(v1) + System.Convert.ToSingle(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 - (decimal)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 - (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToSingle(v1) - System.Convert.ToSingle(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 * (decimal)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 * (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToSingle(v1) * System.Convert.ToSingle(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    case var rightType when rightType == typeof(double):
                                                        {
                                                            return (double)v1 / (double)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToSingle(v1) / System.Convert.ToSingle(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(double):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return Convert.ToDecimal(v1) + (decimal)v2;
                                                        }

                                                    // Other right types are converted to double, so 0.5
                                                    // + 2 gives 2.5.
                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) + System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 - (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) - System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 * (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) * System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                switch (t2)
                                                {
                                                    case var rightType when rightType == typeof(decimal):
                                                        {
                                                            return (decimal)v1 / (decimal)v2;
                                                        }

                                                    default:
                                                        {
                                                            return Convert.ToDouble(v1) / System.Convert.ToDouble(v2);
                                                        }
                                                }
                                            }
                                    }

                                    break;
                                }

                            case var leftType when leftType == typeof(decimal):
                                {
                                    switch (Expr)
                                    {
                                        case ExpressionType.Add:
                                        case ExpressionType.AddChecked:
                                            {
                                                // Add converts the right operand with
                                                // Convert.ToDecimal, so 1.5m + 2 gives 3.5m.
                                                return (decimal)v1 + Convert.ToDecimal(v2);
                                            }

                                        case ExpressionType.Subtract:
                                        case ExpressionType.SubtractChecked:
                                            {
                                                return (decimal)v1 - (decimal)v2;
                                            }

                                        case ExpressionType.Multiply:
                                        case ExpressionType.MultiplyChecked:
                                            {
                                                return (decimal)v1 * (decimal)v2;
                                            }

                                        case ExpressionType.Divide:
                                            {
                                                return (decimal)v1 / (decimal)v2;
                                            }
                                    }

                                    break;
                                }
                        }
                    }
                }
                else if (t2.IsValueType == false && t1 != typeof(object))
                {
                    // When the right operand is also a reference type, a reference-type left
                    // operand other than object is tried again with the base type of t1.
                    return EvalExpr(v1, v2, Expr, t1.BaseType, t2);
                }

                // Reached for type and operator pairs not handled above, such as DateTime +
                // DateTime or a byte left operand.
                throw new NotImplementedException("Diese Funktion ist noch nicht implementiert.");
            }
            /// <summary>
            /// Both operands are evaluated from the same input, and the computed result goes on to
            /// NextMember.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                Object o1 = Left.GetValueIntern(Value, Scoop, IsSource, Parameter);
                Object o2 = Right.GetValueIntern(Value, Scoop, IsSource, Parameter);

                object o = EvalExpr(o1, o2, ExprType);
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(o, Scoop, IsSource, Parameter);
                }
                return o;
            }

            public override string ToString()
            {
                return Left.ToString() + " " + ExprType.ToString() + " " + Right.ToString() + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            public override void SubDispose()
            {
                Left.Dispose();
                Right.Dispose();
                Left = null;
                Right = null;
                ExprType = ExpressionType.Add;

                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse invertiert ein Logisches Verhalten für das gesamte Objekpfad.
        /// </summary>
        protected class MemberPathLogicNot : MemberPathBase
        {
            internal MemberPathLogicNot(PathObserver Parent, MemberPathBase NextMember) : base(Parent, NextMember)
            {
            }
            /// <summary>
            /// Flips a bool input; any other value, null included, passes through unchanged.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (Value != null && Value is bool)
                {
                    Value = !(bool)Value;
                }
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                }
                return Value;
            }
            public override string ToString()
            {
                return "Not " + (NextMember == null ? "" : "." + NextMember.ToString());
            }
        }
        /// <summary>
        /// Diese Klasse konvertiert ein Objekt in einen anderen Typ.
        /// </summary>
        protected class MemberPathConverter : MemberPathBase
        {

            private Type DataType;
            internal MemberPathConverter(PathObserver Parent, MemberPathBase NextMember, Type DataType) : base(Parent, NextMember)
            {
                this.DataType = DataType;
            }

            /// <summary>
            /// The value is left alone when its type already is DataType, derives from it, or
            /// implements an interface with that simple name. Otherwise an enum target is built
            /// with Enum.ToObject, and other targets use Convert.ChangeType on the underlying type
            /// of a Nullable. Example: a boxed int converted to int? already has the underlying
            /// type and passes unchanged, while a boxed 3 converted to long becomes 3L.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (Value != null && DataType != null)
                {
                    if (Value.GetType() != DataType && Value.GetType().IsSubclassOf(DataType) == false && Value.GetType().GetInterface(DataType.Name) == null)
                    {
                        Type TargetType = Nullable.GetUnderlyingType(DataType) ?? DataType;
                        if (TargetType.IsEnum)
                        {
                            Value = Enum.ToObject(TargetType, Value);
                        }
                        else if (Value.GetType() != TargetType)
                        {
                            Value = Convert.ChangeType(Value, TargetType);
                        }
                    }
                }
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                }
                return Value;
            }
            public override string ToString()
            {
                return "(as " + DataType.Name + ")" + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            public override void SubDispose()
            {
                DataType = null;
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse wertet ein Objekt aus und liefeert ein Logisches Ergebnis.
        /// </summary>
        protected class MemberIsTypeConverter : MemberPathBase
        {

            private Type DataType;
            internal MemberIsTypeConverter(PathObserver Parent, MemberPathBase NextMember, Type DataType) : base(Parent, NextMember)
            {
                this.DataType = DataType;
            }

            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                // A null value yields false here.
                if (Value == null)
                {
                    Value = false;
                }
                else
                {
                    // An exact type match, a subclass, or an interface with DataType's simple name
                    // counts as true. Example: with DataType IList, a List<int> value implements
                    // System.Collections.IList, so the result is true.
                    Value = Value.GetType() == DataType || Value.GetType().IsSubclassOf(DataType) || Value.GetType().GetInterface(DataType.Name) != null;
                }
                if (NextMember != null)
                {
                    return NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                }
                return Value;
            }
            public override string ToString()
            {
                return "(as " + DataType.Name + ")" + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            public override void SubDispose()
            {
                DataType = null;
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse verwaltet eine Eigenschaft.
        /// </summary>
        protected class MemberPathProperty : MemberPathMember
        {
            /// <summary>
            /// Static registry for PropertyChanged with three levels: observed object, property
            /// name, and one entry per registering node's observer. The static PropChanged handler
            /// is subscribed once per object and removed together with the object's last property
            /// entry.
            /// </summary>
            private static readonly Dictionary<INotifyPropertyChanged, Dictionary<string, List<PathObserver>>> ListenPropertyDict = new Dictionary<INotifyPropertyChanged, Dictionary<string, List<PathObserver>>>(new IsObjectComparer<INotifyPropertyChanged>());
            /// <summary>
            /// Argument chains of an indexed property; null or empty for a plain property.
            /// </summary>
            private IEnumerable<MemberPathBase> Parameters;
            /// <summary>
            /// Tells whether LastValue is registered in ListenPropertyDict under this property's
            /// name.
            /// </summary>
            protected bool HasListenToProperty = false;
            internal MemberPathProperty(PathObserver Parent, MemberPathBase NextMember, PropertyInfo Property, MemberPathBase Parameter = null, IEnumerable<MemberPathBase> Parameters = null) : base(Parent, NextMember, Property, Parameter)
            {
                this.Parameters = Parameters;
            }

            /// <summary>
            /// Member viewed as a PropertyInfo; it is valid until the base SubDispose clears
            /// Member.
            /// </summary>
            private PropertyInfo PropertyInfo
            {
                get
                {
                    return (PropertyInfo)Member;
                }
            }

            /// <summary>
            /// Value is the object that owns the property. With IsSource set, the node first
            /// watches that object and then reads the property. A null owner ends the chain with
            /// null, so later nodes are neither evaluated nor registered again in this pass.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (IsSource == true)
                {
                    ListenToProperty(Value, PropertyInfo);
                }
                if (Value != null)
                {
                    object Result;
                    if (Parameters != null && Parameters.Any() == true)
                    {
                        // Indexer arguments are evaluated from the same input, and lambda
                        // arguments are passed as delegates.
                        Result = ((PropertyInfo)Member).GetValue(Value, Parameters.Select(x => x is MemberPathLambda ? ((MemberPathLambda)x).GetFunction(Scoop, IsSource, Parameter) : x.GetValueIntern(Value, Scoop, IsSource, Parameter)).ToArray());
                    }
                    else
                    {
                        Result = ((PropertyInfo)Member).GetValue(Value, null);
                    }
                    if (this.Parameter != null)
                    {
                        // For an array index, the element is picked with ElementAtOrDefault, which
                        // yields null for an index out of range. Here the index is unboxed
                        // directly to int, so its chain must yield a boxed int.
                        Result = ((IEnumerable)Result).ToIEnumerable<object>().ElementAtOrDefault((int)this.Parameter.GetValueIntern(Value, Scoop, IsSource, Parameter));
                    }

                    if (NextMember != null)
                    {
                        return NextMember.GetValueIntern(Result, Scoop, IsSource, Parameter);
                    }
                    return Result;
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// IsListening is checked before the base call because the base call flips it. A check
            /// made afterwards would always see the new state and skip the property registration.
            /// </summary>
            protected override void ListenChanged(bool Listen)
            {
                lock (IsListeningSyncObject)
                {
                    if (IsListening != Listen)
                    {
                        base.ListenChanged(Listen);
                        if (Listen == true)
                        {
                            // The property registration is only restored when the runtime type of
                            // LastValue has a property with this name.
                            if (HasListenToProperty == false && LastValue is INotifyPropertyChanged && LastValue.GetType().GetProperty(PropertyInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                            {
                                AddPropertyListener((INotifyPropertyChanged)LastValue);
                            }
                        }
                        else
                        {
                            if (HasListenToProperty == true)
                            {
                                RemovePropertyListener((INotifyPropertyChanged)LastValue);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Replaces the property registration when a new owner object arrives. The old
            /// registration must be removed before ListenToCollection runs, because that call
            /// overwrites LastValue, which RemovePropertyListener relies on. The property is looked
            /// up by name on the runtime type, public or not, so an owner whose type lacks the
            /// property is not registered.
            /// </summary>
            protected void ListenToProperty(object Value, PropertyInfo Prop)
            {
                lock (IsListeningSyncObject)
                {
                    if (IsListening == true && LastValue != Value)
                    {
                        if (LastValue == null || LastValue.Equals(Value) == false)
                        {
                            if (HasListenToProperty == true)
                            {
                                RemovePropertyListener((INotifyPropertyChanged)LastValue);
                            }
                            ListenToCollection(Value);
                            if (Value != null && Value is INotifyPropertyChanged)
                            {
                                var v = Value.GetType().GetProperty(Prop.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                                if (v != null)
                                {
                                    AddPropertyListener((INotifyPropertyChanged)Value);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Adds this node's observer under the object and the property name, creating both
            /// levels on first use. The static handler is subscribed only with the object's first
            /// entry.
            /// </summary>
            private void AddPropertyListener(INotifyPropertyChanged Value)
            {
                lock (IsListeningSyncObject)
                {
                    HasListenToProperty = true;
                    lock (ListenPropertyDict)
                    {
                        if (ListenPropertyDict.ContainsKey(Value) == false)
                        {
                            ListenPropertyDict.Add(Value, new Dictionary<string, List<PathObserver>>());
                            Value.PropertyChanged += PropChanged;
                        }
                        if (ListenPropertyDict[Value].ContainsKey(PropertyInfo.Name) == false)
                        {
                            ListenPropertyDict[Value].Add(PropertyInfo.Name, new List<PathObserver>());
                        }
                        ListenPropertyDict[Value][PropertyInfo.Name].Add(Parent);
                    }
                }
            }

            /// <summary>
            /// Removes one entry and prunes the name level and then the object level when they
            /// become empty; the handler is unsubscribed together with the object's last entry.
            /// Callers check HasListenToProperty first, because the indexers throw for missing
            /// keys.
            /// </summary>
            private void RemovePropertyListener(INotifyPropertyChanged Value)
            {
                lock (IsListeningSyncObject)
                {
                    HasListenToProperty = false;
                    lock (ListenPropertyDict)
                    {
                        ListenPropertyDict[Value][PropertyInfo.Name].Remove(Parent);
                        if (ListenPropertyDict[Value][PropertyInfo.Name].Any() == false)
                        {
                            ListenPropertyDict[Value].Remove(PropertyInfo.Name);
                        }
                        if (ListenPropertyDict[Value].Any() == false)
                        {
                            ListenPropertyDict.Remove(Value);
                            Value.PropertyChanged -= PropChanged;
                        }
                    }
                }
            }

            /// <summary>
            /// Handles PropertyChanged of every watched object. The observers are copied under the
            /// lock and called after it is released, and Distinct gives each observer a single
            /// call.
            /// </summary>
            private static void PropChanged(object sender, PropertyChangedEventArgs e)
            {
                IEnumerable<PathObserver> Observers = Array.Empty<PathObserver>();
                lock (ListenPropertyDict)
                {
                    // Only observers registered for the reported property name are notified.
                    // Changes to other properties of the same object are ignored; a null or empty
                    // name means all properties changed.
                    if (string.IsNullOrEmpty(e.PropertyName))
                    {
                        Observers = ListenPropertyDict[(INotifyPropertyChanged)sender].Values.SelectMany(x => x).ToArray();
                    }
                    else if (ListenPropertyDict[(INotifyPropertyChanged)sender].ContainsKey(e.PropertyName))
                    {
                        Observers = ListenPropertyDict[(INotifyPropertyChanged)sender][e.PropertyName].ToArray();
                    }
                }

                foreach (PathObserver Observer in Observers.Distinct().ToArray())
                {
                    // Clearing the flag before CheckValue makes GetValue fall back to GetRawValue
                    // instead of the old cached value.
                    Observer._LastValueSet = false;
                    Observer.CheckValue();
                }
            }
            public override string ToString()
            {
                // Indexer arguments are rendered as (a,b) and an array index as (i).
                return Member.Name + (Parameters == null || Parameters.Any() == false ? (Parameter == null ? "" : "(" + Parameter.ToString() + ")") : "(" + Parameters.Select(x => x.ToString()).Aggregate((x, y) => x + "," + y) + ")") + (NextMember == null ? "" : "." + NextMember.ToString());
            }
            /// <summary>
            /// The property registration is removed before base.SubDispose, because
            /// MemberPathMember.SubDispose clears Member and RemovePropertyListener reads the
            /// property name through it.
            /// </summary>
            public override void SubDispose()
            {
                if (Parameters != null)
                {
                    foreach (var a in Parameters)
                    {
                        a.Dispose();
                    }
                    Parameters = null;
                }
                lock (IsListeningSyncObject)
                {
                    if (HasListenToProperty == true)
                    {
                        RemovePropertyListener((INotifyPropertyChanged)LastValue);
                    }
                }
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse verwaltet einen einfachen Member.
        /// </summary>
        protected class MemberPathMember : MemberPathBase
        {
            /// <summary>
            /// Member read by this node. This class reads it as a FieldInfo, and MemberPathProperty
            /// overrides the read for properties.
            /// </summary>
            protected MemberInfo Member;
            /// <summary>
            /// Chain that computes an array index, or null when the member is read as a whole.
            /// </summary>
            protected MemberPathBase Parameter;
            internal MemberPathMember(PathObserver Parent, MemberPathBase NextMember, MemberInfo Member, MemberPathBase Parameter = null) : base(Parent, NextMember)
            {
                this.Member = Member;
                this.Parameter = Parameter;
            }
            /// <summary>
            /// With IsSource set, the owner object is watched for CollectionChanged before the
            /// field is read. A null owner returns null and skips the rest of the chain.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (IsSource == true)
                {
                    ListenToCollection(Value);
                }
                if (Value != null)
                {
                    object Result = ((FieldInfo)Member).GetValue(Value);
                    if (this.Parameter != null)
                    {
                        // The index goes through Convert.ToInt32, so a long 2 selects the third
                        // element. An index out of range gives null through ElementAtOrDefault.
                        Result = ((IEnumerable)Result).ToIEnumerable<object>().ElementAtOrDefault(Convert.ToInt32(this.Parameter.GetValueIntern(Value, Scoop, IsSource, Parameter)));
                    }

                    if (NextMember != null)
                    {
                        return NextMember.GetValueIntern(Result, Scoop, IsSource, Parameter);
                    }
                    return Result;
                }
                else
                {
                    return null;
                }
            }
            public override string ToString()
            {
                return Member.Name + (Parameter == null ? "" : "(" + Parameter.ToString() + ")") + (NextMember == null ? "" : "." + NextMember.ToString());
            }

            public override void SubDispose()
            {
                Member = null;
                if (Parameter != null)
                {
                    Parameter.Dispose();
                    Parameter = null;
                }
                base.SubDispose();
            }
        }
        /// <summary>
        /// Diese Klasse verwaltet ein Methodenaufruf.
        /// </summary>
        protected class MemberPathMethod : MemberPathBase
        {

            private MemberInfo Member;
            /// <summary>
            /// Argument chains, evaluated again on every call.
            /// </summary>
            IEnumerable<MemberPathBase> Parameters;
            internal MemberPathMethod(PathObserver Parent, MemberPathBase NextMember, MemberInfo member, IEnumerable<MemberPathBase> Parameters) : base(Parent, NextMember)
            {
                Member = member;
                this.Parameters = Parameters;
            }
            /// <summary>
            /// Evaluates the arguments from the same input, passes lambda arguments as typed
            /// delegates, and invokes the method on Value. When Value is null nothing is invoked
            /// and null is returned, even for a static method whose target would be ignored.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter)
            {
                if (IsSource == true)
                {
                    ListenToCollection(Value);
                }
                if (Value != null)
                {
                    var Method = (MethodInfo)Member;
                    Value = Method.Invoke(Value, Parameters == null ? null : Parameters.Select(x => x is MemberPathLambda ? ((MemberPathLambda)x).GetFunction(Scoop, IsSource, Parameter) : x.GetValueIntern(Value, Scoop, IsSource, Parameter)).ToArray());

                    if (NextMember != null)
                    {
                        return NextMember.GetValueIntern(Value, Scoop, IsSource, Parameter);
                    }
                    return Value;
                }
                else
                {
                    return null;
                }
            }
            public override string ToString()
            {
                return Member.Name + "(" + (Parameters == null || Parameters.Any() == false ? "" : Parameters.Select(x => x.ToString()).Aggregate((x, y) => x + "," + y)) + ")" + (NextMember == null ? "" : "." + NextMember.ToString());
            }

            /// <summary>
            /// Disposes each argument chain; Member is only cleared.
            /// </summary>
            public override void SubDispose()
            {
                Member = null;
                if (Parameters != null)
                {
                    foreach (var a in Parameters)
                    {
                        a.Dispose();
                    }
                    Parameters = null;
                }
                base.SubDispose();
            }
        }
    }
}
