/*
 * Carries the fields for a session-creation call, whose remote method name is CreateSession.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class CreateSessionRequest : RequestBase
    {
        internal override string MethodName => "CreateSession";

        /// <summary>
        /// No property here has an XmlRpc attribute, so every Order that GetOrderedProperties reads
        /// is null and their order rests on what reflection returns.
        /// </summary>
        public string LicenseNr { get; set; } 
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Declares a 50-character limit on Theme for DataAnnotations validation.
        /// </summary>
        [MaxLength(50)]
        public string Theme { get; set; }
        [MaxLength(1000)]
        public string Description { get; set; }
        public int Product { get; set; }
        public bool AutoRecord { get; set; }
        public string AutoRecordFile { get; set; }
        public string CustomerValue { get; set; }
        public string ServerPushOut { get; set; }
        public bool GrantAccess { get; set; }
        public string LicensePassword { get; set; }
    }

    
}
