/*
 * Walks a LINQ expression tree and records whether any OrderBy, OrderByDescending, Skip or Take
 * call appears in it. The visitor only ever sets its flags to true, so reusing one instance
 * carries earlier results forward.
 */
using System.Linq.Expressions;

#nullable disable
namespace Z.EntityFramework.Extensions
{
  internal class QueryShapeVisitor : ExpressionVisitor
  {
    private bool hasOrderBy;
    private bool hasSkip;
    private bool hasTake;

    public bool HasOrderBy
    {
      get => hasOrderBy;
      set => hasOrderBy = value;
    }

    public bool HasSkip
    {
      get => hasSkip;
      set => hasSkip = value;
    }

    public bool HasTake
    {
      get => hasTake;
      set => hasTake = value;
    }

    protected override Expression VisitMethodCall(MethodCallExpression node)
    {
      // Matches by exact name only, so ThenBy and similar calls leave the flags
      // unchanged.
      if (node.Method.Name == "OrderBy" || node.Method.Name == "OrderByDescending")
      {
        HasOrderBy = true;
      }
      else if (node.Method.Name == "Skip")
      {
        HasSkip = true;
      }
      else if (node.Method.Name == "Take") HasTake = true;
      // Recursing into the call's object and arguments finds operators nested deeper in the query
      // chain.
      return base.VisitMethodCall(node);
    }
  }
}
