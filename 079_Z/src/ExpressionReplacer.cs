/*
 * Rewrites an expression tree by visiting every node and passing each node of type TNode to a
 * replacer function before descending into its children.
 */
using System;
using System.Linq.Expressions;

internal class ExpressionReplacer<TNode> : ExpressionVisitor where TNode : Expression
{
    private readonly Func<TNode, Expression> _replacer;

    public ExpressionReplacer(Func<TNode, Expression> replacer)
    {
        _replacer = replacer;
    }

    public override Expression Visit(Expression node)
    {
        // The replacement's children are visited too, so a replacer returning a tree that again
        // contains the matched node can recurse without end; a null replacer leaves nodes as they
        // are.
        if (node is TNode && _replacer != null)
        {
            node = _replacer(node as TNode);
        }

        return base.Visit(node);
    }

    public static Expression ReplaceIn(Expression expression, Func<TNode, Expression> replacer)
    {
        return new ExpressionReplacer<TNode>(replacer).Visit(expression);
    }

    public static Expression<TDelegate> ReplaceInLambda<TDelegate>(Expression<TDelegate> expression, Func<TNode, Expression> replacer)
    {
        return (Expression<TDelegate>) new ExpressionReplacer<TNode>(replacer).Visit(expression);
    }
}
