/*
 * Serializable data-contract entity built on ZustaendigkeitenBase, adding a Fachbereich text, a
 * non-nullable PersonID and a Person navigation property that is hidden from property grids.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class MedDatZuständigkeiten : ZustaendigkeitenBase
    {
        public MedDatZuständigkeiten() : base() { }

        [DataMember]
        public string Fachbereich { get; set; }

        [DataMember]
        public int PersonID { get; set; }


        [DataMember]
        [Browsable(false)]
        public virtual PersonenBase Person { get; set; }

    }
}
