/*
 * Lehrpläne is a serializable, importable entity for a plan with category, title, relative time
 * span, learning goal and remarks. It owns lists of reference numbers, building blocks, content
 * items, lessons and report books. EnhancedProps parses its Eigenschaften string on demand and
 * keeps that result until the string's hash changes. Numbers exposes the Referenznummern list for
 * the reference-number contract, and LehrpläneAusbildungsbausteine derives from this class.
 */
#region Imports

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.Interfaces;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Lehrpläne
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class Lehrpläne : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<LehrpläneEnhancedProperties>, ISupportsEnhancedProperties, ISupportReferenceNumbers, IImportable, ISupportOptionalClientReference, ISupportClientReference<int?>
	{
		public Lehrpläne() : base()
		{
			// All five lists start empty, so a new plan can be filled before it is saved without
			// null checks.
			this.Referenznummern = new List<Referenznummern>();
			this.BausteineTn = new List<BausteineTn>();
			Inhalte = new List<LehrpläneInhalte>();
			this.Unterrichte = new List<Unterrichte>();
			this.Berichtshefte = new List<Berichtshefte>();
		}


		#region IImportable Members
		[NotMapped]
		public string ImportName
		{
			get { return "Ablaufpläne"; }
		}

		[NotMapped]
		public string ImportCategory
		{
			get { return "Organisation"; }
		}
		#endregion

		#region EnhancedProps & private members

		/// <summary>
		/// Hash of Eigenschaften at the last parse, with -1 for null. Since it starts at 0, a null
		/// string still triggers a parse on the first read.
		/// </summary>
		[NotMapped]
		private int lastPropsStringHash = 0;
		[NotMapped]
		private LehrpläneEnhancedProperties enhPropsCache = null;

		[NotMapped]
		public LehrpläneEnhancedProperties EnhancedProps
		{
			get
			{
				// Parses again only when the current hash differs from the stored one, so reads of
				// an unchanged string return the same cached object.
				if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
				{
					enhPropsCache = PropertyManager.GetEnhancedProperties<LehrpläneEnhancedProperties>(this, false);
					lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
				}

				return enhPropsCache;
			}
		}
		#endregion


		#region Model
		[DataMember]
		public string Eigenschaften { get; set; }
		[DataMember]
		[Key]
		public int ID { get; set; }
		[DataMember]
		public int? MandantID { get; set; }
		[DataMember]
		public string Kategorie { get; set; }
		[DataMember]
		public string Bezeichnung { get; set; }
		[DataMember]
		public RelativerZeitraumType Zeitraum { get; set; }
		[DataMember]
		public string Lernziel { get; set; }
		[DataMember]
		public string Bemerkungen { get; set; }
		[DataMember]
		public TechDatenType TechDaten { get; set; }

		// Navigation properties
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }
		[DataMember]
		public virtual List<Referenznummern> Referenznummern { get; set; }
		[DataMember]
		public virtual List<BausteineTn> BausteineTn { get; set; }
		[DataMember]
		public virtual List<LehrpläneInhalte> Inhalte { get; set; }
		[DataMember]
		public virtual List<Unterrichte> Unterrichte { get; set; }
		[DataMember]
		public virtual List<Berichtshefte> Berichtshefte { get; set; }
		/// <summary>
		/// Returns the Referenznummern list itself, so changes made through either property affect
		/// the same list. NotMapped keeps it from being stored a second time.
		/// </summary>
		[NotMapped]
		public List<Referenznummern> Numbers { get { return Referenznummern; } }

		#endregion
	}
}
