using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	using Priletra.life.data.EnhancedProperties;
	// _ProfilingVorlagenKompetenzen class has been created in order to make it possible to overwrite the 
	// ProfilingVorlagenKompetenzen class without removing the base attributes. 
	// even if the ProfilingVorlagenKompetenzen class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class ProfilingVorlagenKompetenzen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<ProfilingVorlagenKompetenzenEnhancedProperties>
	{
	    [NotMapped]                      // Though it has a (self) reference count of 0, it was still picked up in the graph resolving somewhere, and thus if we don't decorate the property with NonMapped then the EF context will crash on save
        private Int32 lastPropsStringHash;
	    
        [NotMapped]                      // Though it has a (self) reference count of 0, it was still picked up in the graph resolving somewhere, and thus if we don't decorate the property with NonMapped then the EF context will crash on save
        private ProfilingVorlagenKompetenzenEnhancedProperties enhPropsCache = null;

		/// <summary> 
		/// Initializes a new instance of the <see cref="ProfilingVorlagenKompetenzen"/> class.
		/// </summary>
		public ProfilingVorlagenKompetenzen()
		{
			// Indikatoren starts empty rather than null, so indicators can be added to a new
			// competency without a null check.
			Indikatoren = new  List<ProfilingVorlagenIndikatoren>();
			this.InitClassMembers();
		}


		#region Class Property Declarations

        /// <summary>
        /// This is cached like the indicator's EnhancedProps. It is reparsed only when the hash of
        /// Eigenschaften changes, and it is not a column.
        /// </summary>
        [NotMapped]
        public ProfilingVorlagenKompetenzenEnhancedProperties EnhancedProps
	    { get
	        {
	            // -1 stands for a null Eigenschaften, so setting the string to null forces a
	            // reload. The hash is per process and must not be persisted.
	            Int32 propsHash = (Eigenschaften == null ? -1 : Eigenschaften.GetHashCode());
	            if (lastPropsStringHash != propsHash)
	            {
	                enhPropsCache = PropertyManager.GetEnhancedProperties<ProfilingVorlagenKompetenzenEnhancedProperties>(this, false);
	                // This runs only after a successful load, so a failed load leaves the old hash
	                // and is retried on the next read.
	                lastPropsStringHash = propsHash;
	            }
	            return enhPropsCache;
	        }
	    }

		[DataMember]
		public System.String Eigenschaften {get; set; }

		[DataMember]
		[Key]
		public System.Int32 ID {get; set; }

		/// <summary>
		/// A competency belongs to one template through ProfilvorlageID. KompetenzID separately
		/// points at the base competency it copies, reached via Basiskompetenz.
		/// </summary>
		[DataMember]
		public System.Int32 ProfilvorlageID {get; set; }

		[DataMember]
		public System.Int32 KompetenzID {get; set; }

		[DataMember]
		public System.String Bezeichnung {get; set; }

		[DataMember]
		public System.String Beschreibung {get; set; }

		[DataMember]
		public TechDatenType TechDaten {get; set; }

		[DataMember]
		public System.Int32 Reihenfolge {get; set; }


		#region Navigation Properties

		/// <summary>
		/// Navigation Property to related referenced Kompetenzen
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Kompetenzen Basiskompetenz { get; set; }


		/// <summary>
		/// Navigation Property to related referenced ProfilingVorlagen
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ProfilingVorlagen Profilvorlage { get; set; }


		/// <summary>
		/// Navigation Property to related ProfilingVorlagenIndikatoren
		/// </summary>
		[DataMember]
		public virtual List<ProfilingVorlagenIndikatoren> Indikatoren { get; set; }

		#endregion
		#endregion
	}
}
