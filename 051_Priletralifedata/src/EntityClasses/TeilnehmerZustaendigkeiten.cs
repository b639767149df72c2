/*
 * Adds a required link to one Teilnahmeverlauf to the shared ZustaendigkeitenBase fields, and
 * labels the class for import as "Zuständigkeiten" under "Teilnahmen".
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    
    using Priletra.life.data;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class TeilnehmerZustaendigkeiten : ZustaendigkeitenBase, IImportable
    {
        public TeilnehmerZustaendigkeiten()
        {
        }
        [NotMapped]
        public string ImportName { get { return "Zuständigkeiten"; } }

        [NotMapped]
        public string ImportCategory { get { return "Teilnahmen"; } }

        /// <summary>
        /// Plain int, so every responsibility row must belong to a Teilnahmeverlauf; the virtual
        /// navigation below carries the loaded object.
        /// </summary>
        [DataMember]
        public int TeilnahmeverlaufID{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual Teilnahmeverlauf Teilnahmeverlauf{ get; set; }
        
    }
}
