/*
 * Records an entry derived from EntryBase. It adds descriptive strings, a ZeitraumType period and
 * amount fields, plus references to a Betrieb contact, its Ansprechpartner, a Teilnahmeverlauf and
 * a list of GeldtransferlistenBuchungen. The constructor prepares the booking list, and the
 * IImportable members return fixed labels. It does not itself declare ISupportTechDaten or a
 * TechDaten property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

using System.ComponentModel;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// IsReference=true lets the Kontakte, Teilnahmeverlauf and booking objects reached from here
    /// serialize once, even when they refer back.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    public class Praktika : EntryBase, IImportable
    {
		public Praktika()
        {
			this.GeldtransferlistenBuchungen = new List<GeldtransferlistenBuchungen>();
        }
        #region IImportable Members

        [NotMapped]
        public string ImportName 
        {
            get
            {
                return "Praktika";
            }
        }

        [NotMapped]
        public string ImportCategory 
        {
            get
            {
                return "Qualifizierung";
            }
        }
        #endregion
    
        #region Class Property Declarations
		/// <summary>
		/// Art is a required int and Berufsfeld an optional one; the class gives neither a range.
		/// </summary>
		[DataMember]
		public System.Int32 Art { get; set; }
		[DataMember]
		public System.String Bezeichnung { get; set; }
		[DataMember]
		public System.Int32? Berufsfeld { get; set; }

		[DataMember]
		public ZeitraumType Zeitraum { get; set; }
		[DataMember]
		public System.String Ziel { get; set; }
		[DataMember]
		public System.String Arbeitszeit { get; set; }
		[DataMember]
		public System.String Inhalte { get; set; }
		[DataMember]
		public System.String Beurteilung { get; set; }
		[DataMember]
		public System.String Bemerkungen { get; set; }
		[DataMember]
		public System.String Anbieter { get; set; }
		[DataMember]
		public System.Int32? BetriebID { get; set; }
		[DataMember]
		public System.Int32? BetriebAnsprechpartnerID { get; set; }
		/// <summary>
		/// TeilnahmeverlaufID is non-nullable while BetriebID and BetriebAnsprechpartnerID are
		/// nullable. So every entry carries a Teilnahmeverlauf key, 0 if unset, while the Betrieb
		/// links may be empty.
		/// </summary>
		[DataMember]
		public System.Int32 TeilnahmeverlaufID { get; set; }
		[DataMember]
		public System.Int32? Status { get; set; }
		/// <summary>
		/// Betrag, BetragEinheit, BetragFaktor and BetragMaE are stored side by side; nothing in
		/// this class computes one from another, and each can be null independently.
		/// </summary>
		[DataMember]
		public System.Double? Betrag { get; set; }
		[DataMember]
		public System.Int32? BetragEinheit { get; set; }
		[DataMember]
		public System.Double? BetragFaktor { get; set; }
		[DataMember]
		public System.Double? BetragMaE { get; set; }
		/// <summary>
		/// KooperationBetriebEreignis is held directly as an Ereignis and is not paired with an ID
		/// property the way the Kontakte references below are.
		/// </summary>
		[DataMember]
		public Ereignis KooperationBetriebEreignis { get; set; }




		/// <summary>Maps relationship Betrieb-->(_parent)Praktika(relations), where Praktika is the parent side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Kontakte Betrieb { get; set; }
		/// <summary>Maps relationship BetriebAnsprechpartner-->(_parent)Praktika(relations), where Praktika is the parent side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual KontakteAnsprechpartner BetriebAnsprechpartner { get; set; }
		/// <summary>Maps relationship Teilnahmeverlauf-->(_child)Praktika(relations), where Praktika is the child side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
		/// <summary>
		/// GeldtransferlistenBuchungen starts empty from the constructor and is the only collection
		/// on this entity.
		/// </summary>
		[DataMember]
		public virtual List<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen { get; set; }

		#endregion
	}
}
