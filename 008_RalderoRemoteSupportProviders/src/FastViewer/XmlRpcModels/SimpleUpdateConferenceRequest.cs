/*
 * Reuses every creation parameter, overrides the method name, and adds the conference Guid at
 * order 4.
 */
using System;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleUpdateConferenceRequest : SimpleCreateConferenceRequest
    {
        internal override string MethodName => "simpleUpdateConference";

        [XmlRpc(4)]
        public Guid Guid { get; set; }
    }
}
