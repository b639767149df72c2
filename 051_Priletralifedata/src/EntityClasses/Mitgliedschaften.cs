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
    /// Membership term of a person or a company under a Mandant contact. IsReference=true makes
    /// DataContractSerializer write each object once and refer back to it afterwards. That lets
    /// this entity and its child rows, whose back-navigators point here, serialize as one graph
    /// without endless recursion. MitgliedFirmaID and MitgliedPersonID are both nullable, and so
    /// are the two Kostenträger IDs. Nothing in this class forces exactly one of each pair to be
    /// set, so readers must handle either, both or neither. Zusatzbeitrag and the nullable
    /// ZusatzbeitragFaktor are likewise stored independently.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class Mitgliedschaften : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Starts every child collection as an empty list so a new membership can take children
		/// without null checks. DataContractSerializer does not run this constructor, so after
		/// deserialization the lists hold only what the payload carried.
		/// </summary>
		public Mitgliedschaften()
		{
			// Filter-field rows of this membership; empty until added or loaded.
			FilterfelderMitgliedschaften = new List<EntityClasses.FilterfelderMitgliedschaften>();
			// Fee records of this membership; empty until added or loaded.
			Mitgliedsbeiträge = new List<EntityClasses.Mitgliedsbeiträge>();
			// History entries; each one carries this membership's ID in MitgliedschaftID.
			Historie = new List<EntityClasses.MitgliedschaftenHistorie>();
		}
        #region custom property ImportName
        /// <summary>
        /// liefert den Namen eines Import-Eintrags für den "neuer Datensatz" Button im Suche-Tab
        [NotMapped]
		public string ImportName
        {
            // Computed on every read. NotMapped keeps it out of the database, and with no
            // DataMember it is not serialized either.
            get
            {
				// Fixed text for the type; every instance returns the same value.
				return "Mitgliedschaften";
            }
        }
        #endregion
        #region custom property ImportCategory
        /// <summary>
        /// liefert den Namen eines Import-Kategorie für den "neuer Datensatz" Button im Suche-Tab
        [NotMapped]
		public string ImportCategory
        {
            // Like ImportName, constant, not persisted and not serialized.
            get
            {
				// Fixed category text that does not depend on any instance data.
				return "Personen";
            }
        }
        #endregion
		#region Standard Property Declarations

		/// <summary>Mitgliedschaften.ID / Mitgliedschaften</summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }

		/// <summary>Mitgliedschaften.MitgliedFirmaID / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32? MitgliedFirmaID { get; set; }

		/// <summary>Mitgliedschaften.MitgliedPersonID / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32? MitgliedPersonID { get; set; }

		/// <summary>Mitgliedschaften.MandantKontaktID / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32 MandantKontaktID { get; set; }

		/// <summary>Mitgliedschaften.Zeitraum / Mitgliedschaften</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }

		/// <summary>Mitgliedschaften.Kündigungsgrund / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32? Kündigungsgrund { get; set; }

		/// <summary>Mitgliedschaften.Kündigungsdatum / Mitgliedschaften</summary>
		[DataMember]
		public System.DateTime? Kündigungsdatum { get; set; }

		/// <summary>Mitgliedschaften.Mitgliedschaftsart / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32 Mitgliedschaftsart { get; set; }

		/// <summary>Mitgliedschaften.IstAktiv / Mitgliedschaften</summary>
		[DataMember]
		public System.Boolean IstAktiv { get; set; }

		/// <summary>Mitgliedschaften.Bemerkungen / Mitgliedschaften</summary>
		[DataMember]
		public System.String Bemerkungen { get; set; }

		/// <summary>Mitgliedschaften.Beitragsmerkmal / Mitgliedschaften</summary>
		[DataMember]
		public System.String Beitragsmerkmal { get; set; }

		/// <summary>Mitgliedschaften.KostenträgerPersonID / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32? KostenträgerPersonID { get; set; }

		/// <summary>Mitgliedschaften.KostenträgerFirmaID / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32? KostenträgerFirmaID { get; set; }

		/// <summary>Mitgliedschaften.Bildungsgutschein / Mitgliedschaften</summary>
		[DataMember]
		public System.Boolean Bildungsgutschein { get; set; }

		/// <summary>Mitgliedschaften.BildungsgutscheinNr / Mitgliedschaften</summary>
		[DataMember]
		public System.String BildungsgutscheinNr { get; set; }

		/// <summary>Mitgliedschaften.BildungsgutscheinZusage / Mitgliedschaften</summary>
		[DataMember]
		public System.Boolean? BildungsgutscheinZusage { get; set; }

		/// <summary>Mitgliedschaften.MitgliedsnummerImport / Mitgliedschaften</summary>
		[DataMember]
		public System.String MitgliedsnummerImport { get; set; }

		/// <summary>Mitgliedschaften.TechDaten / Mitgliedschaften</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		/// <summary>Mitgliedschaften.BeziehungAbrechnungID / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32? BeziehungAbrechnungID { get; set; }

		/// <summary>Mitgliedschaften.ZahlungsbedingungID / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32? ZahlungsbedingungID { get; set; }

		/// <summary>Mitgliedschaften.Beitragsintervall / Mitgliedschaften</summary>
		[DataMember]
		public System.Int32 Beitragsintervall { get; set; }

		/// <summary>Mitgliedschaften.Zusatzbeitrag / Mitgliedschaften</summary>
		[DataMember]
		public System.Boolean Zusatzbeitrag { get; set; }

		/// <summary>Mitgliedschaften.ZusatzbeitragFaktor / Mitgliedschaften</summary>
		[DataMember]
		public System.Double? ZusatzbeitragFaktor { get; set; }

		/// <summary>Mitgliedschaften.ZusatzbeitragBemerkung / Mitgliedschaften</summary>
		[DataMember]
		public System.String ZusatzbeitragBemerkung { get; set; }

		/// <summary>Mitgliedschaften.Eigenschaften / Mitgliedschaften</summary>
		[DataMember]
		public System.String Eigenschaften { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'FilterfelderMitgliedschaften'</summary>
		[DataMember]
		public virtual List<FilterfelderMitgliedschaften> FilterfelderMitgliedschaften { get; set; }

		/// <summary>Represents the navigator property to related entity 'Beziehungen'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Beziehungen BeziehungAbrechnung { get; set; }

		/// <summary>Represents the navigator property to related entity 'FirmenBase'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual FirmenBase KostenträgerFirma { get; set; }

		/// <summary>Represents the navigator property to related entity 'FirmenBase'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual FirmenBase MandantKontakt { get; set; }

		/// <summary>Represents the navigator property to related entity 'FirmenBase'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual FirmenBase MitgliedFirma { get; set; }

		/// <summary>Represents the navigator property to related entity 'PersonenBase'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual PersonenBase KostenträgerPerson { get; set; }

		/// <summary>Represents the navigator property to related entity 'PersonenBase'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual PersonenBase MitgliedPerson { get; set; }

		/// <summary>Represents the navigator property to related entity 'RechnungenZahlungsbedingungen'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual RechnungenZahlungsbedingungen Zahlungsbedingung { get; set; }

		/// <summary>Represents the navigator property to related entity 'Mitgliedsbeiträge'</summary>
		[DataMember]
		public virtual List<Mitgliedsbeiträge> Mitgliedsbeiträge { get; set; }

        /// <summary>Represents the navigator property to related entity 'MitgliedschaftenHistorie'</summary>
        [DataMember]
        public virtual List<MitgliedschaftenHistorie> Historie { get; set; }
		#endregion
	}
}
