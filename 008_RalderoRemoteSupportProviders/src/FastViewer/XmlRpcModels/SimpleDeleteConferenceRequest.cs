/*
 * Names the conference to delete by Guid at order 3, after the license number and password at
 * orders 1 and 2.
 */
using System;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleDeleteConferenceRequest : RequestBase
    {
	    internal override string MethodName => "simpleDeleteConference";

	    [XmlRpc(1)]
	    public string LicenseNr { get; set; }
	    [XmlRpc(2)]
	    public string LicensePassword { get; set; }
	    [XmlRpc(3)]
	    public Guid Guid { get; set; }
    }
}
