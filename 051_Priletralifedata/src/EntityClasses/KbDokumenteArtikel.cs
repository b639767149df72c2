/*
 * Stores one article of a KbDokumente document: an Überschrift, an Inhalt, an int Reihenfolge and
 * TechDaten. The article is tied to its parent by KbDokumentID and the KbDokument navigation. ID
 * is the key, and KbDokumentID is a plain int, so it is 0 until set.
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
    /// IsReference=true stops the back-reference to KbDokument from duplicating the parent when the
    /// parent's Artikel list is serialized.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class KbDokumenteArtikel : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Leaves KbDokument null and Reihenfolge at 0. No order is assigned, so two new articles
		/// tie until a caller gives them distinct values.
		/// </summary>
		public KbDokumenteArtikel()
		{ }
		#region Standard Property Declarations

		/// <summary>KbDokumenteArtikel.ID / KbDokumenteArtikel</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>KbDokumenteArtikel.KbDokumentID / KbDokumenteArtikel</summary>
		[DataMember]
		public System.Int32 KbDokumentID { get; set; }

		/// <summary>KbDokumenteArtikel.Reihenfolge / KbDokumenteArtikel</summary>
		[DataMember]
		public System.Int32 Reihenfolge { get; set; }

		/// <summary>KbDokumenteArtikel.Überschrift / KbDokumenteArtikel</summary>
		[DataMember]
		public System.String Überschrift { get; set; }

		/// <summary>KbDokumenteArtikel.Inhalt / KbDokumenteArtikel</summary>
		[DataMember]
		public System.String Inhalt { get; set; }

		/// <summary>KbDokumenteArtikel.TechDaten / KbDokumenteArtikel</summary>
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
