/*
 * Base for every response: status code at order 1 and message at order 2, so derived fields start
 * at 3.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public abstract class ResponseBase
    {
        [XmlRpc(1)]
        public StatusCode StatusCode { get; set; }
        [XmlRpc(2)]
        public string StatusMsg { get; set; }
    }	
}
