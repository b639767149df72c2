/*
 * Records one history entry for a KbDokumente document: a Beschreibung text plus TechDaten. The
 * entry is linked to its parent through KbDokumentID and the KbDokument navigation, and the
 * parent's Historie list holds these rows.
 */
namespace Priletra.life.data.EntityClasses
{
	using System;
    using Priletra.life.data.ValueTypeClasses;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;


    /// <summary>
    /// As with the other child rows, IsReference=true lets this entry and its parent refer to each
    /// other during serialization.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class KbDokumenteHistorie : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// KbDokument starts null and KbDokumentID at 0; both must be set to attach the entry to a
		/// document.
		/// </summary>
		public KbDokumenteHistorie()
		{
		}
		#region Standard Property Declarations

		/// <summary>KbDokumenteHistorie.ID / KbDokumenteHistorie</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>KbDokumenteHistorie.KbDokumentID / KbDokumenteHistorie</summary>
		[DataMember]
		public System.Int32 KbDokumentID { get; set; }

		/// <summary>KbDokumenteHistorie.Beschreibung / KbDokumenteHistorie</summary>
		[DataMember]
		public System.String Beschreibung { get; set; }

		/// <summary>KbDokumenteHistorie.TechDaten / KbDokumenteHistorie</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'KbDokumente'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual KbDokumente KbDokument { get; set; }

		#endregion
	}
}
