/*
 * Runs LINQ queries over the data service's sets in two stages: first each set is fetched with
 * whatever filter parts and navigation expansions the OData client can put into its request, then
 * the whole original expression runs in memory against the fetched rows. Enumerating a
 * ServiceQuery calls the provider's Execute or ExecuteAsync. Those use Roots, where SetReader
 * collects sets, direct filters and navigation paths, and Request, where ServiceForms rewrites
 * each filter part, to build one request per set instance. Evaluate then uses LocalRewriter to
 * swap each set for its results and compiles the result. Every Where runs again locally, so a part
 * the client could not send only makes the response larger; it never changes the result.
 */
using Microsoft.OData.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.life.OData.Client.Data.Common
{
    /// <summary>A query of one of the data service's sets, run by <see cref="ServiceQueryProvider"/>.</summary>
    public sealed class ServiceQuery<T>(ServiceQueryProvider Provider, Expression Expression) : IOrderedQueryable<T>, IAsyncEnumerable<T>
    {
        public Type ElementType => typeof(T);
        public Expression Expression { get; } = Expression;
        public IQueryProvider Provider { get; } = Provider;

        /// <summary>
        /// Fetches every set and evaluates the whole query before the first item is returned. Each
        /// enumeration sends its requests again.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => Provider.Execute<IEnumerable<T>>(Expression).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The items come from a result that is already complete, so nothing streams from the
        /// service while enumerating.
        /// </summary>
        public async IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken CancellationToken = default)
        {
            foreach (T Item in (IEnumerable<T>)await ((ServiceQueryProvider)Provider).ExecuteAsync(Expression))
                yield return Item;
        }
    }

    /// <summary>
    /// Runs a query on the data service: of the filters that stand directly on a set, the service evaluates each part
    /// that Microsoft.OData.Client can write into the request, and the service expands the navigations the query
    /// reads; the whole query then runs here on what the service returned (Concat, FirstOrDefault in projections,
    /// the functions of <see cref="QlSqlFunctions"/> and <see cref="CleExpressions"/>, ...), with a database's
    /// semantics: a member of a missing navigation is null (a value type's default), a missing list holds nothing.
    /// </summary>
    public sealed class ServiceQueryProvider : IQueryProvider
    {
        public IQueryable<TElement> CreateQuery<TElement>(Expression Expression) => new ServiceQuery<TElement>(this, Expression);

        /// <summary>
        /// The element type is the first generic argument of the expression's type, so
        /// IQueryable&lt;Kurs&gt; gives ServiceQuery&lt;Kurs&gt;. The expression must therefore
        /// have a generic type.
        /// </summary>
        public IQueryable CreateQuery(Expression Expression) =>
            (IQueryable)Activator.CreateInstance(typeof(ServiceQuery<>).MakeGenericType(Expression.Type.GetGenericArguments()[0]), this, Expression);

        public TResult Execute<TResult>(Expression Expression) => (TResult)Execute(Expression);

        /// <summary>
        /// Results are keyed by the set object's identity. One instance used twice in a query is
        /// fetched once, while two separate instances of the same set are each fetched.
        /// </summary>
        public object Execute(Expression Expression) =>
            Evaluate(Expression, Roots(Expression).ToDictionary(r => r.Key, r => r.Value.Execute(), ReferenceEqualityComparer.Instance));

        internal async Task<object> ExecuteAsync(Expression Expression)
        {
            Dictionary<object, IEnumerable> Results = new(ReferenceEqualityComparer.Instance);
            // The requests are awaited one after another, not in parallel.
            foreach ((object Root, DataServiceQuery Query) in Roots(Expression))
                Results[Root] = await Query.ExecuteAsync();
            return Evaluate(Expression, Results);
        }

        /// <summary>Each set the query reads, with the request for it.</summary>
        private static Dictionary<object, DataServiceQuery> Roots(Expression Expression)
        {
            SetReader Reader = new();
            Reader.Visit(Expression);
            // Request is generic, so it is closed by reflection over the element type of each
            // DataServiceQuery<T>. All paths are passed, and Request keeps only those of its own
            // type.
            return Reader.Filters.ToDictionary(r => r.Key, r => (DataServiceQuery)typeof(ServiceQueryProvider).GetMethod(nameof(Request), BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(r.Key.GetType().GetGenericArguments()[0]).Invoke(null, [r.Key, r.Value, Reader.Paths]), ReferenceEqualityComparer.Instance);
        }

        private static DataServiceQuery Request<T>(DataServiceQuery<T> Set, List<LambdaExpression> Filters, HashSet<(Type, string)> Paths)
        {
            DataServiceQuery<T> Query = Set;
            foreach (LambdaExpression Filter in Filters)
                foreach (Expression Part in Conjuncts(Filter.Body))
                {
                    // Each && part is tried on its own. Reading RequestUri forces the client to
                    // translate the narrowed query, and a failure drops only that part while the
                    // earlier parts stay in Query. For x => x.Name == "a" && Local(x), the first
                    // part goes into the request and the second runs only here.
                    try
                    {
                        DataServiceQuery<T> Narrowed = (DataServiceQuery<T>)Query.Where(Expression.Lambda<Func<T, bool>>(new ServiceForms().Visit(Part), Filter.Parameters));
                        _ = Narrowed.RequestUri;
                        Query = Narrowed;
                    }
                    catch (Exception e) when (e is NotSupportedException or InvalidOperationException or ArgumentException or NullReferenceException)
                    {
                        // the client can't write this part into the request: it runs here only
                    }
                }
            // Paths are grouped by entity type, not by set, so two sets of the same type get the
            // same $expand.
            string Expand = ExpandOption(Paths.Where(p => p.Item1 == typeof(T)).Select(p => p.Item2.Split('/')));
            return Expand.Length == 0 ? Query : Query.AddQueryOption("$expand", Expand);
        }

        /// <summary>
        /// Nested &amp;&amp; chains are flattened left to right. An || stays as a single part.
        /// </summary>
        private static IEnumerable<Expression> Conjuncts(Expression Body) =>
            Body is BinaryExpression { NodeType: ExpressionType.AndAlso } And ? Conjuncts(And.Left).Concat(Conjuncts(And.Right)) : [Body];

        /// <summary>The $expand option of navigation paths, e.g. Abschnitt/Auftrag and Abschnitt/Mitarbeiter as Abschnitt($expand=Auftrag,Mitarbeiter).</summary>
        private static string ExpandOption(IEnumerable<string[]> Paths) =>
            string.Join(",", Paths.Where(p => p.Length > 0).GroupBy(p => p[0]).Select(g =>
            {
                // Traced example: [Abschnitt,Auftrag], [Abschnitt,Mitarbeiter] and [Teilnehmer]
                // give "Abschnitt($expand=Auftrag,Mitarbeiter),Teilnehmer". Empty remainders are
                // dropped, and grouping merges duplicate paths.
                string Inner = ExpandOption(g.Select(p => p[1..]));
                return Inner.Length == 0 ? g.Key : $"{g.Key}($expand={Inner})";
            }));

        /// <summary>
        /// Converting to object lets sequence and scalar results (Count, FirstOrDefault) share one
        /// delegate. The expression is compiled on every execution.
        /// </summary>
        private static object Evaluate(Expression Expression, Dictionary<object, IEnumerable> Results) =>
            Expression.Lambda<Func<object>>(Expression.Convert(new LocalRewriter(Results).Visit(Expression), typeof(object))).Compile()();

        /// <summary>
        /// Any class except string and arrays counts as a navigation, so byte[], string and
        /// DateTime properties are never expanded.
        /// </summary>
        private static bool IsNavigation(Type Type) =>
            Type != typeof(string) && (Type.IsClass && !Type.IsArray || Type.IsGenericType && Type.GetGenericTypeDefinition() == typeof(Collection<>));

        /// <summary>Finds the sets, the filters that stand directly on them, and the navigation paths read from each entity type.</summary>
        private sealed class SetReader : ExpressionVisitor
        {
            public readonly Dictionary<object, List<LambdaExpression>> Filters = new(ReferenceEqualityComparer.Instance);
            public readonly HashSet<(Type, string)> Paths = [];

            protected override Expression VisitConstant(ConstantExpression Node)
            {
                // A set read without any Where still gets an empty filter list, so it is fetched
                // in full.
                if (Node.Value is DataServiceQuery)
                    Filters.TryAdd(Node.Value, []);
                return Node;
            }

            protected override Expression VisitMethodCall(MethodCallExpression Node)
            {
                if (Node.Method.DeclaringType == typeof(Queryable) && Node.Method.Name == nameof(Queryable.Where))
                {
                    Expression Source = Node.Arguments[0];
                    // Walks down a chain of Where calls to its source. Base visiting reaches each
                    // inner Where too, so every lambda in the chain is added exactly once. A Where
                    // placed after Select or OrderBy is not recorded and runs only locally.
                    while (Source is MethodCallExpression { Method.Name: nameof(Queryable.Where) } Inner && Inner.Method.DeclaringType == typeof(Queryable))
                        Source = Inner.Arguments[0];
                    if (Source is ConstantExpression { Value: DataServiceQuery Set })
                    {
                        Filters.TryAdd(Set, []);
                        // The lambda arrives quoted, so it is unwrapped from the Quote node.
                        Filters[Set].Add((LambdaExpression)((UnaryExpression)Node.Arguments[1]).Operand);
                    }
                }
                return base.VisitMethodCall(Node);
            }

            protected override Expression VisitMember(MemberExpression Node)
            {
                List<MemberInfo> Chain = [];
                Expression Inner = Node;
                // For x.Abschnitt.Auftrag.Name the chain is [Abschnitt, Auftrag, Name]. The
                // leading navigation members give "Abschnitt/Auftrag", recorded for x's type.
                for (; Inner is MemberExpression Member; Inner = Member.Expression)
                    Chain.Insert(0, Member.Member);
                // Members of captured variables or constants do not start at a lambda parameter,
                // so they record no path.
                if (Inner is not ParameterExpression Parameter)
                    return base.VisitMember(Node);
                string Path = string.Join("/", Chain.TakeWhile(m => m is PropertyInfo p && IsNavigation(p.PropertyType)).Select(m => m.Name));
                if (Path.Length > 0)
                    Paths.Add((Parameter.Type, Path));
                return Node;
            }
        }

        /// <summary>
        /// Writes a filter in the forms the client translates: HasValue as a comparison with null, and the Contains of a
        /// list (C# binds an array's to the span overload) as Enumerable.Contains, or as false when the list is
        /// missing or empty.
        /// </summary>
        private sealed class ServiceForms : ExpressionVisitor
        {
            /// <summary>
            /// HasValue becomes a comparison with null, which the client can write.
            /// </summary>
            protected override Expression VisitMember(MemberExpression Node) =>
                Node.Member.Name == nameof(Nullable<int>.HasValue) && Nullable.GetUnderlyingType(Node.Expression!.Type) is not null
                    ? Expression.NotEqual(Visit(Node.Expression), Expression.Constant(null, Node.Expression.Type))
                    : base.VisitMember(Node);

            protected override Expression VisitMethodCall(MethodCallExpression Node)
            {
                if (Node.Method.Name != nameof(Enumerable.Contains) || Node.Method.DeclaringType != typeof(MemoryExtensions) && Node.Method.DeclaringType != typeof(Enumerable))
                    return base.VisitMethodCall(Node);
                // The array's implicit conversion to a span is unwrapped to reach the array
                // itself.
                Expression List = Node.Arguments[0] is MethodCallExpression { Method.Name: "op_Implicit", Arguments: [var Array] } ? Array : Node.Arguments[0];
                // Only lists built from constants or member chains over constants, such as
                // captured variables or statics, are evaluated now. A list read from the entity is
                // left unchanged.
                if (!IsLocal(List))
                    return base.VisitMethodCall(Node);
                IEnumerable Values = (IEnumerable)Expression.Lambda(List).Compile().DynamicInvoke();
                // A null or empty list turns the part into the constant false, which matches no
                // row.
                return Values?.GetEnumerator().MoveNext() == true
                    ? Expression.Call(typeof(Enumerable), nameof(Enumerable.Contains), [Node.Method.GetGenericArguments()[0]], Expression.Constant(Values, List.Type), Visit(Node.Arguments[1]))
                    : Expression.Constant(false);
            }

            private static bool IsLocal(Expression Node) => Node is ConstantExpression || Node is MemberExpression Member && (Member.Expression is null || IsLocal(Member.Expression));
        }

        /// <summary>Puts the service's results in place of the sets and gives members and lists a database's null semantics.</summary>
        private sealed class LocalRewriter(Dictionary<object, IEnumerable> Results) : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression Node)
            {
                if (Node.Value is not DataServiceQuery Set)
                    return Node;
                Type Element = Set.ElementType;
                // The results are typed as IQueryable<Element>, so the Queryable calls above the
                // set still bind. The lookup uses the same instance that Roots keyed.
                return Expression.Constant(Queryable.AsQueryable(Results[Set]), typeof(IQueryable<>).MakeGenericType(Element));
            }

            protected override Expression VisitMember(MemberExpression Node)
            {
                Expression Inner = Visit(Node.Expression);
                // .Value on a nullable becomes GetValueOrDefault, so a null yields the type's
                // default instead of throwing.
                if (Node.Member.Name == "Value" && Inner is not null && Nullable.GetUnderlyingType(Inner.Type) is not null)
                    return Expression.Call(Inner, Inner.Type.GetMethod("GetValueOrDefault", Type.EmptyTypes)!);
                // Parameters and constants are left unguarded, and a value type cannot be null.
                if (Inner is null or ParameterExpression or ConstantExpression || Inner.Type.IsValueType)
                    return Node.Update(Inner);
                // x.Abschnitt.Name becomes x.Abschnitt == null ? null : x.Abschnitt.Name, so a
                // missing navigation reads as null.
                return Expression.Condition(Expression.Equal(Inner, Expression.Constant(null, Inner.Type)), Expression.Default(Node.Type), Node.Update(Inner));
            }

            protected override Expression VisitMethodCall(MethodCallExpression Node)
            {
                MethodCallExpression Call = (MethodCallExpression)base.VisitMethodCall(Node);
                if (Call.Method.DeclaringType != typeof(Enumerable) || Call.Arguments[0] is ConstantExpression)
                    return Call;
                // An Enumerable call on a missing list gives its return type's default: false for
                // Any, 0 for Count, and null for a sequence.
                return Expression.Condition(Expression.Equal(Call.Arguments[0], Expression.Constant(null, Call.Arguments[0].Type)), Expression.Default(Call.Type), Call);
            }
        }
    }
}
