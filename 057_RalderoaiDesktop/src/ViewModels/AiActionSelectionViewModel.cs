/*
 * Wraps an AiRequestViewModel so a view can reach it as Request.
 */
namespace Raldero.ai.Desktop.ViewModels;

public sealed class AiActionSelectionViewModel
{
    public AiActionSelectionViewModel(AiRequestViewModel request)
    {
        Request = request;
    }

    public AiRequestViewModel Request { get; }
}
