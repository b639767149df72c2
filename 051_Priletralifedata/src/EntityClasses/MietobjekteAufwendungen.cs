/*
 * Records one expense against a Mietobjekte record: Bezeichnung, Bemerkungen, a decimal Betrag, a
 * Datum, an optional Konto, and an Abgerechnet flag with an optional RechnungID and Rechnung
 * navigation. MietobjektRessourceID and Mietobjekt tie the expense to its rental object. Because
 * Betrag is decimal, 0.10 plus 0.20 sums to exactly 0.30, unlike the double used by
 * Mietobjekte.Provision. Abgerechnet and RechnungID are independent fields, and nothing here keeps
 * them consistent.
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
    /// IsReference=true lets an expense share its Mietobjekt and Rechnung objects with other
    /// serialized rows instead of copying them.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class MietobjekteAufwendungen : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// A new expense starts with Abgerechnet false, Betrag 0 and Datum DateTime.MinValue.
		/// RechnungID, Konto and both navigations start null.
		/// </summary>
		public MietobjekteAufwendungen()
		{
		}
		#region Standard Property Declarations

		/// <summary>MietobjekteAufwendungen.ID / MietobjekteAufwendungen</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>MietobjekteAufwendungen.MietobjektRessourceID / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.Int32 MietobjektRessourceID { get; set; }

		/// <summary>MietobjekteAufwendungen.Bezeichnung / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.String Bezeichnung { get; set; }

		/// <summary>MietobjekteAufwendungen.Bemerkungen / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.String Bemerkungen { get; set; }

		/// <summary>MietobjekteAufwendungen.Betrag / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.Decimal Betrag { get; set; }

		/// <summary>MietobjekteAufwendungen.Datum / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.DateTime Datum { get; set; }

		/// <summary>MietobjekteAufwendungen.Abgerechnet / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.Boolean Abgerechnet { get; set; }

		/// <summary>MietobjekteAufwendungen.RechnungID / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.Int32? RechnungID { get; set; }

		/// <summary>MietobjekteAufwendungen.Konto / MietobjekteAufwendungen</summary>
		[DataMember]
		public System.Int32? Konto { get; set; }

		/// <summary>MietobjekteAufwendungen.TechDaten / MietobjekteAufwendungen</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'Rechnungen'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Rechnungen Rechnung { get; set; }

		/// <summary>Represents the navigator property to related entity 'Mietobjekte'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mietobjekte Mietobjekt { get; set; }

		#endregion
	}
}
