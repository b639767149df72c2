/*
 * Requests regeneration of the conference with the given Guid, sending license number, password
 * and Guid in orders 1 to 3.
 */
using System;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleRegenerateConferenceRequest : RequestBase
    {
	    internal override string MethodName => "simpleRegenerateConference";

	    [XmlRpc(1)]
	    public string LicenseNr { get; set; }
	    [XmlRpc(2)]
	    public string LicensePassword { get; set; }
	    [XmlRpc(3)]
	    public Guid Guid { get; set; }
    }
}
