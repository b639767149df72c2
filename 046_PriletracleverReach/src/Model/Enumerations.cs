namespace Priletra.cleverReach.Model;

/// <summary>
/// Options for Cleverreach API query params
/// </summary>
public enum ReceiverType
{
    all,
    active,
    inactive,
    bounce
}

/// <summary>
/// The leading @ is needed because default is a C# keyword.
/// </summary>
public enum ReceiverDetails
{
    /// <summary>
    /// Join from attributes, global attributes and tags (default)
    /// </summary>
    @default,
    events,
    orders,
    both   
}

/// <summary>
/// Explicit values start at 1, so default(GroupSort) is 0 and matches none of them.
/// </summary>
public enum GroupSort 
{
    CreatedASC = 1,
    CreatedDESC = 2,
    ChangedASC = 3, 
    ChangedDESC = 4
}

/// <summary>
/// Member names are the query values sent to the service; renaming changes them.
/// </summary>
public enum ReportStatsDetail
{
    full,
    clients,
    mediaclients,
    countries,
    quality,
    firsthours,
    traffic,
    daily,
    links,
    orders,
    conversion,
    custom
}

public enum ReportReceiverState
{
    sent,
    opened,
    clicked,
    bounced,
    unsubscribed
}

public enum ReportMode
{
    full,
    basic
}

public enum MailingType
{
    all,
    finished,
    draft,
    waiting
}

public enum AttributeType
{
    text,
    number,
    gender,
    date
}
