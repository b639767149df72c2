namespace Raldero.Infrastructure.Reporting;

/// <summary>
/// Arguments of the report events of ISupportsReporting.
/// </summary>
public class ReportingEventArgs : EventArgs
{
}

/// <summary>
/// Settings handed to ISupportsReporting.Report.
/// </summary>
public class ReportSettings
{
    public ReportModes Mode { get; set; }
}

/// <summary>
/// Data handed to ISupportsReporting.Report.
/// </summary>
public class ReportData
{
}
