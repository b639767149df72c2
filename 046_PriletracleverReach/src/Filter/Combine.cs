using Priletra.cleverReach.Model;

namespace Priletra.cleverReach.Filter;

/// <summary>
/// Combines several filters or combines to a filter
/// Filters are connected with OR, combined filters are connected with AND
/// Combines of combine with AND optimized to filters with AND
/// Combines of combine with OR optimized to a combine with OR
/// Optimizations through ReArrange()
/// </summary>
/// <seealso cref="Filter.FilterBase" />
public class Combine : FilterBase
{
    /// <summary>
    /// All combined or filtered Filter 
    /// </summary>
    public IEnumerable<FilterBase> Children { get; set; }

    /// <summary>
    /// Gets or sets the operator for a combine.
    /// Filters are connected with OR, combined filters are connected with AND
    /// Combines of combine with AND optimized to filters with AND
    /// Combines of combine with OR optimized to a combine with OR
    /// </summary>
    /// <value>
    /// The operator.
    /// </value>
    public Enumerations.CombineOp @operator { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="Combine" /> class.
    /// </summary>
    /// <param name="op">The op.</param>
    /// <param name="childs">The childss.</param>
    public Combine(Enumerations.CombineOp op, params FilterBase[] childs)
    {
        @operator = op;
        Children = childs;
    }

    /// <summary>
    /// Gets a filter representation as list of groups
    /// </summary>
    /// <returns></returns>
    public override IEnumerable<Rule> AsRules()
    {
        // The tree is rearranged first so ToRules gets a flat shape: an OR of ANDs, or a single
        // AND.
        return ReArrange().ToRules();
    }

    /// <summary>
    /// Represent filter as list of rules.
    /// A combine with isMerged of false means OR relation to the last rule.
    /// </summary>
    /// <returns>List of rules</returns>
    internal override IEnumerable<Rule> ToRules()
    {
        // Each child's rule list is built first so the first rule of every child after the first
        // can get this combine's operator.
        var rules = Children.Select(x => x.ToRules()).ToArray();
        // This cast works only while CombineOp and Rule.RuleOperator give OR and AND the same
        // numeric values.
        foreach (var r in rules.Skip(1)) r.First().@operator = (Rule.RuleOperator)@operator;
        return rules.SelectMany(x => x);
    }

    public override string ToString()
    {
        return AsRules().Aggregate(new System.Text.StringBuilder(), (sb, r) => {
            if (r.@operator != null) {
                sb.Append(r.@operator);
                sb.Append(" ");
            }
            sb.Append("(");
            sb.Append(r.field);
            sb.Append(" ");
            // The logic is written as its number, not its name.
            sb.Append((int)r.logic);
            sb.Append(" ");
            sb.Append(r.condition);
            sb.Append(") ");
            return sb;
        }, sb => sb.ToString());
    }

    public override FilterBase ReArrange()
    {
        // Nested OR combines are flattened into this OR, and children that are equal are dropped
        // by Distinct.
        if (@operator == Enumerations.CombineOp.OR) {
            return new Combine(Enumerations.CombineOp.OR,
                Children.Select(x => x.ReArrange())
                    .SelectMany(x => x is Combine c && c.@operator == Enumerations.CombineOp.OR ? c.Children : [x])
                        .Distinct().ToArray());
        }
        var rChilds = Children.Select(x => x.ReArrange()).ToArray();
        // Only the first OR child is spread out. The others stay in otherChilds and are handled in
        // the recursive ReArrange below.
        var orChild = rChilds.OfType<Combine>().FirstOrDefault(x => x.@operator == Enumerations.CombineOp.OR);
        if (orChild != null) {
            var andChilds = new List<FilterBase>();
            // Except removes every child equal to orChild, not only that one instance.
            var otherChilds = rChilds.Except([orChild]).ToArray();
            // AND is spread over OR: A AND (B OR C) becomes (A AND B) OR (A AND C).
            foreach (var child in orChild.Children.Select(x => x.ReArrange())) {
                // Any Combine here is taken as an AND and its children are joined in directly.
                if (child is Combine childAnd) {
                    andChilds.Add(
                        new Combine(
                            Enumerations.CombineOp.AND,
                            otherChilds
                                .Concat(childAnd.Children)
                                .ToArray()
                        )
                    );
                }
                else {
                    andChilds.Add(
                        new Combine(
                            Enumerations.CombineOp.AND,
                            otherChilds
                                .Concat([child])
                                .ToArray()
                        )
                    );
                }
            }
            return new Combine(
                Enumerations.CombineOp.OR,
                andChilds.Select(x => x.ReArrange())
                    .SelectMany(x => x is Combine c && c.@operator == Enumerations.CombineOp.OR ? c.Children : [x])
                    .Distinct().ToArray());
        }
        // With no OR child, every nested combine is an AND and its children are pulled into this
        // AND.
        return new Combine(Enumerations.CombineOp.AND,rChilds
            .SelectMany(x => x is Combine c ? c.Children : [x])
            .Distinct().ToArray());
    }

    public override bool Equals(object? obj)
    {
        // Compared as sets: order and repeated children don't matter.
        if (obj != null && obj is Combine c && c.@operator == @operator) {
            return !c.Children.Any(x => !Children.Any(y => x.Equals(y))) && 
                !Children.Any(x => !c.Children.Any(y => x.Equals(y)));
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Sums the hashes without regard to order, so combines that are equal as sets hash alike;
        // the modulo keeps the total in int range.
        return (int)Children.Aggregate((long)@operator.GetHashCode(), (hash, child) => (hash + child.GetHashCode()) % int.MaxValue);
    }
}
