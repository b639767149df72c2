/*
 * Reuses the creation response layout, returning the same Guid and URLs.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleUpdateConferenceResponse : SimpleCreateConferenceResponse
    {
    }
}
