using Priletra.cleverReach.Model;

namespace Priletra.cleverReach.Filter;

/// <summary>
/// A conditional filter base on internal fields
/// </summary>
/// <seealso cref="Filter.FilterBase" />
public class Condition : FilterBase
{
    /// <summary>
    /// Gets or sets the field name
    /// </summary>
    public string field { get; set; }
    /// <summary>
    /// Gets or sets the operator used in comparism
    /// </summary>
    /// <value>
    /// The operator.
    /// </value>
    public Enumerations.ConditionOp @operator { get; set; }
    /// <summary>
    /// Gets or sets the value which is compared with the field and operator.
    /// </summary>
    /// <value>
    /// The value.
    /// </value>
    public string value { set; get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="Condition"/> class.
    /// </summary>
    /// <param name="field">The field name.</param>
    /// <param name="op">The op</param>
    /// <param name="value">The value.</param>
    public Condition(string field, Enumerations.ConditionOp op, string value)
    {
        this.field = field;
        this.@operator = op;
        this.value = value;
    }

    /// <summary>
    /// The cast needs ConditionOp and Rule.RuleLogic to list the same values in the same order.
    /// </summary>
    internal override IEnumerable<Rule> ToRules()
    {
        return [
            new Rule() { field = field, logic = (Rule.RuleLogic)@operator, condition = value }
        ];
    }

    /// <summary>
    /// A condition is a leaf, so rearranging it returns the same instance.
    /// </summary>
    public override FilterBase ReArrange()
    {
        return this;
    }

    public override IEnumerable<Rule> AsRules()
    {
        return ToRules();
    }

    public override bool Equals(object? obj)
    {
        if (obj != null && obj is Condition c) {
            // A null field or value counts as equal to an empty one.
            return (c.field??"") == (field??"") && (c.value??"") == (value??"") && c.@operator == @operator;
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Adding the parts as longs and taking the modulo keeps the total from overflowing an int.
        return (int)(((long)(field?.GetHashCode()??0) + (long)(value?.GetHashCode()??0) + @operator.GetHashCode())%int.MaxValue);
    }

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        // A lone condition has no operator, so the prefix block never runs here.
        var r = AsRules().First();
        if (r.@operator != null) {
            sb.Append(r.@operator);
            sb.Append(" ");
        }
        sb.Append("(");
        sb.Append(r.field);
        sb.Append(" ");
        sb.Append((int)r.logic);
        sb.Append(" ");
        sb.Append(r.condition);
        sb.Append(") ");
        return sb.ToString();
    }
}
