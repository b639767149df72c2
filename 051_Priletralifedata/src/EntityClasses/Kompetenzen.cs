/*
 * Describes one Kompetenzen entry with a label, description, ordering value and type code,
 * optionally scoped to a Mandanten record through the nullable MandantID. The entity exposes
 * twelve collections of related entities, from planning and profiling results to lessons and goal
 * agreements. It serializes with preserved references, so these links can form cycles without
 * repeating objects. It also carries fixed import labels and a free-form Eigenschaften string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Kompetenzen
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class Kompetenzen : CommonEntityBase, Priletra.life.data.EntityClasses.ISupportTechDaten, Priletra.life.data.EntityClasses.ISupportsEnhancedProperties, Priletra.life.data.EntityClasses.IImportable, Priletra.life.data.EntityClasses.ISupportOptionalClientReference, Priletra.life.data.EntityClasses.ISupportClientReference<int?>
        {
          /// <summary>
          /// Every collection starts empty, so code can add to any of them straight after
          /// construction. A collection property added later needs its own line here, or it starts
          /// as null.
          /// </summary>
          public Kompetenzen()
          {
			this.AufträgeKompetenzen = new List<Priletra.life.data.EntityClasses.AufträgeKompetenzen>();
			this.BausteineTnAbschnitte = new List<Priletra.life.data.EntityClasses.BausteineTnAbschnitte>();
			this.Feinziele = new List<Priletra.life.data.EntityClasses.Feinziele>();
			this.LehrpläneInhalte = new List<Priletra.life.data.EntityClasses.LehrpläneInhalte>();
			this.Massnahmeplanung = new List<Priletra.life.data.EntityClasses.Massnahmeplanung>();
			this.MassnahmeplanungTn = new List<Priletra.life.data.EntityClasses.MassnahmeplanungTn>();
			this.ProfilingTnErgebnisse1 = new List<Priletra.life.data.EntityClasses.ProfilingTnErgebnisse1>();
			this.ProfilingTnErgebnisse2 = new List<Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2>();
			this.ProfilingVorlagenKompetenzen = new List<Priletra.life.data.EntityClasses.ProfilingVorlagenKompetenzen>();
			this.UnterrichteInhalte = new List<Priletra.life.data.EntityClasses.UnterrichteInhalte>();
			this.ZielvereinbarungenAufgaben = new List<Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben>();
			this.ZielvereinbarungenFoerderbedarf = new List<Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf>();
			#region UserCode
                        #endregion
          }

		/// <summary>
		/// ImportName and ImportCategory answer IImportable with fixed strings. NotMapped keeps
		/// both out of the persisted columns.
		/// </summary>
		[NotMapped]	
		public string ImportName { get { return "Kompetenzen"; } }

		[NotMapped]	
		public string ImportCategory { get { return "Allgemein"; } }

		[Key]
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }		

		/// <summary>
		/// Nullable, matching the int? of ISupportClientReference&lt;int?&gt;. When it is null the
		/// row has no Mandant and the Mandant navigation is null.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? MandantID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? EnumID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Bezeichnung { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Beschreibung { get; set; }		

		/// <summary>
		/// Art and Reihenfolge are plain ints, so unset values read as 0. What their values mean is
		/// decided outside this class.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int Art { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int Reihenfolge { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public TechDatenType TechDaten { get; set; }		

		/// <summary>
		/// Eigenschaften is kept as a single string; this class neither parses nor checks its
		/// contents.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public string Eigenschaften { get; set; }

		/// <summary>
		/// Browsable(false) hides this navigation from TypeDescriptor-based property grids. It
		/// still carries DataMember and so still serializes.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<AufträgeKompetenzen> AufträgeKompetenzen { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<BausteineTnAbschnitte> BausteineTnAbschnitte { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Feinziele> Feinziele { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<LehrpläneInhalte> LehrpläneInhalte { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Massnahmeplanung> Massnahmeplanung { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<MassnahmeplanungTn> MassnahmeplanungTn { get; set; }

		/// <summary>
		/// ProfilingTnErgebnisse1 and ProfilingTnErgebnisse2 are distinct entity types, and each
		/// has its own list here.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<ProfilingTnErgebnisse1> ProfilingTnErgebnisse1 { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<ProfilingTnErgebnisse2> ProfilingTnErgebnisse2 { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<ProfilingVorlagenKompetenzen> ProfilingVorlagenKompetenzen { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<UnterrichteInhalte> UnterrichteInhalte { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<ZielvereinbarungenAufgaben> ZielvereinbarungenAufgaben { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<ZielvereinbarungenFoerderbedarf> ZielvereinbarungenFoerderbedarf { get; set; }
			#region UserCode
                #endregion
	}
}
