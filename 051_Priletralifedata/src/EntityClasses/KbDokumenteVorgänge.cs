/*
 * Links a KbDokumente document to a Vorgänge entity. The pair KbDokumentID and VorgangID forms the
 * key, so a given pair exists once as a key. The KbDokument and Vorgang navigations reach either
 * side, and TechDaten is the only other data.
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
    /// IsReference=true handles the back-references from this link row to both the document and the
    /// Vorgang during serialization.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class KbDokumenteVorgänge : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Both key parts start at 0 and both navigations at null, so a new link points nowhere
		/// until filled.
		/// </summary>
		public KbDokumenteVorgänge()
		{
		}
		#region Standard Property Declarations

		/// <summary>KbDokumenteVorgänge.KbDokumentID / KbDokumenteVorgänge</summary>
		[DataMember]
		[Key]
		public System.Int32 KbDokumentID { get; set; }

		/// <summary>KbDokumenteVorgänge.VorgangID / KbDokumenteVorgänge</summary>
		[DataMember]
		[Key]
		public System.Int32 VorgangID { get; set; }

		/// <summary>KbDokumenteVorgänge.TechDaten / KbDokumenteVorgänge</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'KbDokumente'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual KbDokumente KbDokument { get; set; }

		/// <summary>Represents the navigator property to related entity 'Vorgänge'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Vorgänge Vorgang { get; set; }

		#endregion
	}
}
