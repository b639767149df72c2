/*
 * Defines a planned-lesson entity that is serialized as a data contract with reference tracking
 * (IsReference), so shared Standort, Lehrkraft and Teilnahmeverlauf objects are written once and
 * referenced afterwards. Through IImportable it offers a fixed import name and category string.
 */
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;
using System;
using Priletra.life.data.EnhancedProperties;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Planung/Dokumentation des geplanten Unterrichts
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
    public class Unterrichtsplanung : EntryBase, IImportable
	{
       public Unterrichtsplanung()
	   {
	   }

        /// <summary>
        /// These are constant strings, and NotMapped keeps them from being mapped to database
        /// columns.
        /// </summary>
        [NotMapped]
		public string ImportName => "Unterrichte (geplant)";
        [NotMapped]
		public string ImportCategory => "Kurse / Unterrichte";

		[DataMember]
		public int TeilnahmeverlaufID { get; set; }

		[DataMember]
		public string Bemerkung { get; set; }

		[DataMember]
		public string Bezeichnung { get; set; }

		[DataMember]
		public ZeitraumType Zeitraum { get; set; }

		[DataMember]
		public string LehrkraftQL5 { get; set; }

		[DataMember]
		public UnterrichtszeitType Mo { get; set; }

		[DataMember]
		public UnterrichtszeitType Di { get; set; }

		[DataMember]
		public UnterrichtszeitType Mi { get; set; }

		[DataMember]
		public UnterrichtszeitType Do { get; set; }

		[DataMember]
		public UnterrichtszeitType Fr { get; set; }

		[DataMember]
		public UnterrichtszeitType Sa { get; set; }

		[DataMember]
		public UnterrichtszeitType So { get; set; }

		/// <summary>
		/// These IDs are nullable, so a plan can exist without a teacher or a site, and the
		/// matching navigation properties below are nullable to fit.
		/// </summary>
		[DataMember]
		public int? LehrkraftID { get; set; }

		[DataMember]
		public int? StandortID { get; set; }

		[DataMember]
		public string Lerninhalte { get; set; }

		[DataMember]
		public string Methoden { get; set; }

       /// <summary>
       /// Browsable(false) hides the navigation objects from property grids, which still show the
       /// plain ID fields.
       /// </summary>
       [DataMember]
       [Browsable(false)]
       public virtual AdressenBase? Standort { get; set; }

       [DataMember]
       [Browsable(false)]
       public virtual PersonenBase? Lehrkraft { get; set; }

       [DataMember]
       [Browsable(false)]
       public virtual Teilnahmeverlauf Teilnahmeverlauf {get; set;}
    }
}
