/*
 * Laender is a serializable country entity with names, nationality terms for male and female, two-
 * and three-letter codes, and a flag for whether the country has federal states. The constructor
 * starts every navigation list empty, and ToString yields a short display name.
 */
#region Imports

using Priletra.life.data.ValueTypeClasses;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Länder
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class Laender : CommonEntityBase
	{
		/// <summary>
		/// Each of the four lists starts empty rather than null, so a new country can be added to
		/// or iterated without a null check.
		/// </summary>
		public Laender() : base()
		{
			Bundesländer = new List<Bundeslaender>();
			this.AdressenBase = new List<AdressenBase>();
			this.Feiertage = new List<Feiertage>();
			this.Staatsangehörigkeiten = new List<Staatsangehörigkeiten>();
		}


		#region Model
		[DataMember]
		[Key]
		public int ID { get; set; }
		[DataMember]
		public string Kurzname { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Adjektiv { get; set; }
		[DataMember]
		public string StaatsangehörigkeitM { get; set; }
		[DataMember]
		public string StaatsangehörigkeitW { get; set; }
		[DataMember]
		public string Code2 { get; set; }
		[DataMember]
		public string Code3 { get; set; }
		[DataMember]
		public int? InGeCode { get; set; }
		[DataMember]
		public bool HatBundesland { get; set; }
		[DataMember]
		public string NameBundesland { get; set; }

		// Navigation properties
		[DataMember]
		public virtual List<Bundeslaender> Bundesländer { get; set; }
		[DataMember]
		public virtual List<AdressenBase> AdressenBase { get; set; }
		[DataMember]
		public virtual List<Feiertage> Feiertage { get; set; }
		[DataMember]
		public virtual List<Staatsangehörigkeiten> Staatsangehörigkeiten { get; set; }
		public override string ToString()
		{
			// Kurzname is preferred over Name and the result is trimmed. Kurzname " DE " gives
			// "DE", Kurzname null with Name " Deutschland " gives "Deutschland", and both null or
			// empty gives null. A whitespace-only Kurzname counts as non-empty, so it yields an
			// empty string even when Name is set.
			if (string.IsNullOrEmpty(this.Kurzname) && string.IsNullOrEmpty(this.Name))
			{ return null; }
			if (string.IsNullOrEmpty(this.Kurzname))
			{ return this.Name.Trim(); }
			return this.Kurzname.Trim();
		}

		#endregion
	}
}
