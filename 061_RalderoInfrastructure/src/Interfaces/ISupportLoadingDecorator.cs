/*
 * Busy-state contract: a flag, content shown while busy, and methods to set or clear it.
 */
namespace Raldero.Infrastructure.Interfaces;

public interface ISupportLoadingDecorator
{
    bool IsBusy { get; set; }

    object BusyContent { get; set; }

    void SetBusy(string Text);

    void ClearBusy();
}
