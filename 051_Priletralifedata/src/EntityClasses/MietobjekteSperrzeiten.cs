/*
 * Describes one Sperrzeiten entry of a Mietobjekte record: a Zeitraum of ZeitraumType with
 * Bezeichnung, Bemerkungen and TechDaten. It is attached by MietobjektRessourceID and the
 * Mietobjekt navigation, and the parent's Sperrzeiten list holds these rows. Nothing here checks
 * that entries for the same object do not overlap.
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
    /// IsReference=true stops the back-reference to Mietobjekt from looping or duplicating the
    /// parent during serialization.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class MietobjekteSperrzeiten : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// MietobjektRessourceID starts at 0 and Mietobjekt at null, so a new entry belongs to no
		/// object until one is set.
		/// </summary>
		public MietobjekteSperrzeiten()
		{
		}
		#region Standard Property Declarations

		/// <summary>MietobjekteSperrzeiten.ID / MietobjekteSperrzeiten</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>MietobjekteSperrzeiten.MietobjektRessourceID / MietobjekteSperrzeiten</summary>
		[DataMember]
		public System.Int32 MietobjektRessourceID { get; set; }

		/// <summary>MietobjekteSperrzeiten.Zeitraum / MietobjekteSperrzeiten</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }

		/// <summary>MietobjekteSperrzeiten.Bezeichnung / MietobjekteSperrzeiten</summary>
		[DataMember]
		public System.String Bezeichnung { get; set; }

		/// <summary>MietobjekteSperrzeiten.Bemerkungen / MietobjekteSperrzeiten</summary>
		[DataMember]
		public System.String Bemerkungen { get; set; }

		/// <summary>MietobjekteSperrzeiten.TechDaten / MietobjekteSperrzeiten</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'Mietobjekte'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mietobjekte Mietobjekt { get; set; }

		#endregion
	}
}
