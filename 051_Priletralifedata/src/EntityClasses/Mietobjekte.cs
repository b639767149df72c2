namespace Priletra.life.data.EntityClasses
{
	using System;
    using System.Collections.Generic;
    using Priletra.life.data.ValueTypeClasses;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;


    /// <summary>
    /// Rentable object. Its key RessourceID is also the link to Ressourcen, so each Ressource can
    /// back at most one Mietobjekt. Child rows point back through MietobjektRessourceID, not
    /// through a separate ID. Provision is a double, unlike the decimal Betrag of
    /// MietobjekteAufwendungen, so it is subject to binary rounding.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class Mietobjekte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Starts all five child lists empty so a new object can take children without null checks.
		/// </summary>
		public Mietobjekte()
		{
			// Cost packages of this object; empty until added or loaded.
			Kostenpauschalen = new List<EntityClasses.Kostenpauschalen>();
			Aufgaben = new List<EntityClasses.MietobjekteAufgaben>();
			Aufwendungen = new List<EntityClasses.MietobjekteAufwendungen>();
			// Blocked periods, each row carrying its own Zeitraum.
			Sperrzeiten = new List<EntityClasses.MietobjekteSperrzeiten>();
			Saisonzeiten = new List<EntityClasses.Saisonzeiten>();
		}
		#region Standard Property Declarations

		/// <summary>Mietobjekte.RessourceID / Mietobjekte</summary>
		[DataMember]
		[Key]
		public System.Int32 RessourceID { get; set; }

		/// <summary>Mietobjekte.Berechnungsart / Mietobjekte</summary>
		[DataMember]
		public System.Int32 Berechnungsart { get; set; }

		/// <summary>Mietobjekte.Provision / Mietobjekte</summary>
		[DataMember]
		public System.Double Provision { get; set; }

		/// <summary>Mietobjekte.UstInkl / Mietobjekte</summary>
		[DataMember]
		public System.Boolean UstInkl { get; set; }

		/// <summary>Mietobjekte.IstAktiv / Mietobjekte</summary>
		[DataMember]
		public System.Boolean IstAktiv { get; set; }

		/// <summary>Mietobjekte.IstOnlineSichtbar / Mietobjekte</summary>
		[DataMember]
		public System.Boolean IstOnlineSichtbar { get; set; }

		/// <summary>Mietobjekte.TechDaten / Mietobjekte</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		/// <summary>Mietobjekte.Eigenschaften / Mietobjekte</summary>
		[DataMember]
		public System.String Eigenschaften { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'Ressourcen'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Ressourcen Ressource { get; set; }

		/// <summary>Represents the navigator property to related entity 'Kostenpauschalen'</summary>
		[DataMember]
		public virtual List<Kostenpauschalen> Kostenpauschalen { get; set; }

		/// <summary>Represents the navigator property to related entity 'MietobjekteAufgaben'</summary>
		[DataMember]
		public virtual List<MietobjekteAufgaben> Aufgaben { get; set; }

		/// <summary>Represents the navigator property to related entity 'MietobjekteAufwendungen'</summary>
		[DataMember]
		public virtual List<MietobjekteAufwendungen> Aufwendungen { get; set; }

		/// <summary>Represents the navigator property to related entity 'MietobjekteSperrzeiten'</summary>
		[DataMember]
		public virtual List<MietobjekteSperrzeiten> Sperrzeiten { get; set; }

		/// <summary>Represents the navigator property to related entity 'Saisonzeiten'</summary>
		[DataMember]
		public virtual List<Saisonzeiten> Saisonzeiten { get; set; }

		#endregion
	}
}
