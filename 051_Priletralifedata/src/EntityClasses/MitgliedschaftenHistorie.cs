/*
 * Keeps one history line of a Mitgliedschaften record, with an optional Datum, an Eintrag, Details
 * and TechDaten. MitgliedschaftID and the Mitgliedschaft navigation link the line to its parent,
 * whose Historie list holds these rows. Datum is nullable, so any code reading these lines must
 * allow for an entry without a date.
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
    /// IsReference=true lets the history line and its Mitgliedschaft refer to each other during
    /// serialization without copying the parent.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class MitgliedschaftenHistorie : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Datum and Mitgliedschaft start null and MitgliedschaftID at 0; the parent link must be
		/// set before the line belongs to a membership.
		/// </summary>
		public MitgliedschaftenHistorie()
		{
		}
		#region Standard Property Declarations

		/// <summary>MitgliedschaftenHistorie.ID / MitgliedschaftenHistorie</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>MitgliedschaftenHistorie.MitgliedschaftID / MitgliedschaftenHistorie</summary>
		[DataMember]
		public System.Int32 MitgliedschaftID { get; set; }

		/// <summary>MitgliedschaftenHistorie.Datum / MitgliedschaftenHistorie</summary>
		[DataMember]
		public System.DateTime? Datum { get; set; }

		/// <summary>MitgliedschaftenHistorie.Eintrag / MitgliedschaftenHistorie</summary>
		[DataMember]
		public System.String Eintrag { get; set; }

		/// <summary>MitgliedschaftenHistorie.Details / MitgliedschaftenHistorie</summary>
		[DataMember]
		public System.String Details { get; set; }

		/// <summary>MitgliedschaftenHistorie.TechDaten / MitgliedschaftenHistorie</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'Mitgliedschaften'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mitgliedschaften Mitgliedschaft { get; set; }

		#endregion
	}
}
