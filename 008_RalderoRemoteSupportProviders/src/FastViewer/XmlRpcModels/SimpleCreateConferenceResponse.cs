/*
 * Holds the conference result: its Guid at order 3 and the master, participant and web-client URLs
 * at orders 4 to 6.
 */
using System;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleCreateConferenceResponse : ResponseBase
    {
        [XmlRpc(3)]
        public Guid Guid { get; set; }
        [XmlRpc(4)]
        public string masterUrl { get; set; }
        [XmlRpc(5)]
		public string participantUrl { get; set; }
		[XmlRpc(6)]
		public string webclientUrl { get; set; }
	}
}
