/*
 * Reporting component contract: version text, attaching a preview control, closing, and whether a
 * report can start.
 */
namespace Raldero.Infrastructure.Interfaces;

public interface IReportingManager
{
    string ListLabelVersion { get; }

    void SetPreviewControl(object ListLabelPreviewControl);

    void Close();

    bool CanStartReport { get; }
}
