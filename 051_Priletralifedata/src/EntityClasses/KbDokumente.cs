/*
 * Represents a document with a Bezeichnung, a Zusammenfassung, a Relevanz string, a MinVersion and
 * MaxVersion pair of VersionType, and TechDaten. It owns three child collections. Artikel and
 * Historie rows point back through KbDokumentID and KbDokument, while Vorgänge rows link the
 * document to Vorgänge entities by a two-part key.
 */
namespace Priletra.life.data.EntityClasses
{
	using System;
    using System.Collections.Generic;
    using Priletra.life.data.ValueTypeClasses;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;


    /// <summary>
    /// IsReference=true lets the document and its children, which all point back through
    /// KbDokument, serialize without an endless loop.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class KbDokumente : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		public KbDokumente()
		{
			// Article rows start empty. Adding one does not set its KbDokumentID, and this list
			// keeps insertion order, not Reihenfolge order.
			Artikel = new List<EntityClasses.KbDokumenteArtikel>();
			// History rows start empty too, and each carries its own KbDokumentID that must match
			// this ID.
			Historie = new List<EntityClasses.KbDokumenteHistorie>();
			// Link rows to Vorgänge, each keyed by KbDokumentID plus VorgangID.
			Vorgänge = new List<EntityClasses.KbDokumenteVorgänge>();
		}
		#region Standard Property Declarations

		/// <summary>KbDokumente.ID / KbDokumente</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>KbDokumente.Bezeichnung / KbDokumente</summary>
		[DataMember]
		public System.String Bezeichnung { get; set; }

		/// <summary>KbDokumente.Zusammenfassung / KbDokumente</summary>
		[DataMember]
		public System.String Zusammenfassung { get; set; }

		/// <summary>KbDokumente.Relevanz / KbDokumente</summary>
		[DataMember]
		public System.String Relevanz { get; set; }

		/// <summary>KbDokumente.MinVersion / KbDokumente</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.VersionType MinVersion { get; set; }

		/// <summary>KbDokumente.MaxVersion / KbDokumente</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.VersionType MaxVersion { get; set; }

		/// <summary>KbDokumente.TechDaten / KbDokumente</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'KbDokumenteArtikel'</summary>
		[DataMember]
		public virtual List<KbDokumenteArtikel> Artikel { get; set; }

		/// <summary>Represents the navigator property to related entity 'KbDokumenteHistorie'</summary>
		[DataMember]
		public virtual List<KbDokumenteHistorie> Historie { get; set; }

		/// <summary>Represents the navigator property to related entity 'KbDokumenteVorgänge'</summary>
		[DataMember]
		public virtual List<KbDokumenteVorgänge> Vorgänge { get; set; }

		#endregion
	}
}
