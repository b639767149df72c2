using Microsoft.OData.Client;
using Priletra.connect.DataClient.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Raldero.connect.core.Clients.Extensions
{
  public static class DataServiceQueryExtensions
  {
    [Obsolete("Diese Methode ist veraltet. Stattdessen Expand2() verwenden.")]
    public static DataServiceQuery<EntityType> ExpandFilter<EntityType, EntityFilterType>(this DataServiceQuery<EntityType> DataQuery, Expression<Func<EntityType, EntityFilterType>> NavigationPropertyAccessor, Expression<Func<EntityFilterType, bool>> Predicate)
    {
      // Only a plain member access is accepted here. The name read from it becomes the segment
      // that the filter options are appended to.
      string navigationPropertyName = GetNavigationPropertyName(NavigationPropertyAccessor.Body);
      // The predicate is turned into query options by building a throwaway query over the target
      // type and reading its request URI, so the client's own LINQ translation is used.
      string subFilterPath = GetSubFilterPath(DataQuery.Context, Predicate);
      string filterExpandQuery = GetExpandQueryPath(navigationPropertyName, subFilterPath);

      return DataQuery.Expand(filterExpandQuery);
    }

    [Obsolete("Diese Methode ist veraltet. Stattdessen Expand2() verwenden.")]
    public static DataServiceQuery<EntityType> ExpandFilter<EntityType, EntityFilterType>(this DataServiceQuery<EntityType> DataQuery, Expression<Func<EntityType, IEnumerable<EntityFilterType>>> NavigationPropertyAccessor)
    {
      // The body must be a call such as x.Items.Where(pred): Arguments[0] is the navigation member
      // and Arguments[1] is the predicate.
      MethodCallExpression methodCallExpression = NavigationPropertyAccessor.Body as MethodCallExpression;

      if (methodCallExpression == null)
        throw new InvalidOperationException("NavigationPropertyAccessor.Body is not type of MethodCallExpression! Missing where-clause?");

      string navigationPropertyName = GetNavigationPropertyName(methodCallExpression.Arguments[0]);
      // If Arguments[1] is not this exact lambda type, predicate becomes null and is passed on as
      // null.
      Expression<Func<EntityFilterType, bool>> predicate = methodCallExpression.Arguments[1] as Expression<Func<EntityFilterType, bool>>;
      string subFilterPath = GetSubFilterPath(DataQuery.Context, predicate);
      string filterExpandQuery = GetExpandQueryPath(navigationPropertyName, subFilterPath);

      return DataQuery.Expand(filterExpandQuery);
    }
    public static DataServiceQuery<EntityType> Expand2<EntityType, EntityFilterType>(this DataServiceQuery<EntityType> DataQuery, Expression<Func<EntityType, IEnumerable<EntityFilterType>>> LambdaExpression)
    {
      // This builds an access to a context property named after the element type, for example
      // Context.Kontakte. The rebuilt Where/OrderBy/Skip/Take chain is rooted on it, so the
      // context class must expose a query property with that name.
      MemberExpression emptyExpression = Expression.Property(Expression.Constant(DataQuery.Context), typeof(EntityFilterType).Name);
      MethodCallExpression methodCallExpression = LambdaExpression.Body as MethodCallExpression;

      if (methodCallExpression == null)
        throw new InvalidOperationException("LambdaExpression.Body is not type of MethodCallExpression! Missing where/orderby/skip/take-clause?");

      // lambdaPartsList receives the argument arrays from the outermost call inward.
      // RebuildLambdaExpression reverses the list in place.
      List<Expression[]> lambdaPartsList = new List<Expression[]>();
      List<ExpandExpressionModel> expandExpressionModelList = new List<ExpandExpressionModel>();
      InterateMethodParts(new[] { methodCallExpression }, lambdaPartsList, expandExpressionModelList);

      MemberExpression memberExpression = null;
      // memberExpression is filled in by reference with the navigation member found at the bottom
      // of the call chain.
      Expression expansionLambdaExpression = RebuildLambdaExpression(lambdaPartsList, emptyExpression, ref memberExpression);
      LambdaExpression lambdaExpression = Expression.Lambda(expansionLambdaExpression);
      // The rebuilt chain is compiled and run only to get a DataServiceQuery whose RequestUri
      // carries the options. No request is sent here.
      DataServiceQuery<EntityFilterType> filteredEntityCollection = lambdaExpression.Compile().DynamicInvoke() as DataServiceQuery<EntityFilterType>;

      string navigationPropertyName = GetNavigationPropertyName(memberExpression);
      // A chain with no options yields null, and the expand then names the property alone.
      string subFilterPath = GetRequestUriQuery(filteredEntityCollection);
      string filterExpandQuery = GetExpandQueryPath(navigationPropertyName, subFilterPath);

      return DataQuery.Expand(filterExpandQuery);
    }

    public static IEnumerable<EntityType> Expand2<EntityType, EntityFilterType>(this IEnumerable<EntityType> DataQuery, Expression<Func<EntityType, IEnumerable<EntityFilterType>>> LambdaExpression)
    {
      return null;
    }

    private static Expression RebuildLambdaExpression(List<Expression[]> LambdaExpressionParts, Expression RootExpression, ref MemberExpression MemberExpression)
    {
      Expression[] currentGenericTypeParts = null;

      // After the reversal the innermost argument array comes first. Each call is then re-applied
      // on top of RootExpression.
      LambdaExpressionParts.Reverse();

      foreach (Expression[] expressionParts in LambdaExpressionParts)
      {
        MethodCallExpression expandExpression = expressionParts[0] as MethodCallExpression;

        // Nested Expand2 calls are not rebuilt as Queryable calls. They are only recorded by
        // InterateMethodParts.
        if (expandExpression != null && expandExpression.Method.Name != nameof(Expand2))
        {
          // The call in this entry takes its extra arguments from the entry handled just before
          // it, which holds that call's own arguments. Those are appended after the new source.
          // Example: for Where(i.X, pred), the array [i.X, pred] is handled first and stores
          // [pred], then Where is rebuilt as Queryable.Where(root, pred).
          IEnumerable<Expression> lambdaCollection = new[] { RootExpression }.Concat(currentGenericTypeParts);
          RootExpression = Expression.Call(typeof(Queryable), expandExpression.Method.Name, expandExpression.Method.GetGenericArguments(), lambdaCollection.ToArray());
        }
        else if (expressionParts[0] is MemberExpression)
          MemberExpression = (MemberExpression)expressionParts[0];

        // This runs for every entry, including the member entry, so the next call receives its
        // non-source arguments.
        currentGenericTypeParts = expressionParts.Skip(1).ToArray();
      }

      return RootExpression;
    }

    private static void InterateMethodParts(Expression[] Expressions, List<Expression[]> LambdaParts, List<ExpandExpressionModel> ExpandLambdaParts)
    {
      // The whole argument array is stored, including lambdas and constants. Recursion then
      // follows only the first argument when it is a method call.
      LambdaParts.Add(Expressions);

      MethodCallExpression methodCallExpression = Expressions[0] as MethodCallExpression;

      if (methodCallExpression != null)
      {
        if (methodCallExpression.Method.Name == nameof(Expand2))
        {
          // IndexOf compares by reference, so it finds this exact array.
          int lambdaIndex = LambdaParts.IndexOf(Expressions);
          ExpandExpressionModel expandExpressionModel = new ExpandExpressionModel(lambdaIndex, methodCallExpression, methodCallExpression.Arguments[1]);
          ExpandLambdaParts.Add(expandExpressionModel);
        }

        // The recursion ends when the first argument is no longer a method call, typically at the
        // navigation member.
        InterateMethodParts(methodCallExpression.Arguments.ToArray(), LambdaParts, ExpandLambdaParts);
      }
    }

    private static string GetExpandQueryPath(string NavigationPropertyName, string FilterText)
    {
      // This produces the OData nested form Name(options), for example Kontakte($filter=Status eq
      // 1).
      return string.IsNullOrEmpty(FilterText) ? NavigationPropertyName : NavigationPropertyName + "(" + FilterText + ")";
    }

    /// <summary>
    /// Weist auf die angegebene Navigationseigenschaft. 
    /// Zurückgegebene Objekt-Typen werden in der Antwort inkludiert.
    /// </summary>
    /// <typeparam name="EntityType">Entity Type des zu erweiternden Objektes</typeparam>
    /// <typeparam name="EntityFilterType">Entity Type der Eigenschaft</typeparam>
    /// <param name="DataQuery">Objekt-Instanz des durchzuführenden Abfrage</param>
    /// <param name="NavigationPropertyAccessor">Navigationseigenschaft über den Lambda-Ausdruck `(sourceType instance) => instance.navigationproperty`<br/>
    /// Beispiel: `DataQuery.Expand(i => i.FilterKontakt)`.</param>
    public static DataServiceQuery<EntityType> Expand2<EntityType, EntityFilterType>(this DataServiceQuery<EntityType> DataQuery, Expression<Func<EntityType, EntityFilterType>> NavigationPropertyAccessor)
    {
      // The body must be a member access. Any other body leaves memberExpression null, and the
      // loop below throws NullReferenceException.
      MemberExpression memberExpression = NavigationPropertyAccessor.Body as MemberExpression;

      string navigationPropertyName = string.Empty;
      // Names are collected from the outermost member inward. For i => i.A.B the list is [B, A].
      List<string> navigationPropertyNameList = [];
      do
      {
        navigationPropertyNameList.Add(memberExpression.Member.Name);
        memberExpression = memberExpression.Expression as MemberExpression;
      } while (memberExpression != null);

      foreach (string item in navigationPropertyNameList)
      {
        if (navigationPropertyNameList.Count == 1)
        {
          navigationPropertyName = item;
        }
        else if (navigationPropertyNameList.IndexOf(item) == navigationPropertyNameList.Count - 1)
        {
          // The last name is the first hop from the entity and wraps everything collected so far.
          // For i => i.A.B, B gives "$expand=B", and then A gives "A($expand=B)".
          navigationPropertyName = item + "(" + navigationPropertyName + ")";
        }
        else
        {
          // Intermediate hops become nested $expand options of the hop before them.
          navigationPropertyName = string.IsNullOrEmpty(navigationPropertyName) ? $"$expand={item}" : $"$expand={item}({navigationPropertyName})";
        }
      }
      return DataQuery.Expand(navigationPropertyName);
    }

    [Obsolete("Expand2 hat diese Funktion ersetzt.")]
    public static DataServiceQuery<EntityType> ExpandProperty<EntityType, EntityFilterType>(this DataServiceQuery<EntityType> DataQuery, Expression<Func<EntityType, EntityFilterType>> NavigationPropertyAccessor)
    {
      return Expand2(DataQuery, NavigationPropertyAccessor);
    }

    private static string GetNavigationPropertyName(Expression NavigationPropertyExpression)
    {
      MemberExpression memberExpression = NavigationPropertyExpression as MemberExpression;

      if (memberExpression == null)
        throw new InvalidOperationException("NavigationPropertyExpression is not type of MemberExpression!");

      if (string.IsNullOrEmpty(memberExpression.Member.Name))
        throw new InvalidOperationException("NavigationPropertyExpression Member.Name is empty!");

      return memberExpression.Member.Name;
    }

    private static string GetSubFilterPath<EntityFilterType>(DataServiceContext Context, Expression<Func<EntityFilterType, bool>> Predicate)
    {
      DataServiceQuery<EntityFilterType> filterQuerySource = Context.CreateQuery<EntityFilterType>(typeof(EntityFilterType).Name);
      DataServiceQuery<EntityFilterType> filterQuery = filterQuerySource.Where(Predicate) as DataServiceQuery<EntityFilterType>;
      return GetRequestUriQuery(filterQuery);
    }

    private static string GetRequestUriQuery<EntityFilterType>(DataServiceQuery<EntityFilterType> SubFilterQuery)
    {
      try
      {
        // Reading RequestUri translates the expression. Expressions that cannot be translated
        // throw here.
        string queryString = SubFilterQuery.RequestUri.Query;

        if (string.IsNullOrEmpty(queryString))
          return null;

        // Nested expand options are separated by ';' instead of '&' and carry no leading '?'. For
        // example, "?$filter=x&$top=2" becomes "$filter=x;$top=2".
        return queryString.Replace("?", string.Empty).Replace("&", ";");
      }
      catch (Exception)
      {
        throw;
      }
    }

    /// <summary>
    /// Only DataServiceQuery sources are accepted. Other IQueryable instances throw in
    /// GetDataServiceQuery.
    /// </summary>
    public static Task<EntityType[]> ToArrayAsync<EntityType>(this IQueryable<EntityType> Query)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query);
      return GetArray(dataServiceQuery);
    }

    private static async Task<EntityType[]> GetArray<EntityType>(DataServiceQuery<EntityType> Query)
    {
      var response = await Query.ExecuteAsync();
      return response.ToArray();
    }

    /// <summary>
    /// Gibt das erste Element der Datenbankabfrage asynchron zurück.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <returns>Objektinstanz, die die `First` Methode implementiert.</returns>
    public static Task<EntityType> FirstAsync<EntityType>(this IQueryable<EntityType> Query)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query);
      // The operator is wrapped into a new expression and passed through the provider, so the
      // service receives the query in the form the provider translates for First. The final First
      // on the response then picks the element on the client.
      Expression expression = CreateExpression("First", dataServiceQuery);
      DataServiceQuery<EntityType> filterQuery = CreateQuery<EntityType>(expression, dataServiceQuery.Provider);
      return GetFirstItem(filterQuery);
    }

    /// <summary>
    /// Gibt das erste Element der Datenbankabfrage asynchron zurück, das der Bedingung entspricht.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <param name="Predicate">Eine Funktion, die testet, ob ein Element mit der gegebenen Bedingung übereinstimmt.</param>
    /// <returns>Erstes Element der Datenbankabfrage</returns>
    public static Task<EntityType> FirstAsync<EntityType>(this DataServiceQuery<EntityType> Query, Expression<Func<EntityType, bool>> Predicate)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query, Predicate);
      // The predicate is applied as a Where before the operator, so it is sent to the service as a
      // filter.
      return FirstAsync(dataServiceQuery);
    }

    private static async Task<EntityType> GetFirstItem<EntityType>(DataServiceQuery<EntityType> Query)
    {
      var response = await Query.ExecuteAsync();
      // An empty response throws InvalidOperationException.
      return response.First();
    }

    /// <summary>
    /// Gibt das erste Element der Datenbankabfrage asynchron zurück. Hat dieser keinen Wert, wird der Standardwert des Datenbanktyps verwendet.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <returns>Objektinstanz, die die `FirstOrDefault` Methode implementiert.</returns>
    public static Task<EntityType> FirstOrDefaultAsync<EntityType>(this IQueryable<EntityType> Query)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query);
      Expression expression = CreateExpression("FirstOrDefault", dataServiceQuery);
      DataServiceQuery<EntityType> filterQuery = CreateQuery<EntityType>(expression, dataServiceQuery.Provider);
      return GetFirstOrDefaultItem(filterQuery);
    }

    /// <summary>
    /// Gibt das erste Element der Datenbankabfrage asynchron zurück, das der Bedingung entspricht.
    /// Hat dieser keinen Wert, wird der Standardwert des Datenbanktyps verwendet.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <param name="Predicate">Eine Funktion, die testet, ob ein Element mit der gegebenen Bedingung übereinstimmt.</param>
    /// <returns>Erstes Element der Datenbankabfrage</returns>
    public static Task<EntityType> FirstOrDefaultAsync<EntityType>(this DataServiceQuery<EntityType> Query, Expression<Func<EntityType, bool>> Predicate)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query, Predicate);
      return FirstOrDefaultAsync(dataServiceQuery);
    }

    private static async Task<EntityType> GetFirstOrDefaultItem<EntityType>(DataServiceQuery<EntityType> Query)
    {
      var response = await Query.ExecuteAsync();
      // An empty response gives default, which is null for entity classes.
      return response.FirstOrDefault();
    }

    /// <summary>
    /// Gibt das einzige Element der Liste zurück. Enthält die Antwort nicht genau ein Element,
    /// wird eine Ausnahme ausgelöst.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <returns>Das einzige Element der Abfrage.</returns>
    public static Task<EntityType> SingleAsync<EntityType>(this IQueryable<EntityType> Query)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query);
      Expression expression = CreateExpression("Single", dataServiceQuery);
      DataServiceQuery<EntityType> filterQuery = CreateQuery<EntityType>(expression, dataServiceQuery.Provider);
      return GetSingleItem(filterQuery);
    }

    /// <summary>
    /// Gibt das einzige Element der gefilterten Werte zurück, die der Prädikatbedingung entsprechen.
    /// Enthält die Antwort nicht genau ein Element, wird eine Ausnahme ausgelöst.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <param name="Predicate">Prädikat, um das einzelne Ergebnis zu erhalten.</param>
    /// <returns>Das einzige Element der Abfrage.</returns>
    public static Task<EntityType> SingleAsync<EntityType>(this DataServiceQuery<EntityType> Query, Expression<Func<EntityType, bool>> Predicate)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query, Predicate);
      return SingleAsync(dataServiceQuery);
    }

    private static async Task<EntityType> GetSingleItem<EntityType>(DataServiceQuery<EntityType> Query)
    {
      var response = await Query.ExecuteAsync();
      // Zero or several returned elements throw InvalidOperationException.
      return response.Single();
    }

    /// <summary>
    /// Gibt das einzige Element der Liste zurück. Enthält die Antwort kein Element, wird der Standardwert zurückgegeben;
    /// bei mehreren Elementen wird eine Ausnahme ausgelöst.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <returns>Das einzige Element der Abfrage.</returns>
    public static Task<EntityType> SingleOrDefaultAsync<EntityType>(this IQueryable<EntityType> Query)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query);
      Expression expression = CreateExpression("SingleOrDefault", dataServiceQuery);
      DataServiceQuery<EntityType> filterQuery = CreateQuery<EntityType>(expression, dataServiceQuery.Provider);
      return GetSingleOrDefaultItem(filterQuery);
    }

    /// <summary>
    /// Gibt das einzige Element der gefilterten Werte zurück, die der Prädikatbedingung entsprechen.
    /// Enthält die Antwort kein Element, wird der Standardwert zurückgegeben; bei mehreren Elementen wird eine Ausnahme ausgelöst.
    /// </summary>
    /// <typeparam name="EntityType">Entitätstyp des Abfrageobjektes</typeparam>
    /// <param name="Query">Objekt des Abfrageobjektes</param>
    /// <param name="Predicate">Prädikat, um das einzelne Ergebnis zu erhalten.</param>
    /// <returns>Das einzige Element der Abfrage.</returns>
    public static Task<EntityType> SingleOrDefaultAsync<EntityType>(this DataServiceQuery<EntityType> Query, Expression<Func<EntityType, bool>> Predicate)
    {
      DataServiceQuery<EntityType> dataServiceQuery = GetDataServiceQuery(Query, Predicate);
      return SingleOrDefaultAsync(dataServiceQuery);
    }

    private static async Task<EntityType> GetSingleOrDefaultItem<EntityType>(DataServiceQuery<EntityType> Query)
    {
      var response = await Query.ExecuteAsync();
      // Zero elements give default. Two or more throw.
      return response.SingleOrDefault();
    }

    private static Expression CreateExpression<EntityType>(string MethodName, IQueryable<EntityType> Query)
    {
      // Query.ElementType is the single generic argument, so this resolves the one-argument
      // overload such as Queryable.First<T>(source).
      return Expression.Call(typeof(Queryable), MethodName, new[] { Query.ElementType }, Query.Expression);
    }

    private static DataServiceQuery<EntityType> CreateQuery<EntityType>(Expression FunctionExpression, IQueryProvider Provider)
    {
      // The result is null if the provider returns a different query type.
      return Provider.CreateQuery(FunctionExpression) as DataServiceQuery<EntityType>;
    }

    private static DataServiceQuery<EntityType> GetDataServiceQuery<EntityType>(IQueryable<EntityType> Query, Expression<Func<EntityType, bool>> Predicate = null)
    {
      DataServiceQuery<EntityType> dataServiceQuery = Query as DataServiceQuery<EntityType>;

      if (dataServiceQuery == null)
        throw new InvalidOperationException("Query is not type of DataServiceQuery<EntityType>!");

      if (Predicate == null)
        return dataServiceQuery;

      // Where on a DataServiceQuery still yields a DataServiceQuery, which keeps the cast valid.
      return dataServiceQuery.Where(Predicate) as DataServiceQuery<EntityType>;
    }

    /// <summary>
    /// The predicate is built as id == a || id == b || ... so it is translated to an OData filter.
    /// For Ids {3, 5} the filter is x =&gt; x.Id == 3 || x.Id == 5. Duplicate ids add repeated
    /// terms. Empty Ids gives a constant false body, which matches nothing.
    /// </summary>
    public static IQueryable<EntityType> WhereIn<EntityType>(this IQueryable<EntityType> Query, Expression<Func<EntityType, int>> IdSelector, IEnumerable<int> Ids)
    {
      Expression predicateBody = null;

      foreach (var id in Ids)
      {
        BinaryExpression equalExpression = Expression.Equal(IdSelector.Body, Expression.Constant(id));
        predicateBody = (predicateBody == null) ? equalExpression : Expression.OrElse(predicateBody, equalExpression);
      }

      // The selector's own parameter is reused so that IdSelector.Body stays bound inside the new
      // lambda.
      var predicate = Expression.Lambda<Func<EntityType, bool>>(predicateBody ?? Expression.Constant(false), IdSelector.Parameters);

      return Query.Where(predicate);
    }
  }
}
