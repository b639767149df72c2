using Priletra.cleverReach.Model;

namespace Priletra.cleverReach.Filter;

/// <summary>
/// Base of the filter tree; Condition is a leaf and Combine joins children with AND or OR.
/// </summary>
public abstract class FilterBase
{
    /// <summary>
    /// Rearanges the filter tree to optimize the outcome
    /// </summary>
    /// <returns></returns>
    public abstract FilterBase ReArrange();
    /// <summary>
    /// Represent filter as list of rules.
    /// A combine with isMerged of false means OR relation to the last rule.
    /// </summary>
    /// <returns>List of rules</returns>
    internal abstract IEnumerable<Rule> ToRules();
    /// <summary>
    /// Gets a filter representation as list of groups
    /// </summary>
    /// <returns></returns>
    public abstract IEnumerable<Rule> AsRules();
}
