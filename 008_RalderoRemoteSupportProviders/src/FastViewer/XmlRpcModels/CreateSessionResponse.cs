/*
 * Returns the session identifier from a session-creation call, alongside the inherited status
 * fields.
 */
using Raldero.RemoteSupport;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class CreateSessionResponse : ResponseBase
    {
        public string SessionID { get; set; }
    }
}
