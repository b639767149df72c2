/*
 * Holds one row of additional data for a Teilnehmer, keyed by TeilnehmerID: social and legal
 * flags, accommodation details, court and custody references, and two cost-bearer blocks for
 * Werkstatt and Wohnheim. Each cost-bearer block has a key, a file reference, a period and a clerk
 * name. Almost every column is nullable, so a record holding only its key is valid. Contact
 * references are kept as nullable int keys next to Kontakte navigations, and the class reports
 * itself as importable under the same category as TeilnehmerFotos.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class TeilnehmerInfos : CommonEntityBase, ISupportTechDaten, IImportable
    {
        public TeilnehmerInfos()
        {
        }
        [NotMapped]
        public string ImportName { get { return "Teilnehmer (weitere Infos)"; } }

        [NotMapped]
        public string ImportCategory { get { return "Personenstammdaten"; } }

        /// <summary>
        /// Primary key and link to the Teilnehmer navigation at once, giving at most one info row
        /// per participant.
        /// </summary>
        [DataMember]
        [Key()]
        public int TeilnehmerID{get;set;}
        [DataMember]
        public string?Rechtskreis{get;set;}
        /// <summary>
        /// The flags are bool? rather than bool, so null (not entered) stays distinct from false.
        /// </summary>
        [DataMember]
        public bool?RehaFall{get;set;}
        [DataMember]
        public bool?Migrationshintergrund{get;set;}
        [DataMember]
        public bool?Aussiedler{get;set;}
        [DataMember]
        public bool?Spätaussiedler{get;set;}
        [DataMember]
        public bool?UnbegleiteterFlüchtling{get;set;}
        [DataMember]
        public bool?ElternGetrennt{get;set;}
        [DataMember]
        public bool?Bedarfsgemeinschaft{get;set;}
        [DataMember]
        public bool?ALGII{get;set;}
        [DataMember]
        public bool?ALGI{get;set;}
        /// <summary>
        /// Independent of ALGI: the class does not clear this date when that flag is false or null.
        /// </summary>
        [DataMember]
        public DateTime?ALGIbis{get;set;}
        [DataMember]
        public bool?Sozialhilfe{get;set;}
        [DataMember]
        public bool?Härtefall{get;set;}
        /// <summary>
        /// Stored as a plain nullable int code; this class gives it no meaning or range.
        /// </summary>
        [DataMember]
        public int?Unterbringungsform{get;set;}
        [DataMember]
        public ZeitraumType?UnterbringungZeitraum{get;set;}
        [DataMember]
        public int?UnterbringungEinrichtungID{get;set;}
        [DataMember]
        public string?UnterbringungGruppenleiter{get;set;}
        [DataMember]
        public string?UnterbringungHaus{get;set;}
        [DataMember]
        public string?UnterbringungEinheit{get;set;}
        [DataMember]
        public string?UnterbringungZimmer{get;set;}
        [DataMember]
        public string?Bemerkungen{get;set;}
        [DataMember]
        public TechDatenType?TechDaten{get;set;}
        [DataMember]
        public int?AmtsgerichtID{get;set;}
        [DataMember]
        public string?AmtsgerichtAz{get;set;}
        [DataMember]
        public DateTime?AmtsgerichtBeschlussdatum{get;set;}
        [DataMember]
        public int?SorgerechtID{get;set;}
        [DataMember]
        public int?ZivilrechtlicherBetreuerID{get;set;}
        [DataMember]
        public int?BezugspersonID{get;set;}
        /// <summary>
        /// The Werkstatt and Wohnheim fields mirror each other: contact key, Az string,
        /// ZeitraumType period and Sachbearbeiter name.
        /// </summary>
        [DataMember]
        public int?KostenträgerWerkstattID{get;set;}
        [DataMember]
        public string?KostenträgerWerkstattAz{get;set;}
        [DataMember]
        public ZeitraumType?KostenträgerWerkstattZeitraum{get;set;}
        [DataMember]
        public string?KostenträgerWerkstattSachbearbeiter{get;set;}
        [DataMember]
        public int?KostenträgerWohnheimID{get;set;}
        [DataMember]
        public string?KostenträgerWohnheimAz{get;set;}
        [DataMember]
        public ZeitraumType?KostenträgerWohnheimZeitraum{get;set;}
        [DataMember]
        public string?KostenträgerWohnheimSachbearbeiter{get;set;}
        [DataMember]
        public bool?Arbeitserlaubnis{get;set;}
        [DataMember]
        public string?UmfangBetreuung{get;set;}
        [DataMember]
        public bool?LernortWohnen{get;set;}

        /// <summary>
        /// Seven optional Kontakte navigations. Browsable(false) hides them from property grids and
        /// designers, while DataMember still serializes them.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte? Amtsgericht{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte? Bezugsperson{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte? KostenträgerWerkstatt{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte? KostenträgerWohnheim{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte? Sorgerecht{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte? Unterbringungseinrichtung{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte? ZivilrechtlicherBetreuer{ get; set; }
        /// <summary>
        /// Non-nullable navigation to the owning Teilnehmer. IsReference=true on the contract lets
        /// the serializer write shared or cyclic references once instead of recursing.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual Teilnehmer Teilnehmer{ get; set; }
        
    }
}
