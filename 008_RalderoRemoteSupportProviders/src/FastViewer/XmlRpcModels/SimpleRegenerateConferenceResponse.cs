/*
 * Reuses the creation response layout, so it carries the same Guid and URLs.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleRegenerateConferenceResponse : SimpleCreateConferenceResponse
    {
    }
}
