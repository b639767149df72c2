/*
 * Records one test result for a Teilnahmeverlauf with Kategorie, Datum, Bezeichnung, a numeric
 * Testwert and a text Testurteil. It declares no key of its own here and takes its remaining
 * fields from EntryBase. It is listed for import as "Testergebnisse" under "Qualifizierung".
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
    public class Testergebnisse : EntryBase, IImportable
    {
        public Testergebnisse()
        {
        }
        [NotMapped]
        public string ImportName { get { return "Testergebnisse"; } }

        [NotMapped]
        public string ImportCategory { get { return "Qualifizierung"; } }

        [DataMember]
        public string? Kategorie{get;set;}
        [DataMember]
        public DateTime?Datum{get;set;}
        [DataMember]
        public string? Bezeichnung{get;set;}
        /// <summary>
        /// Testwert and Testurteil are both optional and set independently, so a row may carry a
        /// number, a verdict, both or neither.
        /// </summary>
        [DataMember]
        public double?Testwert{get;set;}
        [DataMember]
        public string?Testurteil{get;set;}
        [DataMember]
        public int TeilnahmeverlaufID{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual Teilnahmeverlauf Teilnahmeverlauf{ get; set; }
        
    }
}
