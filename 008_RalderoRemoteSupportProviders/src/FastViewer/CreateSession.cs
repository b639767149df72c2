/*
 * Closes TransactionBase over the session-creation request and response models, adding nothing.
 */
using Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels;

namespace Raldero.RemoteSupport.Providers.FastViewer
{
    public class CreateSession : TransactionBase<CreateSessionRequest, CreateSessionResponse>
    {
    }
}
