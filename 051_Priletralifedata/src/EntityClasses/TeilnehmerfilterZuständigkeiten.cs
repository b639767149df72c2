/*
 * Reuses ZustaendigkeitenBase for responsibilities tied to one Teilnehmerfilter through a required
 * int key and its hidden navigation; unlike TeilnehmerZustaendigkeiten, it does not implement
 * IImportable.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class TeilnehmerfilterZuständigkeiten : ZustaendigkeitenBase
    {
        public TeilnehmerfilterZuständigkeiten()
        {
        }
        [DataMember]
        public int TeilnehmerfilterID{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual Teilnehmerfilter Teilnehmerfilter{ get; set; }
        
    }
}
