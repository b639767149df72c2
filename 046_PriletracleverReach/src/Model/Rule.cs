namespace Priletra.cleverReach.Model;

/// <summary>
/// Represents a single selection rule for a group (used for <seealso cref="Report"/> and <seealso cref="Group.CreateDynamic"/> ...)
/// </summary>
/// <seealso cref="Filter.Combine"/>
/// <seealso cref="Filter.Condition"/>
/// <seealso cref="Group.CreateDynamic"/>
/// <seealso cref="Report"/>
public class Rule
{
    /// <summary>
    /// Defines two possible values for the logical link of multiple rules in a filter. 
    /// </summary>
    public enum RuleOperator
    {
        /// <summary>
        /// Links OR
        /// </summary>
        OR,
        /// <summary>
        /// Links AND
        /// </summary>
        AND
    }
    /// <summary>
    /// Defines possible values for the condition used in a filterrule. 
    /// </summary>
    /// <seealso cref="Filter.Condition"/>
    /// <seealso cref="Rule.generalFields"/>
    public enum RuleLogic
    {
        /// <summary>
        /// ...equals
        /// </summary>
        eq,
        /// <summary>
        /// ...not equals
        /// </summary>
        neq,
        /// <summary>
        /// ...smaller
        /// </summary>
        sm,
        /// <summary>
        /// ...bigger
        /// </summary>
        bg,
        /// <summary>
        /// ...is null
        /// </summary>
        isnull,
        /// <summary>
        /// ...is not null
        /// </summary>
        notisnull,
        /// <summary>
        /// ...contains
        /// </summary>
        contains,
        /// <summary>
        /// ...begins with
        /// </summary>
        begins,
        /// <summary>
        /// ...ends with
        /// </summary>
        ends,
        /// <summary>
        /// ...is male
        /// </summary>
        ismale,
        /// <summary>
        /// ...is female
        /// </summary>
        isfemale
    }
    /// <summary>
    /// Defines possible values for field names in a filterrule. 
    /// </summary>
    /// <seealso cref="Filter.Condition"/>
    /// <seealso cref="Rule.RuleLogic"/>
    public enum generalFields
    {
        /// <summary>
        /// User email addresss
        /// </summary>
        email,
        /// <summary>
        /// User source
        /// </summary>
        source,
        /// <summary>
        /// Registration date and time of user
        /// </summary>
        registered,
        /// <summary>
        /// Activation date and time of user
        /// </summary>
        activated,
        /// <summary>
        /// Deactivation date and time of user
        /// </summary>
        deactivated,
        /// <summary>
        /// Yield points of user which are the result of scoring
        /// </summary>
        points,
        /// <summary>
        /// Last location of user
        /// </summary>
        last_location,
        /// <summary>
        /// Last client used by user
        /// </summary>
        last_client
    }

    /// <summary>
    /// Left null on the first rule of a list; every later rule takes the operator that links it to
    /// the rules before it.
    /// </summary>
    public RuleOperator? @operator { get; set; }
    /// <summary>
    /// Field reference
    /// </summary>
    public string? field { get; set; }
    /// <summary>
    /// Logigal function used to select groups
    /// </summary>
    public RuleLogic logic { get; set; }
    /// <summary>
    /// Condition for filtering
    /// </summary>
    public string? condition { get; set; }
}
