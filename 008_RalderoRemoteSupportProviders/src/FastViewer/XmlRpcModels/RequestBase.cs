/*
 * Base for request models; each one supplies the remote method name it invokes.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public abstract class RequestBase
    {
        /// <summary>
        /// Internal, so the public-only GetProperties call in GetOrderedProperties skips it.
        /// </summary>
        internal abstract string MethodName { get; }
    }
}
