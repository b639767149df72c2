/*
 * Kontingente is a serializable entity that holds counts (Anzahl, AnzahlReha, AnzahlEinheit,
 * Anzahl2) for a period. Nullable IDs link it to an order, section, company, person,
 * participation, debtor and product, and most of these have a matching navigation property.
 * EnhancedProps parses its Eigenschaften string through PropertyManager and reuses that result
 * until the string changes. ImportName and ImportCategory return fixed labels for IImportable and
 * are not mapped.
 */
#region Imports

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.Interfaces;

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Kontingente
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class Kontingente : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<KontingentEnhancedProperties>, ISupportsEnhancedProperties, IImportable
	{
		public Kontingente() : base()
		{
		}

		#region IImportable Members
		[NotMapped]
		public string ImportName
		{
			get { return "Kontingente"; }
		}

		[NotMapped]
		public string ImportCategory
		{
			get { return "Allgemein"; }
		}
		#endregion

		#region EnhancedProps & private members

		/// <summary>
		/// Hash of the Eigenschaften string as of the last parse, with -1 standing for a null
		/// string. Because it starts at 0 and not at -1, a null Eigenschaften still triggers a
		/// parse on the first read.
		/// </summary>
		[NotMapped]
		private int lastPropsStringHash = 0;
		[NotMapped]
		private KontingentEnhancedProperties enhPropsCache = null;

		[NotMapped]
		public KontingentEnhancedProperties EnhancedProps
		{
			get
			{
				// Compares the stored hash with the hash of the current string, where null maps to
				// -1. PropertyManager is called again only when they differ, so repeated reads of
				// an unchanged string return the same cached object.
				if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
				{
					enhPropsCache = PropertyManager.GetEnhancedProperties<KontingentEnhancedProperties>(this, false);
					// The hash is recorded after the parse, so the cache and the stored hash
					// describe the same string.
					lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
				}

				return enhPropsCache;
			}
		}
		#endregion


		#region Model
		/// <summary>
		/// Raw text that EnhancedProps parses; only this string is a data member, not the parsed
		/// cache.
		/// </summary>
		[DataMember]
		public string Eigenschaften { get; set; }
		[DataMember]
		[Key]
		public int ID { get; set; }
		[DataMember]
		public int? AuftragID { get; set; }
		[DataMember]
		public int? AbschnittID { get; set; }
		[DataMember]
		public ZeitraumType Zeitraum { get; set; }
		[DataMember]
		public int Anzahl { get; set; }
		[DataMember]
		public int? AnzahlReha { get; set; }
		[DataMember]
		public int AnzahlEinheit { get; set; }
		[DataMember]
		public Guid? EreignsID { get; set; }
		[DataMember]
		public Guid? EreignisIDBestaetigung { get; set; }
		[DataMember]
		public string Grund { get; set; }
		[DataMember]
		public int? FirmaID { get; set; }
		[DataMember]
		public int? PersonID { get; set; }
		[DataMember]
		public int? TeilnahmeID { get; set; }
		[DataMember]
		public TechDatenType TechDaten { get; set; }
		[DataMember]
		public int? DebitorID { get; set; }
		[DataMember]
		public int? ProduktID { get; set; }
		[DataMember]
		public decimal Anzahl2 { get; set; }

		// Navigation properties
		[DataMember]
		[Browsable(false)]
		public virtual Auftraege Auftrag { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual AuftraegeStufen Abschnitt { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual FirmenBase Firma { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual FirmenBase FirmenBase { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual PersonenBase Person { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual Produkte Produkt { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahme { get; set; }

		#endregion
	}
}
