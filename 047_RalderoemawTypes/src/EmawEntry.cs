/*
 * Data contract for one event record: an optional ID, a kind, a date and a string payload.
 */
using System;
using System.Runtime.Serialization;

namespace Raldero.emaw.Types
{
    [DataContract]
    public class EmawEntry
    {
        [DataMember]
        public Guid? EreignisID { get; set; }

        [DataMember]
        public string EreignisArt { get; set; }

        [DataMember]
        public DateTime EreignisDatum { get; set; }

        [DataMember]
        public string Data { get; set; }

        /// <summary>
        /// This only marks whether Data is compressed; nothing here compresses it.
        /// </summary>
        [DataMember]
        public bool DataCompressed { get; set; }

    }
}
