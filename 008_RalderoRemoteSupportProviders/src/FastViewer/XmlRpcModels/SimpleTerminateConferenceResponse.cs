/*
 * Has no fields beyond the inherited status code and message.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleTerminateConferenceResponse : ResponseBase
    {
    }
}
