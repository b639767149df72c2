/*
 * Extension-method entry points for rewriting an expression tree: each hands the tree and replacer
 * to ExpressionReplacer for node type TNode and returns the rewritten tree.
 */
using System;
using System.Linq.Expressions;

internal static class ExpressionExtensions
{
    public static Expression ReplaceNodes<TNode>(this Expression expression, Func<TNode, Expression> replacer) where TNode : Expression
    {
        return ExpressionReplacer<TNode>.ReplaceIn(expression, replacer);
    }

    public static TExpression ReplaceNodesAs<TNode, TExpression>(this TExpression expression, Func<TNode, Expression> replacer) where TNode : Expression where TExpression : Expression
    {
        // The cast throws InvalidCastException if the replacer turns the root into a node that is
        // not a TExpression.
        return (TExpression) ExpressionReplacer<TNode>.ReplaceIn(expression, replacer);
    }

    public static Expression<TDelegate> ReplaceLambdaNodes<TNode, TDelegate>(this Expression<TDelegate> expression, Func<TNode, Expression> replacer) where TNode : Expression
    {
        return ExpressionReplacer<TNode>.ReplaceInLambda(expression, replacer);
    }
}
