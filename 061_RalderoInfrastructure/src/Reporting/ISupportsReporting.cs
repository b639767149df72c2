/*
 * Declares a reporting contract: Report takes settings and data, and five handlers with sender and
 * ReportingEventArgs cover begin, end, new page, new line and progress; ReportModes lists four
 * modes.
 */
namespace Raldero.Infrastructure.Reporting;

public interface ISupportsReporting
{
    void Report(ReportSettings Settings, ReportData Data);
    void ReportBegin(object sender, ReportingEventArgs e);
    void ReportEnded(object sender, ReportingEventArgs e);
    void ReportAutoDefineNewPage(object sender, ReportingEventArgs e);
    void ReportAutoDefineNewLine(object sender, ReportingEventArgs e);
    void ReportNotifyProgress(object sender, ReportingEventArgs e);
};

public enum ReportModes
{
    Preview,
    Print,
    Design,
    Export
};
