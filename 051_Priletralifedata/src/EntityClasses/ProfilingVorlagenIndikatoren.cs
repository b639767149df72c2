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
	// _ProfilingVorlagenIndikatoren class has been created in order to make it possible to overwrite the 
	// ProfilingVorlagenIndikatoren class without removing the base attributes. 
	// even if the ProfilingVorlagenIndikatoren class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class ProfilingVorlagenIndikatoren : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<ProfilingVorlagenIndikatorenEnhancedProperties>
	{
	    [NotMapped]                      // Though it has a (self) reference count of 0, it was still picked up in the graph resolving somewhere, and thus if we don't decorate the property with NonMapped then the EF context will crash on save
        private Int32 lastPropsStringHash;
	    
        [NotMapped]                      // Though it has a (self) reference count of 0, it was still picked up in the graph resolving somewhere, and thus if we don't decorate the property with NonMapped then the EF context will crash on save
        private ProfilingVorlagenIndikatorenEnhancedProperties enhPropsCache = null;

		/// <summary> 
		/// Initializes a new instance of the <see cref="ProfilingVorlagenIndikatoren"/> class.
		/// </summary>
		public ProfilingVorlagenIndikatoren()
		{
			// Collections start empty rather than null, so code adding to a new indicator needs no
			// null check. The setters can still replace them with null.
			ProfilingTnWerte = new  List<ProfilingTnWerte>();
			ProfilingVorlagenFormulareIndikatoren = new  List<ProfilingVorlagenFormulareIndikatoren>();
			this.InitClassMembers();
		}


		#region Class Property Declarations

        /// <summary>
        /// This is a parsed view of Eigenschaften. It is rebuilt only when the string's hash
        /// differs from the hash seen at the last rebuild, and it is never stored.
        /// </summary>
        [NotMapped]
        public ProfilingVorlagenIndikatorenEnhancedProperties EnhancedProps
	    { get
	        {
	            // A null Eigenschaften maps to -1, so clearing the string counts as a change.
	            // String hashes differ between .NET processes, so this value only compares within
	            // one object's life.
	            Int32 propsHash = (Eigenschaften == null ? -1 : Eigenschaften.GetHashCode());
	            if (lastPropsStringHash != propsHash)
	            {
	                enhPropsCache = PropertyManager.GetEnhancedProperties<ProfilingVorlagenIndikatorenEnhancedProperties>(this, false);
	                // The hash is recorded after the rebuild. If GetEnhancedProperties throws, the
	                // next read retries instead of returning the old cache.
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
		/// This is the parent competency that Profilkompetenz navigates to.
		/// </summary>
		[DataMember]
		public System.Int32 ProfilkompetenzID {get; set; }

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
		/// Navigation Property to related ProfilingTnWerte
		/// </summary>
		[DataMember]
		public virtual List<ProfilingTnWerte> ProfilingTnWerte { get; set; }


		/// <summary>
		/// Navigation Property to related ProfilingVorlagenFormulareIndikatoren
		/// </summary>
		[DataMember]
		public virtual List<ProfilingVorlagenFormulareIndikatoren> ProfilingVorlagenFormulareIndikatoren { get; set; }


		/// <summary>
		/// Navigation Property to related referenced ProfilingVorlagenKompetenzen
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ProfilingVorlagenKompetenzen Profilkompetenz { get; set; }

		#endregion
		#endregion
	}
}
