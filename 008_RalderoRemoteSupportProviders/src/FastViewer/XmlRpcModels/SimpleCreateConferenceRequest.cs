/*
 * Carries the parameters for creating a conference, each tagged with its position in the XML-RPC
 * call.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleCreateConferenceRequest : RequestBase
    {
        internal override string MethodName => "simpleCreateConference";

        [XmlRpc(1)]
        public string LicenseNr { get; set; }
        [XmlRpc(2)]
        public string LicensePassword { get; set; }
        [XmlRpc(3)]
        public int SessionID { get; set; }            
        /// <summary>
        /// Order 4 is skipped here; SimpleUpdateConferenceRequest fills it with its Guid, placing
        /// it between SessionID and SessionPassword.
        /// </summary>
        [XmlRpc(5)]
        public string SessionPassword { get; set; }   
        [XmlRpc(6)]
        public DateTime StartTime { get; set; }
        [XmlRpc(7)]
        public int Duration { get; set; }        
        [MaxLength(50)]
        [XmlRpc(8)]
        public string Theme { get; set; }
        [XmlRpc(9)]
        public int Type { get; set; }
	    /// <summary>
	    /// Defaults to 2 participants when not set.
	    /// </summary>
	    [XmlRpc(10)]
	    public int NumberParticipants { get; set; } = 2;
    }
}
