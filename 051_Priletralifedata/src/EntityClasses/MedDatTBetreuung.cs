/*
 * Serializable data-contract entity built on EintraegeBase. It adds two free-text members,
 * Auswertung and Zeitraum, to the base entry.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class MedDatTBetreuung : EintraegeBase
    {
        public MedDatTBetreuung() : base() { }

        [DataMember]
        public string Auswertung { get; set; }

        [DataMember]
        public string Zeitraum { get; set; }

    }
}
