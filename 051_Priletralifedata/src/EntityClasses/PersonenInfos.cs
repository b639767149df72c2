/*
 * Holds per-person fields keyed by PersonID: insurance, pension, disability, aid and family
 * values, plus links to three Kontakte records, the owning PersonenBase and a list of
 * PersonenInfosKinder children. The constructor prepares the Kinder list, and the IImportable
 * members return fixed labels. Every stored property carries [DataMember], so the whole object
 * graph can be serialized. Each child points back to this record through its PersonenInfos
 * property, which is why the data contract preserves references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// IsReference=true makes the DataContractSerializer write each object once and refer back to
    /// it afterwards. Without it, the cycle between Kinder and each child's PersonenInfos
    /// back-reference would recurse endlessly. [Serializable] separately allows runtime
    /// serialization of the type.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    public class PersonenInfos : CommonEntityBase, ISupportTechDaten, IImportable
    {
		/// <summary>
		/// DataContractSerializer does not run constructors, so only instances created with new get
		/// this empty Kinder list; a deserialized instance gets Kinder from the payload.
		/// </summary>
		public PersonenInfos()
        {
			// Starting with an empty list lets callers add children to a fresh instance without a
			// null check, though the public setter can still replace it with null.
			this.Kinder = new List<PersonenInfosKinder>();
        }
        #region IImportable Members

        /// <summary>
        /// [NotMapped] keeps these computed, setter-less labels out of the database mapping; the
        /// class has no field to store them in.
        /// </summary>
        [NotMapped]
        public string ImportName 
        {
            get
            {
                return "Weitere Informationen";
            }
        }

        [NotMapped]
        public string ImportCategory 
        {
            get
            {
                return "Personenstammdaten";
            }
        }
        #endregion
    
        #region Class Property Declarations
		/// <summary>Primary key field. </summary>
		[DataMember]
		[Key]
		public System.Int32 PersonID { get; set; }
		/// <summary>
		/// The Kk fields up to KkZuzahlungsbefreiungTransport form one group. Their non-nullable
		/// Boolean flags default to false, so "not set" and "no" cannot be told apart, unlike
		/// KkStatus and KkPflegestufe, where null means no value.
		/// </summary>
		[DataMember]
		public System.String KkMitgliedsNr { get; set; }
		[DataMember]
		public System.DateTime? KkGueltigBis { get; set; }
		[DataMember]
		public System.Int32? KkStatus { get; set; }
		[DataMember]
		public System.Boolean KkAnspruchLeistungPflegekasse { get; set; }

		[DataMember]
		public ZeitraumType KkAnspruchLeistungPflegekasseZeitraum { get; set; }
		[DataMember]
		public System.Int32? KkPflegestufe { get; set; }
		[DataMember]
		public System.Boolean KkZuzahlungsbefreiung { get; set; }

		[DataMember]
		public ZeitraumType KkZuzahlungsbefreiungZeitraum { get; set; }
		[DataMember]
		public System.Boolean KkZuzahlungsbefreiungMedikamente { get; set; }
		[DataMember]
		public System.Boolean KkZuzahlungsbefreiungTransport { get; set; }
		[DataMember]
		public System.String Konfession { get; set; }
		[DataMember]
		public System.String Fuehrerscheinklassen { get; set; }
		/// <summary>
		/// Kfzvorhanden, SVAnmeldungErforderlich and SVAnmeldungErfolgt are nullable, so each has
		/// three states: true, false and null for not recorded.
		/// </summary>
		[DataMember]
		public System.Boolean? Kfzvorhanden { get; set; }
		[DataMember]
		public System.String SVNr { get; set; }
		[DataMember]
		public System.Boolean? SVAnmeldungErforderlich { get; set; }
		[DataMember]
		public System.Boolean? SVAnmeldungErfolgt { get; set; }
		[DataMember]
		public System.DateTime? SVAnmeldungErfolgtAm { get; set; }
		[DataMember]
		public ZeitraumType RentenanstaltZeitraum { get; set; }
		[DataMember]
		public System.Boolean RentenanstaltRentenbezug { get; set; }
		[DataMember]
		public System.DateTime? RentenanstaltRentenbezugAb { get; set; }
		[DataMember]
		public System.String Rentenversicherungsnummer { get; set; }
		[DataMember]
		public System.String RentenanstaltRentenart { get; set; }
		/// <summary>
		/// RentenanstaltID, VersorgungsamtID and KrankenkasseID are nullable keys that sit beside
		/// the Kontakte navigation properties of the same stem further down; null leaves that link
		/// empty.
		/// </summary>
		[DataMember]
		public System.Int32? RentenanstaltID { get; set; }
		/// <summary>
		/// TechDaten appears in each class here that implements ISupportTechDaten.
		/// </summary>
		[DataMember]
		public TechDatenType TechDaten { get; set; }
		[DataMember]
		public System.Int32? VersorgungsamtID { get; set; }
		/// <summary>
		/// Each Merkzeichen is its own non-nullable Boolean rather than a combined value, so a
		/// further mark needs a further property here.
		/// </summary>
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichen1KL { get; set; }
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichenAG { get; set; }
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichenB { get; set; }
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichenBL { get; set; }
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichenG { get; set; }
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichenGL { get; set; }
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichenH { get; set; }
		[DataMember]
		public System.Boolean VersorgungsamtMerkzeichenRF { get; set; }
		/// <summary>
		/// The Ausweis flags and SchwerbehindertenAusweisGueltigBis are independent, so a record
		/// can hold both a date and SchwerbehindertenAusweisUnbefristet = true; code reading them
		/// has to decide which counts.
		/// </summary>
		[DataMember]
		public System.Boolean SchwerbehindertenAusweisVorhanden { get; set; }
		[DataMember]
		public System.Boolean SchwerbehindertenAusweisBeantragt { get; set; }
		[DataMember]
		public System.DateTime? SchwerbehindertenAusweisGueltigBis { get; set; }
		[DataMember]
		public System.Boolean SchwerbehindertenAusweisUnbefristet { get; set; }
		[DataMember]
		public System.String SchwerbehindertenAusweisNr { get; set; }
		[DataMember]
		public System.Double? SchwerbehinderungGdB { get; set; }
		[DataMember]
		public System.Boolean HilfsmittelAndere { get; set; }
		[DataMember]
		public System.String HilfsmittelAndereDetails { get; set; }
		[DataMember]
		public System.Boolean HilfsmittelGehhilfe { get; set; }
		[DataMember]
		public System.Boolean HilfsmittelHoehrhilfe { get; set; }
		[DataMember]
		public System.Boolean HilfsmittelProthese { get; set; }
		[DataMember]
		public System.String HilfsmittelProtheseDetails { get; set; }
		[DataMember]
		public System.Boolean HilfsmittelSehhilfe { get; set; }
		/// <summary>
		/// AnzahlKinder is stored on its own and is not derived from Kinder, so the two can differ;
		/// two child entries together with AnzahlKinder null is a valid state.
		/// </summary>
		[DataMember]
		public System.Int32? AnzahlKinder { get; set; }
		[DataMember]
		public System.String Familienstand { get; set; }
		/// <summary>
		/// Konfektionsgröße, Schuhgröße and SchwerbehinderungGültigkeit use non-ASCII letters in
		/// their identifiers, so any lookup by property name has to use those exact characters.
		/// </summary>
		[DataMember]
		public System.String Konfektionsgröße { get; set; }

		[DataMember]
		public System.String Schuhgröße { get; set; }

		[DataMember]
		public int? KrankenkasseID { get; set; }
		[DataMember]
		public bool? KinderBetreuung { get; set; }
		/// <summary>
		/// The Rv fields are free strings; no length or format rule applies at this level.
		/// </summary>
		[DataMember]
		public string RvBereichsnummer { get; set; }
		[DataMember]
		public string RvATAD { get; set; }
		[DataMember]
		public string RvMSATNR { get; set; }
		[DataMember]
		public string RvDF { get; set; }
		/// <summary>
		/// SchwerbehinderungVorhanden and SchwerbehinderungGleichstellung are nullable, while the
		/// SchwerbehindertenAusweis flags above are not, so only these two can record "unknown".
		/// </summary>
		[DataMember]
		public bool? SchwerbehinderungVorhanden { get; set; }
		[DataMember]
		public ZeitraumType SchwerbehinderungGültigkeit { get; set; }
		[DataMember]
		public bool? SchwerbehinderungGleichstellung { get; set; }
		[DataMember]
		public double? SchwerbehinderungGdS { get; set; }





        #region 1:n related EntityCollections

        #endregion

        #region n:m related EntityCollections

        #endregion

        #region 1:1 related Entities

        /// <summary>Maps relationship Krankenkasse-->(_parent)PersonenInfos(relations), where PersonenInfos is the parent side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Kontakte Krankenkasse { get; set; }
		/// <summary>Maps relationship Rentenanstalt-->(_parent)PersonenInfos(relations), where PersonenInfos is the parent side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Kontakte Rentenanstalt { get; set; }
		/// <summary>Maps relationship Versorgungsamt-->(_parent)PersonenInfos(relations), where PersonenInfos is the parent side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Kontakte Versorgungsamt { get; set; }
		/// <summary>Maps relationship Person-->(_child)PersonenInfos(vonRelations), where PersonenInfos is the parent side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual PersonenBase Person { get; set; }
		/// <summary>
		/// Kinder is the collection side of the relationship that PersonenInfosKinder.PersonenInfos
		/// maps from the child side. Adding to this plain List does not by itself set the child's
		/// back-reference or its PersonenInfosPersonID.
		/// </summary>
		[DataMember]
		public virtual List<PersonenInfosKinder> Kinder { get; set; }

        #endregion
		#endregion
	}
}
