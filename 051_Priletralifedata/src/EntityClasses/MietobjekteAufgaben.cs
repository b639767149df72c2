/*
 * Holds one task for a Mietobjekte record. It has Bezeichnung, Details, a Zeitraum of
 * ZeitraumType, an int Status next to a free StatusText, a ZuständigText, and an optional PersonID
 * with its Person navigation. MietobjektRessourceID matches the Mietobjekte key RessourceID, and
 * Mietobjekt is the navigation to it. Status and StatusText are separate fields, so changing one
 * leaves the other as it was.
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
    /// IsReference=true lets a task serialize inside its Mietobjekt's Aufgaben list without
    /// repeating the parent it points back to.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class MietobjekteAufgaben : CommonEntityBase, ISupportTechDaten
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// PersonID and Person start null, so no person is assigned. Status and
		/// MietobjektRessourceID start at 0, and Zeitraum keeps its type default until set.
		/// </summary>
		public MietobjekteAufgaben()
		{
		}
		#region Standard Property Declarations

		/// <summary>MietobjekteAufgaben.ID / MietobjekteAufgaben</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>MietobjekteAufgaben.MietobjektRessourceID / MietobjekteAufgaben</summary>
		[DataMember]
		public System.Int32 MietobjektRessourceID { get; set; }

		/// <summary>MietobjekteAufgaben.Zeitraum / MietobjekteAufgaben</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }

		/// <summary>MietobjekteAufgaben.Bezeichnung / MietobjekteAufgaben</summary>
		[DataMember]
		public System.String Bezeichnung { get; set; }

		/// <summary>MietobjekteAufgaben.Details / MietobjekteAufgaben</summary>
		[DataMember]
		public System.String Details { get; set; }

		/// <summary>MietobjekteAufgaben.StatusText / MietobjekteAufgaben</summary>
		[DataMember]
		public System.String StatusText { get; set; }

		/// <summary>MietobjekteAufgaben.ZuständigText / MietobjekteAufgaben</summary>
		[DataMember]
		public System.String ZuständigText { get; set; }

		/// <summary>MietobjekteAufgaben.PersonID / MietobjekteAufgaben</summary>
		[DataMember]
		public System.Int32? PersonID { get; set; }

		/// <summary>MietobjekteAufgaben.Status / MietobjekteAufgaben</summary>
		[DataMember]
		public System.Int32 Status { get; set; }

		/// <summary>MietobjekteAufgaben.TechDaten / MietobjekteAufgaben</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'PersonenBase'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual PersonenBase Person { get; set; }

		/// <summary>Represents the navigator property to related entity 'Mietobjekte'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mietobjekte Mietobjekt { get; set; }

		#endregion
	}
}
